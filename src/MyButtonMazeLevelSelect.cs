/*
 * Steps the shared maze level by m_Number on click, wrapping within 0..3, then writes the level to
 * the checkbox-block and level panels two parents up and refreshes the level icon.
 */
using UnityEngine;

public class MyButtonMazeLevelSelect : MonoBehaviour {

	public int m_Number;

	void Start () {
		int level = MyRoot.glb.m_Work.m_MazeLevel;
		setValue (level);
	}
	
	void Update () {
	}

	void OnClick () {
		
		int level = MyRoot.glb.m_Work.m_MazeLevel;

		level += m_Number;
		
		// Wraps to the opposite end: 3 + 1 gives 4 and becomes 0, and 0 - 1 gives -1 and becomes
		// 3.
		if (level < 0) {
			level = 3;
		}
		
		if (level > 3) {
			level = 0;
		}

		MyRoot.glb.m_Work.m_MazeLevel = level;
		
		setValue (level);
	}

	void setValue (int level) {
		
		GameObject goPanelCheckBoxBlock = gameObject.transform.parent.parent.FindChild ("Panel CheckBox Block").gameObject;
		DrawCheckBoxBlock dcbb = (DrawCheckBoxBlock)goPanelCheckBoxBlock.GetComponent ("DrawCheckBoxBlock");
		dcbb.m_Number = level;
		
		GameObject goPanelLevel = gameObject.transform.parent.parent.FindChild ("Panel Level").gameObject;
		DrawLevel dl = (DrawLevel)goPanelLevel.GetComponent ("DrawLevel");
		dl.m_Number = level;
		
		// SetupLevelIcon receives the level one-based, 0..3 becoming 1..4.
		MyRoot.glb.SetupLevelIcon (MyRoot.glb.m_Work.m_MazeLevel + 1);
	}
}
