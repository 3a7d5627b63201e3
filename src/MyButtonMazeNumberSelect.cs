/*
 * Click stores this maze number, computes the global index, copies that maze's saved clear flag
 * and time into shared work state, fills the MazeConfirm header and question texture, then changes
 * scene after 0.5 s. Pressing runs a small state machine in Update that raises the sprite depths
 * by 100, waits 0.2 s and then pulses the parent's scale. Releasing lowers the depths again and
 * returns the machine to idle.
 */
using UnityEngine;
using System.Collections;

public class MyButtonMazeNumberSelect : MonoBehaviour {

    public MyRoot.Scene m_Scene = MyRoot.Scene.SCENE_MAZE_CONFIRM;
	public int m_Number;
	
	/// <summary>
	/// Parent scale read in Awake and re-read during the 0.2 s wait; the pulse in state 3
	/// multiplies it.
	/// </summary>
	private Vector3 m_BaseScale;
	private float m_Scale;
	private float m_Time;
	/// <summary>
	/// 0 idle, 1 press start, 2 lead-in wait, 3 pulsing, 101 release; OnPress sets 1 or 101 and
	/// Update moves on from there.
	/// </summary>
	private int m_cond;

	void Awake () {
		m_BaseScale = gameObject.transform.parent.transform.localScale;
		m_cond = 0;
	}
	
	void Start () {
	}
	
	void Update () {

		switch (m_cond) {
			
		case 0:
			break;
			
		case 1:
			changeDepth (+100);
			m_Scale = 1.0F;
			m_Time = 0.0F;
			m_cond++;
			break;
		
		case 2:
			// Time.deltaTime is scaled by timeScale, so forcing it to 1 keeps the timer advancing.
			Time.timeScale = 1;
			m_Time += Time.deltaTime;
			if (m_Time < 0.2F) {
				m_Scale = 1.0F + 0.6F * m_Time / 0.2F;
			} else {
				m_Scale = 1.6F;
				m_Time = 0.0F;
				m_cond++;
			}
			m_BaseScale = gameObject.transform.parent.transform.localScale;
			break;
		
		case 3:
			Time.timeScale = 1;
			m_Time += Time.deltaTime;
			// One cycle per second: at 0.25 s the scale is 1.2 times base, at 0.75 s it is 0.8
			// times base.
			m_Scale = 1.0F + 0.2F * Mathf.Sin (2.0F * Mathf.PI * m_Time);
			gameObject.transform.parent.transform.localScale = m_BaseScale * m_Scale;
			break;
		
		case 101:
			changeDepth (-100);
			m_cond = 0;
			break;
		}
	}
	
	void OnClick () {
		
		MyRoot.glb.m_Work.m_MazeNumber = m_Number;
		
		int tmpTop = MyRoot.GetMazeTop (MyRoot.glb.m_Work.m_MazeLevel);
		MyRoot.glb.m_Work.m_MazeNumberThrough = tmpTop + MyRoot.glb.m_Work.m_MazeNumber;
		
		int mazeNumberThrough = MyRoot.glb.m_Work.m_MazeNumberThrough;
		
		// A maze not yet cleared has its time marked invalid, and DrawTime gets the flag below.
		MyRoot.glb.m_Work.m_MazeTimeInvalid = ! MyRoot.glb.m_BackupData.m_MazeCondition[mazeNumberThrough].m_Clear;
		MyRoot.glb.m_Work.m_MazeTimeSecond = MyRoot.glb.m_BackupData.m_MazeCondition[mazeNumberThrough].m_Time;
		
		GameObject goAll = GameObject.Find ("UI Root (2D)/Camera/Anchor/Panel All");
		
		// One-based file number: global index 4 gives 5, which D3 formats as "mon005".
		int index = 1 + mazeNumberThrough;
		
		GameObject goSceneMazeConfirm = goAll.transform.FindChild ("Panel Scene MazeConfirm").gameObject;
		GameObject goHeader = goSceneMazeConfirm.transform.FindChild ("Panel Header").gameObject;
		
		GameObject goMazeNumber = goHeader.transform.FindChild ("Panel Maze Number").gameObject;
		DrawNumber drn = (DrawNumber)goMazeNumber.GetComponent ("DrawNumber");
		drn.m_Number = 1 + MyRoot.glb.m_Work.m_MazeNumber;
		
		GameObject goTime = goHeader.transform.FindChild ("Panel Time").gameObject;
		DrawTime dti = (DrawTime)goTime.GetComponent ("DrawTime");
		dti.m_Invalid = MyRoot.glb.m_Work.m_MazeTimeInvalid;
		dti.time = MyRoot.glb.m_Work.m_MazeTimeSecond;
		
		GameObject goTextureQ = goSceneMazeConfirm.transform.FindChild ("Texture Q").gameObject;
		UITexture ut = (UITexture)goTextureQ.GetComponent ("UITexture");
		ut.mainTexture = (Texture)Resources.Load ("res2D_ProblemQ/mon" + index.ToString("D3"));
		
		StartCoroutine (changeScene ());
	}
	
	IEnumerator changeScene () {
		
		yield return new WaitForSeconds(0.5F);

		MyRoot.glb.com_MyRoot.ChangeScene (m_Scene);
	}
	
	void OnPress (bool isDown) {
		
		if (isDown) {
			m_cond = 1;
		} else {
			m_cond = 101;
		}
	}
	
	void changeDepth (int ddepth) {
		
		GameObject goNum = gameObject;
		GameObject goPanel = goNum.transform.parent.gameObject;

		GameObject goDig0 = goPanel.transform.FindChild ("dig0").gameObject;
		GameObject goDig1 = goPanel.transform.FindChild ("dig1").gameObject;
		GameObject goBox = goPanel.transform.FindChild ("Sprite Box").gameObject;
		GameObject goCheck = goPanel.transform.FindChild ("Sprite Check").gameObject;
	
		UISprite usDig0 = (UISprite)goDig0.GetComponent ("UISprite");
		UISprite usDig1 = (UISprite)goDig1.GetComponent ("UISprite");
		UISprite usBox = (UISprite)goBox.GetComponent ("UISprite");
		UISprite usCheck = (UISprite)goCheck.GetComponent ("UISprite");
	
		// All four sprites move by the same amount, so their order relative to each other is kept.
		usDig0.depth = usDig0.depth + ddepth;
		usDig1.depth = usDig1.depth + ddepth;
		usBox.depth = usBox.depth + ddepth;
		usCheck.depth = usCheck.depth + ddepth;
	}
}
