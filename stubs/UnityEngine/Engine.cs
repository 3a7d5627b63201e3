// Stand-in for the rest of the Unity engine that src/ calls: time, screen, application, input,
// camera, sound, assets, animation, physics components and attributes. The host sets what a
// device would give (screen size, language, keys, the data folder, the assets).
using System.Collections.Generic;

namespace UnityEngine {
  public static class Time {
    public static float time;
    public static float deltaTime;
    public static float timeScale = 1;
  }

  public static class Screen {
    public static int width = 640;
    public static int height = 960;
  }

  public enum SystemLanguage {
    English,
    Japanese,
  }

  public static class Application {
    public static bool isPlaying;
    public static string persistentDataPath = ".";
    public static SystemLanguage systemLanguage =
      (System.Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
  }

  public enum KeyCode {
    Escape,
  }

  public static class Input {
    static HashSet<KeyCode> m_Down = new HashSet<KeyCode>();
    public static bool GetKey(KeyCode key) {
      return m_Down.Contains(key);
    }
    /// <summary>
    /// The host's side: a key goes down or up.
    /// </summary>
    public static void SetKey(KeyCode key, bool down) {
      if (down) m_Down.Add(key);
      else m_Down.Remove(key);
    }
  }

  public static class Debug {
    public static void Log(object message) {
      System.Console.WriteLine(message);
    }
  }

  public class Camera : Behaviour {
    public Rect rect = new Rect(0, 0, 1, 1);
    public float orthographicSize = 1;
    /// <summary>
    /// The first active camera in the scene.
    /// </summary>
    public static Camera main {
      get {
        foreach (GameObject root in PlayerLoop.m_Roots) {
          Camera c = Find(root.transform);
          if (c != null) return c;
        }
        return null;
      }
    }
    static Camera Find(Transform t) {
      if (t.gameObject.m_Asset || !t.gameObject.m_Active) return null;
      Camera c = (Camera)t.GetComponent(typeof(Camera));
      foreach (Transform child in t) {
        if (c == null) c = Find(child);
      }
      return c;
    }
    /// <summary>
    /// Screen space is world space in this stand-in.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 position) {
      return position;
    }
  }

  public class AudioClip : Object {
  }

  /// <summary>
  /// The speaker stand-in: playing logs the clip's name.
  /// </summary>
  public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool loop;
    public bool isPlaying;
    public void Play() {
      isPlaying = true;
      Debug.Log("music: " + clip.name);
    }
    public void Stop() {
      isPlaying = false;
    }
  }

  public class TextAsset : Object {
    public string text;
    public TextAsset(string text) {
      this.text = text;
    }
  }

  public class Texture : Object {
  }

  public class Texture2D : Texture {
  }

  /// <summary>
  /// Plays for its length in game time.
  /// </summary>
  public class Animation : Behaviour {
    public float length = 0.5f;
    float m_End = -1;
    public bool isPlaying {
      get { return Time.time < m_End; }
    }
    public void Play() {
      m_End = Time.time + length;
    }
  }

  public class WaitForSeconds {
    internal float m_Seconds;
    public WaitForSeconds(float seconds) {
      m_Seconds = seconds;
    }
  }

  public static class Resources {
    internal static Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();
    /// <summary>
    /// The host's side: an asset under its path. A GameObject becomes a prefab, which never runs.
    /// </summary>
    public static void Register(string path, Object asset) {
      GameObject go = asset as GameObject;
      if (go != null) go.m_Asset = true;
      m_Assets[path] = asset;
    }
    public static Object Load(string path) {
      return Load(path, typeof(Object));
    }
    /// <summary>
    /// A picture that is not there is missing art: a blank Texture2D named after its path.
    /// </summary>
    public static Object Load(string path, System.Type type) {
      Object asset;
      if (m_Assets.TryGetValue(path, out asset)) return asset;
      if (type.IsAssignableFrom(typeof(Texture2D))) {
        return new Texture2D { name = path };
      }
      return null;
    }
  }

  public class Collider : Component {
    public bool enabled = true;
  }

  public class BoxCollider : Collider {
    public bool isTrigger;
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
  }

  public class Rigidbody : Component {
  }

  public class Collision {
  }

  public class ExecuteInEditModeAttribute : System.Attribute {
  }

  public class AddComponentMenuAttribute : System.Attribute {
    public AddComponentMenuAttribute(string menuName) {
    }
  }

  public class RequireComponentAttribute : System.Attribute {
    public RequireComponentAttribute(System.Type type) {
    }
  }
}
