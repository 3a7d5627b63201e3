/*
 * Runs the logo screen. Start may schedule an interstitial ad, and Update handles that ad before
 * anything else and then times the logo. After m_WaitTime it either changes scene or, when a new
 * problem exists, shows a window button; OnButtonWindowTouch then changes scene through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class SceneLogo : MonoBehaviour {
  // prefab
  public bool m_Active;
  public bool m_PhaseReset;
  public AudioClip audioClip;
  public float audioVolume = 1.0f;
  public float audioPitch = 1.0f;
  public AudioSource audioSource;
  public float m_RunningTime;
  public float m_WaitTime;
  public float m_WaitTime2;
  public MyRoot.Scene m_Scene = MyRoot.Scene.SCENE_TITLE;
  // private

  private int m_Step;
  private int m_InterstitialAdCtrl;

  void Start() {
    if (MyRoot.isKuroVerson) {
      m_InterstitialAdCtrl = 0;
    }
    else {
      // An ad is requested only when the total start count is a multiple of 5, for example 0, 5 or
      // 10.
      m_InterstitialAdCtrl = (MyRoot.glb.m_BackupData.m_TotalStartCount % 5 == 0) ? 1 : 0;
    }
  }
  void Update() {
    if (m_InterstitialAdCtrl == 1) {
      MyRoot.glb.com_MyRoot.m_InterstitialAdReq = 1;
      m_InterstitialAdCtrl = 2;
      return;
    }
    // While the request is pending, all later logic is skipped. It resumes once MyRoot reports a
    // non-zero status.
    if (m_InterstitialAdCtrl == 2) {
      if (MyRoot.glb.com_MyRoot.m_InterstitialAdStatus != 0) {
        m_InterstitialAdCtrl = 0;
      }
      return;
    }

    if (m_PhaseReset){
      m_Active = true;
      m_PhaseReset = false;
      m_RunningTime = 0;
      m_Step = 0;
      NGUITools.PlaySound(audioClip, audioVolume, audioPitch);
      return;
    }

    if (!m_Active){
      return;
    }
    switch (m_Step){
      case 0:
        m_RunningTime += Time.deltaTime;
        if (m_RunningTime >= m_WaitTime){
          if (MyRoot.glb.com_MyRoot.m_ExistNewProblem) m_Step = 1;
          else                                         m_Step = 2;
        }
        break;
      // Step 1 stays here, re-showing the button each frame, until the coroutine started by
      // OnButtonWindowTouch clears m_Active.
      case 1:
        {
          GameObject go1;
          GameObject go2;
          go1 = transform.parent.FindChild("Panel Common").gameObject;
          go2 = go1.transform.FindChild("Button wnd_open_j").gameObject;
          go2.SetActive(true);
        }
        break;
      case 2: {
          m_Active = false;
          MyRoot.glb.com_MyRoot.ChangeScene(m_Scene);
          break;
        }
    }
  }
  private void OnButtonWindowTouch() {
    StartCoroutine(changeScene());
  }
  private IEnumerator changeScene() {
    GameObject go1;
    GameObject go2;
    go1 = transform.parent.FindChild("Panel Common").gameObject;
    go2 = go1.transform.FindChild("Button wnd_open_j").gameObject;
    // The collider is disabled first so the button cannot be pressed again during the half-second
    // wait.
    BoxCollider c1 = (BoxCollider)go2.transform.GetComponent(typeof(BoxCollider));
    c1.enabled = false;
    yield return new WaitForSeconds(0.5f);
    go1 = transform.parent.FindChild("Panel Common").gameObject;
    go2 = go1.transform.FindChild("Button wnd_open_j").gameObject;
    go2.SetActive(false);
    m_Active = false;
    MyRoot.glb.com_MyRoot.ChangeScene(m_Scene);
  }
}
