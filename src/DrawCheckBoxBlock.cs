/*
 * Fills a grid of 40 check boxes from the saved maze conditions of the current maze level, showing
 * only as many boxes as that level has mazes. When the application is not playing, it uses offset
 * 0 and all 40 slots with every flag cleared.
 */
using UnityEngine;

public class DrawCheckBoxBlock : MonoBehaviour {
  public int m_Number;
  public int number {
    get { return m_Number; }
    set { m_Number = value; ValueUpdate(); }
  }
  // Use this for initialization
  void Start() {
	
  }
  void Update() {
    int   i;
    int   MAX = 40;
    int  count;
    int  offset;
    if (Application.isPlaying) {
      offset = MyRoot.GetMazeTop(MyRoot.glb.m_Work.m_MazeLevel);
      count  = MyRoot.GetMazeCnt(MyRoot.glb.m_Work.m_MazeLevel);
    }
    else {
      offset = 0;
      count = MAX;
    }
    for (i = 0; i < MAX; i++) {
      bool common_ban = false;
      // Slots 10 to 19 of levels 2 and 3 stay hidden until their condition is opened, except when
      // MyRoot.isKuroVerson is set.
      if (i < count && !MyRoot.isKuroVerson) {
        common_ban = (MyRoot.glb.m_Work.m_MazeLevel == 2 || MyRoot.glb.m_Work.m_MazeLevel == 3) && (10 <= i && i <= 19) && !MyRoot.glb.m_BackupData.m_MazeCondition[offset + i].m_Open;
      }
      GameObject go1 = gameObject.transform.FindChild("Panel CheckBox " + i.ToString("D2")).gameObject;
      go1.SetActive((i < count) && !common_ban);
      if (i >= count) continue;
      // Slot i reads condition offset + i, so offset 40 and slot 3 read entry 43. Each property
      // set below redraws that box immediately.
      DrawCheckBox com_DrawCheckBox = (DrawCheckBox)go1.GetComponent("DrawCheckBox");
      if (Application.isPlaying) {
        com_DrawCheckBox.check = MyRoot.glb.m_BackupData.m_MazeCondition[offset + i].m_Clear;
        com_DrawCheckBox.fill = false;
        com_DrawCheckBox.flag_open = MyRoot.glb.m_BackupData.m_MazeCondition[offset + i].m_Open;
        com_DrawCheckBox.flag_new = MyRoot.glb.m_BackupData.m_MazeCondition[offset + i].m_New;
      }
      else {
        com_DrawCheckBox.check = false;
        com_DrawCheckBox.fill = false;
        com_DrawCheckBox.flag_open = false;
        com_DrawCheckBox.flag_new = false;
      }
    }
  }
  void ValueUpdate() { Update(); }
}
