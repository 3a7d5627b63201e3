/*
 * Plays a sprite-name animation counted in Update calls rather than seconds. Every m_Duration
 * calls the frame number advances, and the sprite is reassigned only when m_IsFrameNoChanged is
 * set. AnimPlay starts playback, ChangeFrame jumps to a still frame, and AnimStop freezes on the
 * current one.
 */
using UnityEngine;

public class FrameAnim : MonoBehaviour {
  public bool   m_Active;
  public bool   m_Loop;
  public int    m_FrameNo;
  public int    m_LoopStartFrameNo;
  public int    m_LoopEndFrameNo;
  public string[] m_AnimArray;
  public bool   m_IsFrameNoChanged;
  public int    m_FrameTimer;
  public int    m_Duration = 6;

  void Awake() {
    m_IsFrameNoChanged = false;
    m_FrameTimer = 0;
  }
  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update() {
    if (m_Active) {
      m_FrameTimer++;
      if (m_FrameTimer >= m_Duration) {
        m_FrameTimer = 0;

        m_FrameNo++;
        // Past the loop end, looping wraps to the loop start; otherwise playback holds the last
        // frame and stops. For example, AnimPlay(true,0,2,4) shows 0,1,2,3,4,2,3,4 and so on.
        if (m_FrameNo > m_LoopEndFrameNo) {
          if (m_Loop) {
            m_FrameNo = m_LoopStartFrameNo;
          } else {
            m_FrameNo = m_LoopEndFrameNo;
            m_Active = false;
          }
        }
        m_IsFrameNoChanged = true;
      }
    }
    if (m_IsFrameNoChanged) {
      GameObject go = gameObject;
      UISprite c = (UISprite)go.GetComponent("UISprite");
      if (m_FrameNo < m_AnimArray.Length) { 
        c.spriteName = m_AnimArray[m_FrameNo];
      }
      m_IsFrameNoChanged = false;
    }
  }
  public void ChangeFrame(int frame_no) {
    m_Active = false;
    m_IsFrameNoChanged = true;
    m_FrameNo = frame_no;
  }
  public void AnimPlay(bool loop,int play_start,int loop_start,int loop_end) {
    m_Active = true;
    m_Loop = loop;
    m_IsFrameNoChanged = true;
    m_FrameNo = play_start;
    m_LoopStartFrameNo = loop_start;
    m_LoopEndFrameNo = loop_end;
  }
  public void AnimStop() {
    m_Active = false;
  }
}
