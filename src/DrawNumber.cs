/*
 * Draws m_Number as sprite digits named dig0 onward, most significant first, putting each digit in
 * place of '#' in spriteName.
 */
using System;
using UnityEngine;

public class DrawNumber : MonoBehaviour {
  public string spriteName;
  public int    m_Number;
  public int number {
    get { return m_Number; }
    set { m_Number = value; ValueUpdate(); }
  }
  public int column = 8;
  public bool zeroSuppress = true;
  UISprite[] m_Sp;
	// Use this for initialization
  void Awake () {
	}
  // Update is called once per frame
  void Update() {
    bool sw = !zeroSuppress;
    for (int i = 0; i < column; i++) {
      // Digit i is the 10^(column-i-1) place. With zeroSuppress, leading zeros stay hidden but the
      // last digit always shows, so 305 in 8 columns shows dig5 to dig7 and 0 shows only dig7.
      int t = (int)(m_Number / Math.Pow(10, column - i - 1)) % 10;
      if (i + 1 >= column) {
        sw = true;
      }
      if ((t > 0)) {
        sw = true;
      }
      GameObject go = gameObject.transform.FindChild("dig" + i).gameObject;
      go.SetActive(sw);
      UISprite c  = (UISprite)go.GetComponent("UISprite");
      c.spriteName = spriteName.Replace("#",t.ToString());
      c.MakePixelPerfect();
    }
  }
	void ValueUpdate() { Update(); }
}
