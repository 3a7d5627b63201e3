/*
 * Draws one maze check box from four flags. Each property setter stores its value and redraws at
 * once through Update. Update also runs every frame, so setting the public fields directly takes
 * effect on the next frame.
 */
using UnityEngine;

public class DrawCheckBox : MonoBehaviour {
  public int m_Number;
  public bool b_Check;
  public bool b_Fill;
  public bool b_Open;
  public bool b_New;

  public int number {
    get { return m_Number; }
    set { m_Number = value; ValueUpdate(); }
  }
  public bool check {
    get { return b_Check; }
    set { b_Check = value; ValueUpdate(); }
  }
  public bool fill {
    get { return b_Fill; }
    set { b_Fill = value; ValueUpdate(); }
  }
  public bool flag_open {
    get { return b_Open; }
    set { b_Open = value; ValueUpdate(); }
  }
  public bool flag_new {
    get { return b_New; }
    set { b_New = value; ValueUpdate(); }
  }
  // Use this for initialization
  void Start() {
	
  }
	
  // Update is called once per frame
  void Update() {
    GameObject go;
    go = gameObject.transform.FindChild("Button").gameObject;
    go.SetActive(b_Open);
    go = gameObject.transform.FindChild("Sprite Box").gameObject;
    {
      UISprite tmp = (UISprite)go.GetComponent(typeof(UISprite));
      // Opened and not new gives sgn_checkbox1, and opened and new gives sgn_checkbox3. Any
      // unopened box gives sgn_checkbox4, whatever b_New is.
      if (b_Open && !b_New) {
        tmp.spriteName = "sgn_checkbox1";
      }
      else if (b_Open && b_New) {
        tmp.spriteName = "sgn_checkbox3";
      }
      else {
        tmp.spriteName = "sgn_checkbox4";
      }
    }
    go = gameObject.transform.FindChild("Sprite Check").gameObject;
    go.SetActive(b_Check);
    go = gameObject.transform.FindChild("Sprite Fill").gameObject;
    go.SetActive(b_Fill);
  }
	
  void ValueUpdate() { Update(); }

}
