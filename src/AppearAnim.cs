/*
 * Fades UI pieces in after a delay. AnimStart picks one of three modes, caches the components that
 * mode works on, hides them or makes them unpressable, and starts a timer. Update then shows them
 * again once the timer passes the delay. Mode 0 uses the object's own UIPanel and the collider of
 * its "Button" child, mode 1 uses the "Background" sprite and the object's own collider, and mode
 * 2 uses an OK/Cancel button pair. AnimStart must run first, because Update does nothing until it
 * sets animBusy and the cached fields stay empty until then.
 */
using UnityEngine;

public class AppearAnim : MonoBehaviour {
  GameObject o2;
  GameObject o3,o3a;
  GameObject o4,o4a;
  UIPanel      c0;
  BoxCollider  c1,c1a;
  UISprite     c2,c2a;
  int          mMode;
	
  bool   animBusy;
  float  animDelay;
  float  animTimer;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    if (!animBusy) {
      return;
    }
    // アニメ中は止める！
    Time.timeScale = 1;

    // animTimer adds Time.deltaTime, which is scaled by Time.timeScale. Forcing the scale to 1
    // just above keeps the timer advancing even when the game is paused at scale 0.
    animTimer += Time.deltaTime;
    if (mMode == 0) {
      // Mode 0 keeps the panel hidden and its button off until the delay has passed.
      if (animTimer < animDelay) {
        c0.SetAlphaRecursive(0.0f,true);
        c1.enabled = false;
      }
      else {
        c0.SetAlphaRecursive(1.0f,true);
        c1.enabled = true;
        animBusy = false;
      }
    }
    // Modes 1 and 2 wait for the delay too, then show everything at once.
    if (animTimer < animDelay) {
      return;
    }
    if (mMode == 1) {
      c2.color = new Color(1.0f,1.0f,1.0f,  1.0f);
      c1.enabled = true;
      animBusy = false;
    }
    if (mMode == 2) {
      c0.SetAlphaRecursive(1.0f,false);
      c2 .color = new Color(1.0f,1.0f,1.0f,  1.0f);
      c2a.color = new Color(1.0f,1.0f,1.0f,  1.0f);
      c1.enabled = true;
      c1a.enabled = true;
      animBusy = false;
    }
	}
  //アニメ
  public void AnimStart(float delay,int mode=0) {
    mMode = mode;
    if (mMode == 0) {
      o2 = gameObject;
      o3 = o2.transform.Find("Button").gameObject;
      c0 = (UIPanel)o2.transform.GetComponent(typeof(UIPanel));
      c1 = (BoxCollider)o3.transform.GetComponent(typeof(BoxCollider));
      c0.SetAlphaRecursive(0.0f,true);
      c1.enabled = false;
    }
    if (mMode == 1) {
      o2 = gameObject;
      o3 = o2.transform.Find("Background").gameObject;
      c2 = (UISprite)o3.transform.GetComponent(typeof(UISprite));
      c1 = (BoxCollider)o2.transform.GetComponent(typeof(BoxCollider));
      // Mode 1 dims the background to half alpha rather than hiding it, so the item stays visible
      // but cannot be pressed until the delay ends.
      c2.color = new Color(1.0f,1.0f,1.0f,  0.5f);
      c1.enabled = false;
    }
    if (mMode == 2) {
      o2 = gameObject;
      o3  = o2.transform.Find("Button Cancel").gameObject;
      o3a = o2.transform.Find("Button OK").gameObject;
      o4  = o2.transform.Find("Button Cancel/Background").gameObject;
      o4a = o2.transform.Find("Button OK/Background").gameObject;
      c0 = (UIPanel)o2.transform.GetComponent(typeof(UIPanel));
      c2  = (UISprite)o4.transform.GetComponent(typeof(UISprite));
      c2a = (UISprite)o4a.transform.GetComponent(typeof(UISprite));
      c1  = (BoxCollider)o3.transform.GetComponent (typeof(BoxCollider));
      c1a = (BoxCollider)o3a.transform.GetComponent (typeof(BoxCollider));
      c0.SetAlphaRecursive(0.0f,false);
      c2 .color = new Color(1.0f,1.0f,1.0f,  0.0f);
      c2a.color = new Color(1.0f,1.0f,1.0f,  0.0f);
      c1.enabled = false;
      c1a.enabled = false;
    }
    // The timer and delay are set last. A delay of 0 or less makes the next Update show everything
    // at once.
    animBusy  = true;
    animDelay = delay;
    animTimer = 0;
  }
}
