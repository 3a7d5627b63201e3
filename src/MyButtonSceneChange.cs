/*
 * On click, if m_Active is true, waits 0.5 s in a coroutine and then has MyRoot change to m_Scene.
 */
using UnityEngine;
using System.Collections;

public class MyButtonSceneChange : MonoBehaviour {

	public MyRoot.Scene m_Scene;
	public bool m_Active = true;
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick () {

        if (m_Active) {
		    StartCoroutine (changeScene ());
        }
	}
	
	IEnumerator changeScene () {
		
		yield return new WaitForSeconds(0.5F);
		
		MyRoot.glb.com_MyRoot.ChangeScene (m_Scene);
	}
}
