using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started in the example's host, on a save folder of its own.
/// </summary>
public class Play {
  public const string MAIN = "Panel Scene GameMain/";
  public const string CELL = "Panel Scene MazeSelect/Panel CheckBox Block/Panel CheckBox ";
  public string m_Folder;
  public Host m_Host;

  public Play(SystemLanguage language = SystemLanguage.English, string folder = null) {
    m_Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
    Application.systemLanguage = language;
    m_Host = new Host(m_Folder);
  }

  public Play Again() {
    return new Play(Application.systemLanguage, m_Folder);
  }

  public void Go(params string[] commands) {
    foreach (string c in commands) m_Host.Command(c);
  }

  public GameObject At(string path) {
    return m_Host.m_PanelAll.Find(path).gameObject;
  }

  public bool Shown(string path) {
    return At(path).activeInHierarchy;
  }

  public T Get<T>(string path) where T : Component {
    return (T)At(path).GetComponent(typeof(T));
  }

  public string Sprite(string path) {
    return Get<UISprite>(path).spriteName;
  }

  public static string Music() {
    return ((AudioSource)MyRoot.glb.com_MyRoot.GetComponent(typeof(AudioSource))).clip.name;
  }

  public static MyRoot.BACKUPDATA.MAZECONDITION Maze(int through) {
    return MyRoot.glb.m_BackupData.m_MazeCondition[through];
  }

  // Logo, the new-problem window, the title.
  public Play ToTitle() {
    Go("wait 2.5", "click Panel Common/Button wnd_open_j", "wait 1");
    return this;
  }

  public Play ToMazeSelect() {
    ToTitle().Go("click Panel Scene Title/Button Start", "wait 2.5");
    return this;
  }

  // From maze select: a cell, the confirm screen, the start screen, the game.
  public Play ToGame(int cell) {
    Go("click " + CELL + cell.ToString("D2") + "/Button", "wait 1", "click Panel Scene MazeConfirm/Button Start", "wait 3");
    return this;
  }

  // Types value on the number keys after button (Answer, or a memo colour).
  public void Enter(string button, int value) {
    Go("click " + MAIN + button, "wait 1.2");
    foreach (char c in value.ToString()) Go("click " + MAIN + "Panel Footer NumKey/Button Num" + c);
    Go("click " + MAIN + "Panel InputWindow/Button OK");
  }

  public void Answer(int value) {
    Enter("Panel Footer Main/Button Answer", value);
    Go("wait 9");
  }

  public int RightAnswer() {
    return int.Parse(MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[5]);
  }
}
