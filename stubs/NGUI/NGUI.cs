// Stand-in for the NGUI library: only the members that src/ calls, and the two that wire the
// scene's buttons (UIButtonMessage, UIDragObject). Nothing is drawn; widgets keep what they show.
using UnityEngine;

public class UIWidget : MonoBehaviour {
  public Color color = new Color(1, 1, 1, 1);
  public int depth;
}

public class UISprite : UIWidget {
  public enum Type {
    Simple,
    Sliced,
    Tiled,
  }
  public string spriteName;
  public virtual Type type {
    get { return Type.Simple; }
  }
  /// <summary>
  /// Sizing to the sprite's pixels is the renderer's work, which this stand-in has not.
  /// </summary>
  public void MakePixelPerfect() {
  }
}

public class UISlicedSprite : UISprite {
  public override UISprite.Type type {
    get { return UISprite.Type.Sliced; }
  }
}

public class UILabel : UIWidget {
  public string text;
}

public class UITexture : UIWidget {
  public Texture mainTexture;
}

public class UIPanel : MonoBehaviour {
  /// <summary>
  /// Sets the alpha of every widget under the panel.
  /// </summary>
  public void SetAlphaRecursive(float val, bool rebuildList) {
    SetAlpha(transform, val);
  }
  static void SetAlpha(Transform t, float val) {
    UIWidget w = (UIWidget)t.GetComponent(typeof(UIWidget));
    if (w != null) w.color.a = val;
    foreach (Transform child in t) SetAlpha(child, val);
  }
}

public class UIRoot : MonoBehaviour {
  public int manualHeight = 720;
}

/// <summary>
/// Scales its target to pressed while the touch is down.
/// </summary>
public class UIButtonScale : MonoBehaviour {
  public Transform tweenTarget;
  public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
  Vector3 m_Scale;
  Transform m_Scaled;

  void OnPress(bool isDown) {
    if (tweenTarget == null) return;
    if (m_Scaled != tweenTarget) {
      m_Scaled = tweenTarget;
      m_Scale = tweenTarget.localScale;
    }
    tweenTarget.localScale = isDown ? Vector3.Scale(m_Scale, pressed) : m_Scale;
  }
}

/// <summary>
/// On a click, sends functionName with its own GameObject to target.
/// </summary>
public class UIButtonMessage : MonoBehaviour {
  public GameObject target;
  public string functionName;

  void OnClick() {
    target.SendMessage(functionName, gameObject);
  }
}

/// <summary>
/// Moves its target by the drag's delta.
/// </summary>
public class UIDragObject : MonoBehaviour {
  public Transform target;

  void OnDrag(Vector2 delta) {
    target.localPosition = target.localPosition + new Vector3(delta.x, delta.y, 0);
  }
}

/// <summary>
/// The speaker stand-in: a sound logs its clip's name.
/// </summary>
public static class NGUITools {
  public static void PlaySound(AudioClip clip, float volume, float pitch) {
    if (clip != null) Debug.Log("sound: " + clip.name);
  }
}
