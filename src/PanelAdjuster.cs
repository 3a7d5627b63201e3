/*
 * Pins the object to the top or bottom edge of the UI root every frame, in edit mode as well. HEAD
 * places it at half of manualHeight (capped at 1136) plus offset, FOOT at minus that half plus
 * offset, and NONE leaves it where Awake found it. For example, a manualHeight of 960 gives y 480
 * for HEAD.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelAdjuster : MonoBehaviour {
  public enum LEVEL {
		NONE,
    HEAD,
    FOOT,
  }
  public LEVEL level = LEVEL.HEAD;
  public Vector3 offset;
  private Vector3 prevPosition;

  void Awake() {
    prevPosition = transform.localPosition;
  }

	// Use this for initialization
  void Start () {
	}
	
	// Update is called once per frame
  void Update () {
    Vector3 pos = prevPosition;

    GameObject wnd=GameObject.Find("UI Root (2D)/");
    UIRoot com_UIRoot   = (UIRoot   )wnd.GetComponent("UIRoot");
    int mh = Mathf.Min(com_UIRoot.manualHeight, 1136);//大きいとダメ・・・なのか？
    if (level == LEVEL.HEAD) {
      Vector3 rel=new Vector3(0,mh/2,0);
      pos = rel + offset;
    }
    if (level == LEVEL.FOOT) {
      Vector3 rel=new Vector3(0, -mh/2,0);
      pos = rel + offset;
    }
    if (prevPosition != pos) {
      transform.localPosition = prevPosition = pos;
    }
	}
}
