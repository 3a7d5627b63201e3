using UnityEngine;
using System.Collections;

public class SceneTitle : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  // The scene is activated through here
  public void SceneOpen() {
    MyRoot.glb.BgmPlay(4, true);
  }
  // The scene is closed through here
  public void SceneClose() {
    
  }
  //入口
  public void onButtonHelp() {
    StartCoroutine(changeScene());
  }
  private IEnumerator changeScene() {
    // The half-second wait comes before the switch. m_Update is set on the about scene before it
    // is opened.
    yield return new WaitForSeconds(0.5f);
    GameObject wnd = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel All");
    GameObject go1 = wnd.transform.FindChild("Panel Scene AboutThisGame").gameObject;
    SceneAboutThisGame com = (SceneAboutThisGame)go1.GetComponent("SceneAboutThisGame");
    com.m_Update = true;
    MyRoot.glb.com_MyRoot.ChangeScene(MyRoot.Scene.SCENE_ABOUT_THIS_GAME);
  }
}
