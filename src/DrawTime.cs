/*
 * Draws a time as a row of character sprites. Setting time formats m_Time into m_TimeStr, setting
 * time_str parses the string back into m_Time, and setting format reformats from m_Time; each then
 * redraws at once. Update maps each character of m_TimeStr to a sprite and also runs every frame,
 * so direct field changes show on the next frame. m_Invalid has no setter, so it must be assigned
 * before time for the dashes to appear.
 */
using System;
using UnityEngine;

public class DrawTime : MonoBehaviour {
  public string spriteName;
  public bool m_Invalid;
  public float m_Time;
  public string m_TimeStr = string.Empty;
  public FORMAT m_Format;
  public enum FORMAT {
    HH_MM_SS,
    HH_MM,
    MM_SS,
  };
  public float time {
    get { return m_Time; }
    set { m_Time = value; ValueConvertFloatToString(); ValueUpdate(); }
  }
  public string time_str {
    get { return m_TimeStr; }
    set { m_TimeStr = value; ValueConvertStringToFloat(); ValueUpdate(); }
  }
  public FORMAT format {
    get { return m_Format; }
    set { m_Format = value; ValueConvertFloatToString(); ValueUpdate();}
  }
  public int column = 8;
  UISprite[] m_Sp;

  private void ValueConvertFloatToString(){
    bool sw = m_Invalid;
    float t = time;
    // Seconds are floored, hours wrap at 100, and minutes and seconds wrap at 60. For example,
    // 3725.9 gives 01:02:05, HH_MM gives 01:02, and MM_SS gives 02:05, dropping the hour.
    int ts = (int)Mathf.Floor(t);
    int hour = (ts /60/60)%100;
    int minute=(ts   /60)%60;
    int second=(ts      )%60;
    switch (format) {
      case FORMAT.HH_MM_SS:
        if (!sw) {
          m_TimeStr = string.Empty + hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
        }
        else {
          m_TimeStr = "--:--:--";
        }
        break;
      case FORMAT.HH_MM:
        if (!sw) {
          m_TimeStr = string.Empty + hour.ToString("D2") + ":" + minute.ToString("D2");
        }
        else {
          m_TimeStr = "--:--";
        }
        break;
      case FORMAT.MM_SS:
        if (!sw) {
          m_TimeStr = string.Empty + minute.ToString("D2") + ":" + second.ToString("D2");
        }
        else {
          m_TimeStr = "--:--";
        }
        break;
      default:
        m_TimeStr = "--:--:--";
        break;
    }
  }
  private void ValueConvertStringToFloat() {
    int hour = 0;
    int minute = 0;
    int second = 0;
    switch (format) {
      case FORMAT.HH_MM_SS:
        try {
          // Fields are read at fixed positions 0, 3 and 6, two characters each. A string that is
          // too short or not numeric makes every part 0, so m_Time becomes 0.
          hour   = Convert.ToInt32(time_str.Substring(0,2));
          minute = Convert.ToInt32(time_str.Substring(3,2));
          second = Convert.ToInt32(time_str.Substring(6,2));
        } catch {
          hour = 0;
          minute = 0;
          second = 0;
        }
        break;
      case FORMAT.HH_MM:
        try {
          hour   = Convert.ToInt32(time_str.Substring(0, 2));
          minute = Convert.ToInt32(time_str.Substring(3, 2));
          second = 0;
        }
        catch {
          hour = 0;
          minute = 0;
          second = 0;
        }
        break;
      case FORMAT.MM_SS:
        try {
          hour   = 0;
          minute = Convert.ToInt32(time_str.Substring(0, 2));
          second = Convert.ToInt32(time_str.Substring(3, 2));
        }
        catch {
          hour = 0;
          minute = 0;
          second = 0;
        }
        break;
      default:
        break;
    }
    m_Time = hour*60*60 + minute*60 + second;
  }
	// Use this for initialization
  void Awake () {
	}
  // Update is called once per frame
  void Update() {
    bool sw = true;
    for (int i = 0; i < column; i++) {
      int t;
      try {
        // Digits give 0 to 9, ':' gives 10, '-' gives 11, and any other character gives -1.
        // Positions past the end of the string throw and fall back to 11, the dash sprite.
        t = "0123456789:-".LastIndexOf(m_TimeStr.Substring(i,1));
      }catch{
        t = 11;
      }
      GameObject go = gameObject.transform.FindChild("dig" + i).gameObject;
      go.SetActive(sw);
      UISprite c = (UISprite)go.GetComponent("UISprite");
      c.spriteName = spriteName.Replace("#", t.ToString());
      c.MakePixelPerfect();
    }
  }
	void ValueUpdate() { Update(); }
}
