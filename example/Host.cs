using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scene, runs frames of 1/60 s, turns touches into NGUI's
/// events and prints the screen. Paths are relative to "UI Root (2D)/Camera/Anchor/Panel All".
/// </summary>
public class Host {
  public const float FRAME = 1.0f / 60;
  public Transform m_PanelAll;

  public Host(string saveFolder) {
    PlayerLoop.Clear();
    Application.persistentDataPath = Directory.CreateDirectory(saveFolder).FullName;
    m_PanelAll = SceneBuilder.Build().transform.Find("Camera/Anchor/Panel All");
    PlayerLoop.Step(FRAME);
  }

  public void Command(string line) {
    line = line.Trim();
    int space = line.IndexOf(' ');
    string word = (space < 0) ? line : line.Substring(0, space);
    string rest = (space < 0) ? "" : line.Substring(space + 1);
    switch (word) {
      case "": break;
      case "click": Click(rest); break;
      case "press": Touch(rest, "OnPress", true); break;
      case "release": Touch(rest, "OnPress", false); break;
      case "drag": {
          string[] w = rest.Split(' ');
          string path = string.Join(" ", w, 0, w.Length - 2);
          Touch(path, "OnDrag", new Vector2(Number(w[w.Length - 2]), Number(w[w.Length - 1])));
          break;
        }
      case "back": Back(); break;
      case "wait": Wait(Number(rest)); break;
      case "show": Console.Write(Show()); break;
      default: Console.WriteLine("unknown command: " + line); break;
    }
  }

  static float Number(string s) {
    return float.Parse(s, CultureInfo.InvariantCulture);
  }

  public void Wait(float seconds) {
    for (int i = (int)Math.Round(seconds / FRAME); i > 0; i--) {
      PlayerLoop.Step(FRAME);
    }
  }

  /// <summary>
  /// The object at path, where it is active and has an enabled BoxCollider; else null.
  /// </summary>
  GameObject Touchable(string path) {
    Transform t = m_PanelAll.Find(path);
    BoxCollider box = (t == null) ? null : (BoxCollider)t.GetComponent(typeof(BoxCollider));
    if (box == null || !box.enabled || !t.gameObject.activeInHierarchy) {
      Console.WriteLine("nothing to touch at " + path);
      return null;
    }
    return t.gameObject;
  }

  /// <summary>
  /// Sends the event, then runs the frame in which NGUI's camera would have sent it.
  /// </summary>
  public bool Touch(string path, string message, object value = null) {
    GameObject go = Touchable(path);
    if (go != null) {
      go.SendMessage(message, value);
      PlayerLoop.Step(FRAME);
    }
    return go != null;
  }

  /// <summary>
  /// Touch down, one frame, touch up and the click, one frame.
  /// </summary>
  public bool Click(string path) {
    GameObject go = Touchable(path);
    if (go == null) return false;
    go.SendMessage("OnPress", true);
    PlayerLoop.Step(FRAME);
    go.SendMessage("OnPress", false);
    go.SendMessage("OnClick");
    PlayerLoop.Step(FRAME);
    return true;
  }

  public void Back() {
    Input.SetKey(KeyCode.Escape, true);
    PlayerLoop.Step(FRAME);
    Input.SetKey(KeyCode.Escape, false);
    PlayerLoop.Step(FRAME);
  }

  /// <summary>
  /// Each active object that shows something: its sprite, text or texture, its alpha below 1, and
  /// [button] where its collider is enabled.
  /// </summary>
  public string Show() {
    StringBuilder sb = new StringBuilder();
    Show(m_PanelAll, "", sb);
    return sb.ToString();
  }

  static void Show(Transform t, string path, StringBuilder sb) {
    foreach (Transform child in t) {
      if (!child.gameObject.activeSelf) continue;
      string p = path + child.name;
      UIWidget w = (UIWidget)child.GetComponent(typeof(UIWidget));
      BoxCollider box = (BoxCollider)child.GetComponent(typeof(BoxCollider));
      string what = (w is UISprite) ? "sprite " + ((UISprite)w).spriteName
        : (w is UILabel) ? "label " + ((UILabel)w).text.Replace("\n", "\\n")
        : (w is UITexture) ? "texture " + ((((UITexture)w).mainTexture == null) ? "none" : ((UITexture)w).mainTexture.name)
        : null;
      if (what != null || (box != null && box.enabled)) {
        sb.Append(p);
        if (what != null) sb.Append("  " + what);
        if (w != null && w.color.a < 1) sb.Append("  alpha " + w.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        if (box != null && box.enabled) sb.Append("  [button]");
        sb.Append('\n');
      }
      Show(child, p + "/", sb);
    }
  }
}
