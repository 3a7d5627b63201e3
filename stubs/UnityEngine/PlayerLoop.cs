// Stand-in for the Unity engine's frame loop and its trigger physics: the host steps it with a
// time delta, as the engine runs a frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
  public static class PlayerLoop {
    internal class COROUTINE {
      public MonoBehaviour m_Owner;
      public IEnumerator m_Routine;
      public float m_ResumeTime;
    }
    internal static List<GameObject> m_Roots = new List<GameObject>();
    internal static List<Object> m_DestroyQueue = new List<Object>();
    static List<COROUTINE> m_Coroutines = new List<COROUTINE>();
    static HashSet<(Collider, Collider)> m_Touching = new HashSet<(Collider, Collider)>();
    static Dictionary<(System.Type, string), MethodInfo> m_Methods = new Dictionary<(System.Type, string), MethodInfo>();

    /// <summary>
    /// Unloads the scene, the registered assets and the clock.
    /// </summary>
    public static void Clear() {
      m_Roots.Clear();
      m_DestroyQueue.Clear();
      m_Coroutines.Clear();
      m_Touching.Clear();
      Resources.m_Assets.Clear();
      Time.time = Time.deltaTime = 0;
      Time.timeScale = 1;
      Application.isPlaying = false;
    }

    /// <summary>
    /// One frame: Awake for what has become active, Start, triggers, Update, coroutines,
    /// LateUpdate, then the pending Destroys.
    /// </summary>
    public static void Step(float deltaTime) {
      Application.isPlaying = true;
      Time.deltaTime = deltaTime * Time.timeScale;
      Time.time += Time.deltaTime;
      List<Component> all = new List<Component>();
      foreach (GameObject root in m_Roots.ToArray()) {
        if (!root.m_Asset) Collect(root, all);
      }
      foreach (Component c in all) {
        // Awake waits for the next Step here, unlike Unity, which calls it as soon as an active
        // object is created or instantiated.
        if (!c.m_Awoken && Live(c)) {
          c.m_Awoken = true;
          Call(c, "Awake", null);
        }
      }
      foreach (Component c in all) {
        if (!c.m_Started && Running(c)) {
          c.m_Started = true;
          Call(c, "Start", null);
        }
      }
      Triggers(all);
      Run(all, "Update");
      foreach (COROUTINE co in m_Coroutines.ToArray()) {
        m_Coroutines.Remove(co);
        if (Live(co.m_Owner)) {
          if (Time.time >= co.m_ResumeTime) Resume(co);
          else m_Coroutines.Add(co);
        }
      }
      Run(all, "LateUpdate");
      foreach (Object obj in m_DestroyQueue.ToArray()) {
        GameObject go = obj as GameObject;
        // Anything queued for Destroy that is not a GameObject is skipped, so a destroyed
        // component stays in place, unlike in Unity, and no OnDestroy is sent.
        if (go == null || go.m_Destroyed) continue;
        go.m_Destroyed = true;
        if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
        else m_Roots.Remove(go);
      }
      m_DestroyQueue.Clear();
    }

    internal static void Resume(COROUTINE co) {
      if (!co.m_Routine.MoveNext()) return;
      WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
      co.m_ResumeTime = Time.time + ((wait == null) ? 0 : wait.m_Seconds);
      m_Coroutines.Add(co);
    }

    /// <summary>
    /// Calls a message method, public or not, declared on the component's class or a base class.
    /// </summary>
    internal static void Call(Component c, string name, object value) {
      MethodInfo m;
      if (!m_Methods.TryGetValue((c.GetType(), name), out m)) {
        for (System.Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType) {
          foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            if (mi.Name == name && mi.GetParameters().Length <= 1) m = mi;
          }
        }
        m_Methods[(c.GetType(), name)] = m;
      }
      if (m == null) return;
      try {
        m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
      }
      catch (TargetInvocationException e) {
        // The exception is rethrown out of Step, where Unity would log it and carry on with the
        // frame.
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
      }
    }

    static void Collect(GameObject go, List<Component> all) {
      if (!go.m_Active) return;
      all.AddRange(go.m_Components);
      foreach (Transform child in go.transform) Collect(child.gameObject, all);
    }

    static bool Live(Component c) {
      return !c.gameObject.m_Destroyed && c.gameObject.activeInHierarchy;
    }

    static bool Running(Component c) {
      Behaviour b = c as Behaviour;
      return b != null && b.enabled && Live(c);
    }

    static void Run(List<Component> all, string name) {
      foreach (Component c in all) {
        if (c.m_Started && Running(c)) Call(c, name, null);
      }
    }

    /// <summary>
    /// Two enabled box colliders, one a trigger and one object with a Rigidbody, whose world
    /// boxes start or stop overlapping send OnTriggerEnter or OnTriggerExit to both objects.
    /// </summary>
    static void Triggers(List<Component> all) {
      // Only enabled BoxColliders take part, as boxes that ignore rotation, and only Enter and
      // Exit are sent, where Unity also sends OnTriggerStay on each physics step.
      List<BoxCollider> boxes = all.FindAll(c => c is BoxCollider && ((BoxCollider)c).enabled && Live(c)).ConvertAll(c => (BoxCollider)c);
      HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
      foreach (BoxCollider a in boxes) {
        foreach (BoxCollider b in boxes) {
          if (a != b && a.isTrigger && (a.GetComponent(typeof(Rigidbody)) != null || b.GetComponent(typeof(Rigidbody)) != null) && Overlap(a, b)) {
            now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
          }
        }
      }
      foreach ((Collider a, Collider b) in now) {
        if (!m_Touching.Contains((a, b))) Tell(a, b, "OnTriggerEnter");
      }
      foreach ((Collider a, Collider b) in m_Touching) {
        if (!now.Contains((a, b)) && boxes.Contains((BoxCollider)a) && boxes.Contains((BoxCollider)b)) Tell(a, b, "OnTriggerExit");
      }
      m_Touching = now;
    }

    static void Tell(Collider a, Collider b, string name) {
      a.gameObject.SendMessage(name, b);
      b.gameObject.SendMessage(name, a);
    }

    static bool Overlap(BoxCollider a, BoxCollider b) {
      Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
      Vector3 ca = a.transform.position + Vector3.Scale(sa, a.center);
      Vector3 cb = b.transform.position + Vector3.Scale(sb, b.center);
      Vector3 ea = Vector3.Scale(sa, a.size), eb = Vector3.Scale(sb, b.size);
      return Mathf.Abs(ca.x - cb.x) * 2 < Mathf.Abs(ea.x) + Mathf.Abs(eb.x)
          && Mathf.Abs(ca.y - cb.y) * 2 < Mathf.Abs(ea.y) + Mathf.Abs(eb.y)
          && Mathf.Abs(ca.z - cb.z) * 2 < Mathf.Abs(ea.z) + Mathf.Abs(eb.z);
    }
  }
}
