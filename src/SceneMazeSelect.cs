/*
 * Opens the maze select screen. SceneOpen starts background music 3, and both SceneOpen and
 * onButtonChangeLevel replay the staggered appearance of the 40 check boxes.
 */
using UnityEngine;

public class SceneMazeSelect : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  // The scene is activated through here
  public void SceneOpen() {
    MyRoot.glb.BgmPlay(3, true);
    GameObject go1;
    GameObject go2;
    go1 = transform.Find("Panel CheckBox Block").gameObject;
    {
      for (int i = 0; i < 40; i++){
        go2 = go1.transform.Find("Panel CheckBox " + i.ToString("D2")).gameObject;
        AppearAnim anim = (AppearAnim)go2.GetComponent(typeof(AppearAnim));
        // Each box uses mode 0 with a 0.05 s step: box 0 appears at once, box 10 after 0.5 s and
        // box 39 after 1.95 s. Each box's collider stays off until its delay ends.
        anim.AnimStart(0.05f * i);
        GameObject go3 = go2.transform.Find("Button").gameObject;
        UIButtonScale tmp = (UIButtonScale)go3.transform.GetComponent(typeof(UIButtonScale));
        // Pressing the button scales the whole check-box panel to double size, not just the
        // button.
        tmp.pressed = new Vector3(2, 2, 2);
        tmp.tweenTarget = go2.transform;
        go3 = go2.transform.Find("Button/Background").gameObject;
        go3.SetActive(false);
      }
    }
  }
  // The scene is closed through here
  public void SceneClose() {
  }
  //入口
  public void onButtonChangeLevel() {
    GameObject go1;
    GameObject go2;
    go1 = transform.Find("Panel CheckBox Block").gameObject;
    {
      for (int i = 0; i < 40; i++) {
        go2 = go1.transform.Find("Panel CheckBox " + i.ToString("D2")).gameObject;
        AppearAnim anim = (AppearAnim)go2.GetComponent(typeof(AppearAnim));
        // Changing level replays the same reveal without restarting the music.
        anim.AnimStart(0.05f * i);
        GameObject go3 = go2.transform.Find("Button").gameObject;
        UIButtonScale tmp = (UIButtonScale)go3.transform.GetComponent(typeof(UIButtonScale));
        tmp.pressed = new Vector3(2, 2, 2);
        tmp.tweenTarget = go2.transform;
        go3 = go2.transform.Find("Button/Background").gameObject;
        go3.SetActive(false);
      }
    }
  }
}
