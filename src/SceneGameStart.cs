/*
 * Runs the short start screen before a maze. Setting m_PhaseReset arms it, plays its sound and
 * sets the level stars. After m_WaitTime seconds it prepares the game screen and switches to
 * m_Scene. That preparation computes the maze's number across all levels, resets the maze timer,
 * loads the question and hint images for that maze, and sets the main game scene's own phase reset
 * so it starts fresh.
 */
using UnityEngine;

public class SceneGameStart : MonoBehaviour {
  public bool m_Active;
  public bool m_PhaseReset;
  public AudioClip audioClip;
  public float audioVolume = 1.0f;
  public float audioPitch = 1.0f;
  public AudioSource audioSource;
  public float m_RunningTime;
  public float m_WaitTime;
  public MyRoot.Scene m_Scene = MyRoot.Scene.SCENE_GAME_MAIN;
  void Start() {
  }
  
  void Update() {
    if (m_PhaseReset){
      m_Active = true;
      m_PhaseReset = false;
      m_RunningTime = 0;
      NGUITools.PlaySound(audioClip, audioVolume, audioPitch);
      // レベル表示
      int level = MyRoot.glb.m_Work.m_MazeLevel;
      {
        GameObject go = gameObject.transform.FindChild("Panel Level").gameObject;
        DrawLevel com = (DrawLevel)go.GetComponent("DrawLevel");
        // The field is set directly rather than through the property, so DrawLevel redraws on its
        // own next Update.
        com.m_Number = level;
      }
      // Returning here makes the wait start counting from the next frame.
      return;
    }
    if (!m_Active){
      return;
    }
    m_RunningTime += Time.deltaTime;
    if (m_RunningTime >= m_WaitTime){
      m_Active = false;

      GameObject wnd = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel All");

      int mon_top = MyRoot.GetMazeTop(MyRoot.glb.m_Work.m_MazeLevel);
      // For example, if the level's top is 40 and m_MazeNumber is 4, the through number is 44 and
      // mon_no is 45, so the images loaded are mon045 and monhelp045.
      MyRoot.glb.m_Work.m_MazeNumberThrough = mon_top + MyRoot.glb.m_Work.m_MazeNumber;

      int mon_no = 1 + MyRoot.glb.m_Work.m_MazeNumberThrough;

      GameObject go;
      go = wnd.transform.FindChild("Panel Scene GameMain").gameObject;
      SceneGameMain com_SceneGameMain = (SceneGameMain)go.GetComponent("SceneGameMain");
      com_SceneGameMain.m_Active = true;
      com_SceneGameMain.m_PhaseReset = true;
      {
        GameObject go1, go2;
        go1 = go.transform.FindChild("Panel Header").gameObject;
        go2 = go1.transform.FindChild("Panel Maze Number").gameObject;
        DrawNumber com_DrawNumber = (DrawNumber)go2.GetComponent("DrawNumber");
        com_DrawNumber.m_Number = 1 + MyRoot.glb.m_Work.m_MazeNumber;
        MyRoot.glb.m_Work.m_MazeTimeInvalid = false;
        MyRoot.glb.m_Work.m_MazeTimeSecond = 0f;
        go2 = go1.transform.FindChild("Panel Time").gameObject;
        DrawTime com_DrawTime = (DrawTime)go2.GetComponent("DrawTime");
        // m_Invalid is set before time because the time setter formats the string using it.
        com_DrawTime.m_Invalid = MyRoot.glb.m_Work.m_MazeTimeInvalid;
        com_DrawTime.time = MyRoot.glb.m_Work.m_MazeTimeSecond;
      }
      {
        GameObject go1;
        go1 = go.transform.FindChild("Texture Q").gameObject;
        UITexture tex = (UITexture)go1.GetComponent("UITexture");
        tex.mainTexture = (Texture2D)Resources.Load("res2D_ProblemQ/mon" + mon_no.ToString("D3"));
      }
      {
        GameObject go1;
        // The hint and explanation panels both get the same answer image.
        go1 = wnd.transform.FindChild("Panel Scene GameHint").gameObject;
        GameObject go2 = go1.transform.FindChild("Texture A").gameObject;
        UITexture tex = (UITexture)go2.GetComponent("UITexture");
        tex.mainTexture = (Texture2D)Resources.Load("res2D_ProblemA/monhelp" + mon_no.ToString("D3"));
      }
      {
        GameObject go1;
        go1 = wnd.transform.FindChild("Panel Scene GameExplain").gameObject;
        GameObject go2 = go1.transform.FindChild("Texture A").gameObject;
        UITexture tex = (UITexture)go2.GetComponent("UITexture");
        tex.mainTexture = (Texture2D)Resources.Load("res2D_ProblemA/monhelp" + mon_no.ToString("D3"));
      }
      MyRoot.glb.com_MyRoot.ChangeScene(m_Scene);
    }
  }
  // The scene is activated through here
  public void SceneOpen() {
    MyRoot.glb.BgmStop();
  }
  // The scene is closed through here
  public void SceneClose() {
  }
}
