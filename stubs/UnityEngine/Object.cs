// Stand-in for the Unity engine's object model (Object, Component, Behaviour, MonoBehaviour,
// GameObject): only the members that src/ calls, so that the game runs without Unity.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public virtual string name { get; set; }
    internal bool m_Destroyed;

    /// <summary>
    /// As in Unity, the object goes at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) {
      PlayerLoop.m_DestroyQueue.Add(obj);
    }

    /// <summary>
    /// Copies a GameObject with its children and components. Fields that point into the copied
    /// tree are pointed at the copies, as Unity does.
    /// </summary>
    public static Object Instantiate(Object original) {
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      GameObject copy = CopyTree((GameObject)original, map);
      foreach (Object obj in map.Values) {
        for (System.Type t = obj.GetType(); t != typeof(Object); t = t.BaseType) {
          foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            Object value = f.GetValue(obj) as Object;
            if (value != null && map.ContainsKey(value)) {
              f.SetValue(obj, map[value]);
            }
          }
        }
      }
      return copy;
    }

    static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
      GameObject dst = new GameObject(src.name);
      map[src] = dst;
      map[src.transform] = dst.transform;
      dst.m_Active = src.m_Active;
      dst.transform.localPosition = src.transform.localPosition;
      dst.transform.localScale = src.transform.localScale;
      dst.transform.localEulerAngles = src.transform.localEulerAngles;
      foreach (Component c in src.m_Components) {
        if (c is Transform) continue;
        Component k = (Component)c.MemberwiseClone();
        k.m_Awoken = k.m_Started = false;
        dst.m_Components.Add(k);
        map[c] = k;
      }
      foreach (Transform child in src.transform) {
        CopyTree(child.gameObject, map).transform.parent = dst.transform;
      }
      return dst;
    }
  }

  public class Component : Object {
    public GameObject gameObject;
    internal bool m_Awoken;
    internal bool m_Started;

    public override string name {
      get { return gameObject.name; }
      set { gameObject.name = value; }
    }
    public Transform transform {
      get { return gameObject.transform; }
    }
    public Camera camera {
      get { return (Camera)GetComponent(typeof(Camera)); }
    }
    public Component GetComponent(System.Type type) {
      return gameObject.GetComponent(type);
    }
    public Component GetComponent(string type) {
      return gameObject.GetComponent(type);
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    /// <summary>
    /// Runs the routine to its first yield at once; the frame loop resumes it after Update.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) {
      PlayerLoop.Resume(new PlayerLoop.COROUTINE { m_Owner = this, m_Routine = routine });
    }
  }

  public sealed class GameObject : Object {
    internal List<Component> m_Components = new List<Component>();
    internal bool m_Active = true;
    internal bool m_Asset;
    public Transform transform;

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      PlayerLoop.m_Roots.Add(this);
    }

    public bool activeSelf {
      get { return m_Active; }
    }
    public bool activeInHierarchy {
      get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }
    public Animation animation {
      get { return (Animation)GetComponent(typeof(Animation)); }
    }

    public void SetActive(bool value) {
      m_Active = value;
    }

    public T AddComponent<T>() where T : Component, new() {
      T c = new T();
      c.gameObject = this;
      m_Components.Add(c);
      return c;
    }

    public Component GetComponent(System.Type type) {
      return m_Components.Find(c => type.IsInstanceOfType(c));
    }
    public Component GetComponent(string type) {
      return m_Components.Find(c => c.GetType().Name == type);
    }

    /// <summary>
    /// Calls the method, public or not, on every component that has it, with the value where it
    /// takes one.
    /// </summary>
    public void SendMessage(string methodName, object value = null) {
      foreach (Component c in m_Components.ToArray()) {
        PlayerLoop.Call(c, methodName, value);
      }
    }

    /// <summary>
    /// Active objects only; the path is split on '/', so "UI Root (2D)/" finds the root.
    /// </summary>
    public static GameObject Find(string path) {
      string[] names = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
      GameObject go = PlayerLoop.m_Roots.Find(r => !r.m_Asset && r.name == names[0] && r.m_Active);
      for (int i = 1; i < names.Length && go != null; i++) {
        Transform t = go.transform.m_Children.Find(c => c.name == names[i] && c.gameObject.m_Active);
        go = (t == null) ? null : t.gameObject;
      }
      return go;
    }
  }

  public class Transform : Component, IEnumerable {
    internal List<Transform> m_Children = new List<Transform>();
    Transform m_Parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 localEulerAngles;

    public Transform parent {
      get { return m_Parent; }
      set {
        if (m_Parent != null) m_Parent.m_Children.Remove(this);
        else PlayerLoop.m_Roots.Remove(gameObject);
        m_Parent = value;
        if (m_Parent != null) m_Parent.m_Children.Add(this);
        else PlayerLoop.m_Roots.Add(gameObject);
      }
    }
    public int childCount {
      get { return m_Children.Count; }
    }
    /// <summary>
    /// The world position through the parents' positions and scales (no rotation).
    /// </summary>
    public Vector3 position {
      get { return (m_Parent == null) ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
    }
    internal Vector3 lossyScale {
      get { return (m_Parent == null) ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
    }

    /// <summary>
    /// A path of child names, inactive children included; null where one is missing.
    /// </summary>
    public Transform Find(string path) {
      Transform t = this;
      foreach (string n in path.Split('/')) {
        t = t.m_Children.Find(c => c.name == n);
        if (t == null) break;
      }
      return t;
    }
    public Transform FindChild(string path) {
      return Find(path);
    }

    /// <summary>
    /// Walks a copy of the children, so a Destroy during the walk is safe.
    /// </summary>
    public IEnumerator GetEnumerator() {
      return m_Children.ToArray().GetEnumerator();
    }
  }
}
