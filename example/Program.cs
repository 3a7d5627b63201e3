// Starts the game in the console host: one command a line on standard input (see README.md),
// the save in the folder given as the first argument, the current folder by default.
using System;

Host host = new Host(args.Length > 0 ? args[0] : ".");
string line;
while ((line = Console.ReadLine()) != null) {
  host.Command(line);
}
