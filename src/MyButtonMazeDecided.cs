/*
 * On click, turns the maze picked within the current level into a global maze index, activates and
 * resets the GameStart scene panel, shows the one-based maze number in its header and clears m_New
 * in that maze's saved condition.
 */
using UnityEngine;

public class MyButtonMazeDecided : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	}
	
	void OnClick () {
		
		GameObject goAll = GameObject.Find ("UI Root (2D)/Camera/Anchor/Panel All");
		int tmpTop = MyRoot.GetMazeTop (MyRoot.glb.m_Work.m_MazeLevel);
		// Level start plus position; if GetMazeTop returned 20 and m_MazeNumber were 3, the index
		// would be 23.
		MyRoot.glb.m_Work.m_MazeNumberThrough = tmpTop + MyRoot.glb.m_Work.m_MazeNumber;
		
		GameObject goSceneGameStart = goAll.transform.FindChild ("Panel Scene GameStart").gameObject;
		SceneGameStart sgs = (SceneGameStart)goSceneGameStart.GetComponent ("SceneGameStart");
		sgs.m_Active = true;
		sgs.m_PhaseReset = true;
		
		GameObject goHeader = goSceneGameStart.transform.FindChild ("Panel Header").gameObject;
		
		GameObject goMazeNumber = goHeader.transform.FindChild ("Panel Maze Number").gameObject;
		DrawNumber drn = (DrawNumber)goMazeNumber.GetComponent ("DrawNumber");
		drn.m_Number = 1 + MyRoot.glb.m_Work.m_MazeNumber;
		MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_New = false;
	}
}
