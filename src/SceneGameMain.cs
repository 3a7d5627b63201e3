/*
 * Runs one maze puzzle screen: a per-frame state machine in Update times the attempt, maps the
 * back key onto the current UI condition, and plays a multi-phase judging animation after an
 * answer is submitted. Button handlers move m_Condition between its states while switching footer
 * panels on and off. They share the numeric input window, whose mode (label or answer) decides
 * what OnButtonAnswerOK does with the typed value. Sticky-note labels exist both as children of
 * "Panel FusenFolder" and as slots in the backup label array for the current maze, and the
 * Fusenshi methods copy between the two, keyed by the two-digit index in each object's name. A
 * round starts when m_PhaseReset is set and ends through the surrender coroutine or a correct
 * answer, and both of those change scene.
 */
using UnityEngine;
using System.Collections;

public class SceneGameMain : MonoBehaviour
{
	/// <summary>
	/// While false, Update still handles the back key but skips timing and the judging animation;
	/// it is cleared when a correct answer hands off to the explanation scene.
	/// </summary>
	public bool m_Active;
	/// <summary>
	/// Set from outside to start a fresh round. Update consumes it on the next frame, resets every
	/// round field, rebuilds the labels from backup and returns without timing that frame.
	/// </summary>
	public bool m_PhaseReset = false;
	public float audioVolume = 1.0f;
	public float audioPitch = 1.0f;
	public AudioClip audioClip_Correct;
	public AudioClip audioClip_Incorrect;
	public AudioClip audioClip_Surrender;
	public AudioClip audioClip_Jingle;
	public AudioClip audioClip_LightCorrect;
	public AudioClip audioClip_LightIncorrect;
	/// <summary>
	/// Timer state: elapsed time is Time.time minus m_RunningTimeStart minus m_RunningTimeExclude,
	/// where the exclude total grows by each paused span, and m_RunningTimeActivePrev lets Update
	/// detect pause and resume edges.
	/// </summary>
	public bool m_RunningTimeActive;
	public float m_RunningTime;
	public float m_RunningTimeLimit;
	public bool m_RunningTimeActivePrev;
	public float m_RunningTimeStart;
	public float m_RunningTimePause;
	public float m_RunningTimeExclude;
	/// <summary>
	/// Submission count, capped at 3 in OnButtonAnswerOK; a correct first try without a hint is the
	/// only case that yields the "sgn_maru1" mark.
	/// </summary>
	public int m_AnswerCount;
	public bool m_AnswerCorrect;
	/// <summary>
	/// Set when the hint is opened and cleared only by the next phase reset, so any later correct
	/// answer shows "sgn_maru3".
	/// </summary>
	public bool m_AnswerWithHint;
	/// <summary>
	/// Drives the phase switch in Update; while it is true, OnButtonAnswerCancel does nothing.
	/// </summary>
	public bool m_JudgeAnimActive;
	public int m_JudgeAnimPhase;
	public float m_JudgeAnimTime;
	/// <summary>
	/// Limits the surrender sound to one play per opening of the surrender prompt.
	/// </summary>
	public bool m_AskSurrender;
	/// <summary>
	/// Number of digits typed so far, from 0 to 3; a fourth key press clears the input.
	/// </summary>
	public int m_InputDigit;
	public int m_InputValue;
	public INPUTMODE m_InputMode;
	public enum INPUTMODE
	{
		LABEL = 0,
		ANSWER
	};
	/// <summary>
	/// Label colour set through OnButtonMemo1 to OnButtonMemo4, so 1 to 4 from those handlers; it
	/// becomes the digit in the "fusen" sprite name.
	/// </summary>
	public int m_FusenshiColor;
	/// <summary>
	/// Current UI state; the back key handler in Update dispatches on it.
	/// </summary>
	public CONDITION m_Condition;
	public enum CONDITION
	{
		NORMAL = 0,
		HINT_YESNO,
		HINT_ACTIVE,
		AKIRAMEMASUKA_YESNO,
		KOTAE_INPUT,
		FUSEN_SELECT,
		FUSEN_INPUT,
		KOTAE_HANTEI
	};
	
	void Start()
	{
	}
	
	void Update()
	{
		// The reset branch returns early, so the clock starts from this frame's Time.time and the
		// first timed update happens on the next frame.
		if (m_PhaseReset == true)
		{
			m_Active = true;
			m_PhaseReset = false;
			//----時間計測開始----//
			m_RunningTimeActive = true;
			m_RunningTime = 0.0f;
			//----迷路の問題----//
			m_RunningTimeLimit = 3599.0f;
			m_RunningTimeActivePrev = true;
			m_RunningTimeStart = Time.time;
			m_RunningTimePause = 0.0f;
			m_RunningTimeExclude = 0.0f;
			m_AnswerCount = 0;
			m_AnswerCorrect = false;
			m_AnswerWithHint = false;
			m_JudgeAnimActive = false;
			m_JudgeAnimPhase = 0;
			m_JudgeAnimTime = 0.0f;
			m_AskSurrender = false;
			//----条件解除----//
			m_Condition = CONDITION.NORMAL;
			//----リソースの割り当て----//
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			transform.FindChild("Panel Footer Fusen").gameObject.SetActive(false);
			transform.FindChild("Panel Footer NumKey").gameObject.SetActive(false);
			transform.FindChild("Panel Footer Surrender").gameObject.SetActive(false);
			transform.FindChild("Panel InputWindow").gameObject.SetActive(false);
			transform.FindChild("Panel Header").gameObject.SetActive(true);
			transform.FindChild("Panel FusenFolder").gameObject.SetActive(true);
			transform.FindChild("Texture Q").gameObject.SetActive(true);
			transform.FindChild("Panel JudgeEffect0").gameObject.SetActive(false);
			transform.FindChild("Panel JudgeEffect1").gameObject.SetActive(false);
			transform.FindChild("Panel JudgeEffect2").gameObject.SetActive(false);
			//----付箋オブジェクトのセッティング----//
			FusenshiObjEraseAll();
			FusenshiBackupLoad();
			return;
		}
		// Reacts only on the frame the back button goes from 0 to 1, so holding it fires once.
		// This runs before the m_Active check, so it also acts when the screen is inactive. In
		// KOTAE_HANTEI the key is ignored, so judging cannot be interrupted.
		if (MyRoot.glb.m_BackButtonPrv == 0 && MyRoot.glb.m_BackButtonNow == 1)
		{	// Backキー
			switch (m_Condition)
			{
			// Same steps as OnButtonExit: any hint prompt is closed first, then the surrender
			// prompt is shown.
			case CONDITION.NORMAL:
				OnButtonHint_cancel();
				m_Condition = CONDITION.AKIRAMEMASUKA_YESNO;
				transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
				transform.FindChild("Panel Footer Surrender").gameObject.SetActive(true);
				if (m_AskSurrender == false)
				{
					NGUITools.PlaySound(audioClip_Surrender, audioVolume, audioPitch);
					m_AskSurrender = true;
				}
				break;
			case CONDITION.HINT_YESNO:
				OnButtonHint_cancel();
				break;
			case CONDITION.HINT_ACTIVE:
				OnButtonHintExit();
				break;
			case CONDITION.AKIRAMEMASUKA_YESNO:
				transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
				transform.FindChild("Panel Footer Surrender").gameObject.SetActive(false);
				m_AskSurrender = false;
				m_Condition = CONDITION.NORMAL;
				break;
			case CONDITION.KOTAE_INPUT:
				OnButtonAnswerCancel();
				break;
			case CONDITION.FUSEN_SELECT:
				OnButtonMemoAbort();
				break;
			// The input window was opened in LABEL mode, so the cancel path closes it and returns
			// to NORMAL.
			case CONDITION.FUSEN_INPUT:
				OnButtonAnswerCancel();
				break;
			case CONDITION.KOTAE_HANTEI:
				break;
			}
		}
		if (m_Active == false)
		{
			return;
		}
		// Forced on each active frame, because the timer and the judge phases rely on Time.time
		// and Time.deltaTime.
		Time.timeScale = 1.0f;
		float currTime = Time.time;
		//----ポーズ時間----//
		if (m_RunningTimeActivePrev == true && m_RunningTimeActive == false)
		{
			m_RunningTimePause = currTime;
		}
		if (m_RunningTimeActivePrev == false && m_RunningTimeActive == true)
		{
			m_RunningTimeExclude += currTime - m_RunningTimePause;
		}
		//----迷路の問題----//
		if (m_RunningTimeActive == true)
		{
			m_RunningTime = Time.time - m_RunningTimeStart - m_RunningTimeExclude;
		}
		m_RunningTimeActivePrev = m_RunningTimeActive;
		//----迷路の問題----//
		GameObject panelHeader = gameObject.transform.FindChild("Panel Header").gameObject;
		// The time goes into the shared work data and then into the header's DrawTime each frame,
		// together with its invalid flag.
		MyRoot.glb.m_Work.m_MazeTimeSecond = m_RunningTime;
		GameObject obj = panelHeader.transform.FindChild("Panel Time").gameObject;
		DrawTime drawTime = (DrawTime)obj.GetComponent("DrawTime");
		drawTime.m_Invalid = MyRoot.glb.m_Work.m_MazeTimeInvalid;
		drawTime.time = MyRoot.glb.m_Work.m_MazeTimeSecond;
		// Each phase does one step per frame. Phases that wait on an animation or on
		// m_JudgeAnimTime stay where they are until the wait ends, and only then does
		// m_JudgeAnimPhase advance.
		if (m_JudgeAnimActive == true)
		{
			switch (m_JudgeAnimPhase)
			{
			case 0:
				// The clock stops here so judging is not counted; phase 9 restarts it only for a
				// wrong answer.
				m_RunningTimeActive = false;
				GameObject obj1 = transform.FindChild("Panel JudgeEffect0/Sprite").gameObject;
				UISprite speJudgeEffect0_Sprite = (UISprite)obj1.GetComponent(typeof(UISprite));
				speJudgeEffect0_Sprite.spriteName = "sgn_lamp0";
				transform.FindChild("Panel JudgeEffect0").gameObject.SetActive(true);
				transform.FindChild("Panel JudgeEffect0").gameObject.animation.Play();
				m_JudgeAnimPhase++;
				break;
			case 1:
				if (transform.FindChild("Panel JudgeEffect0").gameObject.animation.isPlaying == false)
				{
					m_JudgeAnimPhase++;
					m_JudgeAnimTime = 0.0f;
				}
				break;
			case 2:
				// Phase 2 shows the second lamp and plays the jingle, and phase 3 hides the first
				// lamp one frame later.
				NGUITools.PlaySound(audioClip_Jingle, audioVolume, audioPitch);
				GameObject obj2 = transform.FindChild("Panel JudgeEffect1/Sprite").gameObject;
				UISprite speJudgeEffect1_Sprite = (UISprite)obj2.GetComponent(typeof(UISprite));
				speJudgeEffect1_Sprite.spriteName = "sgn_lamp0";
				transform.FindChild("Panel JudgeEffect1").gameObject.SetActive(true);
				transform.FindChild("Panel JudgeEffect1").gameObject.animation.Play();
				m_JudgeAnimPhase++;
				break;
			case 3:
				transform.FindChild("Panel JudgeEffect0").gameObject.SetActive(false);
				m_JudgeAnimPhase++;
				break;
			case 4:
				if (transform.FindChild("Panel JudgeEffect1").gameObject.animation.isPlaying == false)
				{
					m_JudgeAnimPhase++;
					m_JudgeAnimTime = 0.0f;
				}
				break;
			case 5:
				// Half-second pause before the blinking starts.
				m_JudgeAnimTime += Time.deltaTime;
				if (m_JudgeAnimTime >= 0.5f)
				{
					m_JudgeAnimPhase++;
					m_JudgeAnimTime = 0.0f;
				}
				break;
			case 6:
				m_JudgeAnimTime += Time.deltaTime;
				// Blinks during the first second: (int)(t*8)%2 flips every 0.125 s, so t = 0.3
				// gives 2 % 2 = 0 ("sgn_lamp0") and t = 0.4 gives 3 % 2 = 1 ("sgn_lamp1").
				if (m_JudgeAnimTime < 1.0f)
				{
					GameObject obj3a = transform.FindChild("Panel JudgeEffect1/Sprite").gameObject;
					UISprite speJudgeEffect1_Sprite2a = (UISprite)obj3a.GetComponent(typeof(UISprite));
					speJudgeEffect1_Sprite2a.spriteName = "sgn_lamp" + ((int)(m_JudgeAnimTime * 8) % 2).ToString("D1");
				}
				else if (m_JudgeAnimTime < 2.0f)
				{
					//----どれぐらい点滅させるか----//
				}
				else
				{
					// Between 1 and 2 s the last blink frame is left as it is; after 2 s the lamp
					// switches to its result sprite.
					GameObject obj3 = transform.FindChild("Panel JudgeEffect1/Sprite").gameObject;
					UISprite speJudgeEffect1_Sprite2 = (UISprite)obj3.GetComponent(typeof(UISprite));
					if (m_AnswerCorrect == true)
					{
						NGUITools.PlaySound(audioClip_LightCorrect, audioVolume, audioPitch);
						speJudgeEffect1_Sprite2.spriteName = "sgn_lamp2a";
						//----次回の問題を解放----//
						m_RunningTimeActive = false;
						MyRoot.glb.CheckNewProblemByNext();
						MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Clear = true;
						MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Time = m_RunningTime;
						FusenshiBackupSave();
						// com_MyRoot.save(true) is called only when MyRoot.isKuroVerson is set.
						if (MyRoot.isKuroVerson)
						{
							MyRoot.glb.com_MyRoot.save(true);
						}
					}
					else
					{
						NGUITools.PlaySound(audioClip_LightIncorrect, audioVolume, audioPitch);
						speJudgeEffect1_Sprite2.spriteName = "sgn_lamp2b";
					}
					// m_JudgeAnimTime is not reset here, so phase 7 continues from at least 2 s
					// and reaches its 3.5 s threshold about 1.5 s later.
					m_JudgeAnimPhase++;
				}
				break;
			case 7:
				m_JudgeAnimTime += Time.deltaTime;
				if (m_JudgeAnimTime < 3.5f)
				{	// 3500ms経ったら...
				}
				else
				{
					transform.FindChild("Panel JudgeEffect1").gameObject.SetActive(false);
					GameObject obj4 = transform.FindChild("Panel JudgeEffect2/Sprite").gameObject;
					UISprite speJudgeEffect2_Sprite = (UISprite)obj4.GetComponent(typeof(UISprite));
					// Mark choice: with no hint, the first submission gives "sgn_maru1" and later
					// ones "sgn_maru2"; any hint use gives "sgn_maru3"; a wrong answer gives
					// "sgn_batu".
					if (m_AnswerCorrect == true)
					{
						NGUITools.PlaySound(audioClip_Correct, audioVolume, audioPitch);
						if (m_AnswerWithHint == false)
						{
							if (m_AnswerCount <= 1)
							{
								speJudgeEffect2_Sprite.spriteName = "sgn_maru1";
							}
							else
							{
								speJudgeEffect2_Sprite.spriteName = "sgn_maru2";
							}
						}
						else
						{
							speJudgeEffect2_Sprite.spriteName = "sgn_maru3";
						}
					}
					else
					{
						NGUITools.PlaySound(audioClip_Incorrect, audioVolume, audioPitch);
						speJudgeEffect2_Sprite.spriteName = "sgn_batu";
					}
					transform.FindChild("Panel JudgeEffect2").gameObject.SetActive(true);
					transform.FindChild("Panel JudgeEffect2").gameObject.animation.Play();
					m_JudgeAnimPhase++;
				}
				break;
			case 8:
				if (transform.FindChild("Panel JudgeEffect2").gameObject.animation.isPlaying == false)
				{
					m_JudgeAnimPhase++;
					m_JudgeAnimTime = 0.0f;
				}
				break;
			case 9:
				m_JudgeAnimTime += Time.deltaTime;
				// One second after the mark animation ends, the input window is closed and the
				// main footer is restored.
				if (m_JudgeAnimTime >= 1.0f)
				{
					transform.FindChild("Panel JudgeEffect2").gameObject.SetActive(false);
					CloseInputWindow();
					transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
					if (m_AnswerCorrect == false)
					{	// ライトが：ハズレ---正解のまま
						// Resuming here is caught as a resume edge in the next Update, so the time
						// spent judging is added to m_RunningTimeExclude.
						m_RunningTimeActive = true;
						m_Condition = CONDITION.NORMAL;
					}
					else
					{	// ライトが：アタリ---迷路選択へ
						// With m_Active false, later frames skip timing and animation. The
						// explanation screen is flagged to reset before the scene switch so that
						// it starts fresh.
						m_Active = false;
						GameObject panelAll = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel All");
						GameObject obj5 = panelAll.transform.FindChild("Panel Scene GameExplain").gameObject;
						SceneGameExplain component = (SceneGameExplain)obj5.GetComponent("SceneGameExplain");
						component.m_PhaseReset = true;
						FusenshiObjEraseAll();
						MyRoot.glb.com_MyRoot.ChangeScene(MyRoot.Scene.SCENE_GAME_EXPLAIN);
					}
					// Moving past phase 9 lands in default on the next frame, which clears the
					// animation flags; for a wrong answer this also lets OnButtonAnswerCancel act
					// again.
					m_JudgeAnimPhase++;
				}
				break;
			default:
				m_JudgeAnimActive = false;
				m_JudgeAnimPhase = 0;
				m_JudgeAnimTime = 0.0f;
				break;
			}
		}
	}
	
	public void SceneOpen()
	{
		// Only starts or changes the background music; round state is set up through m_PhaseReset
		// instead.
		MyRoot.glb.GameBgmPlayOrChange();
	}
	
	public void SceneClose()
	{
	}
	
	/// <summary>
	/// Creates one label object and records it in backup slot idx at the same time, so the slot and
	/// the object's name "Fusenshi NN" agree. A negative idx, as returned when no slot is vacant,
	/// creates nothing.
	/// </summary>
	void FusenshiObjMake(int color, int value, int idx = 0, float x = -50.0f, float y = 100.0f)
	{
		if (idx < 0)
		{
			return;
		}
		
		//----バックアップデータに保存----//
		MyRoot.BACKUPDATA.MAZECONDITION.LABEL[] label = MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Label;
		label[idx].m_Active = true;
		label[idx].m_PosX = x;
		label[idx].m_PosY = y;
		label[idx].m_Kind = color;
		label[idx].m_Value = value;
		
		// Two depth values per slot keep each label's digits above its own background and below
		// the next label: idx 3 uses 106 for the sprite and 107 for the digits, and idx 4 starts
		// at 108.
		int depth = 100 + 2 * idx;
		GameObject goPrefab = (GameObject)Resources.Load("resPrefab/Panel FusenLabel", typeof(GameObject));
		// The clone is created inactive and only activated at the end, after its parent,
		// transform, number and sprite are set.
		goPrefab.SetActive(false);
		GameObject go = (GameObject)Instantiate(goPrefab);

		// 親を登録, 座標系を親に依存させる, 相対座標を設定
		go.transform.parent = transform.FindChild("Panel FusenFolder").transform;
		go.transform.localPosition = new Vector3(x, y, 0.0f);
		go.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		go.transform.localScale = new Vector3(100.0f, 80.0f, 1.0f);
		// FusenshiBackupSave parses the slot back out of this name: "Fusenshi " is 9 characters
		// long, so Substring(9, 2) of "Fusenshi 07" is "07".
		go.name = "Fusenshi " + idx.ToString("D2");
		// 数字部分
		GameObject goNumber = go.transform.FindChild("FusenshiNumber").gameObject;
		DrawNumber drawNumber = (DrawNumber)goNumber.GetComponent("DrawNumber");
		drawNumber.enabled = true;
		drawNumber.m_Number = value;
		GameObject goDig0 = goNumber.transform.FindChild("dig0").gameObject;
		GameObject goDig1 = goNumber.transform.FindChild("dig1").gameObject;
		GameObject goDig2 = goNumber.transform.FindChild("dig2").gameObject;
		UISprite numberDig0 = (UISprite)goDig0.GetComponent("UISprite");
		UISprite numberDig1 = (UISprite)goDig1.GetComponent("UISprite");
		UISprite numberDig2 = (UISprite)goDig2.GetComponent("UISprite");
		numberDig0.depth = depth + 1;
		numberDig1.depth = depth + 1;
		numberDig2.depth = depth + 1;
		// 付箋画像
		GameObject goSprite = go.transform.FindChild("Sprite").gameObject;
		UISprite sprite = (UISprite)goSprite.GetComponent("UISprite");
		// FusenshiBackupSave recovers the colour from character 5 of this name, so "fusen3" gives
		// 3.
		sprite.spriteName = "fusen" + color.ToString("D1");
		sprite.depth = depth;

		go.SetActive(true);
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the children still exist, and still count
	/// in FusenshiObjCount, for the rest of the current frame.
	/// </summary>
	void FusenshiObjEraseAll()
	{
		GameObject goFusenshiFolder = transform.FindChild("Panel FusenFolder").gameObject;
		foreach (Transform childObj in goFusenshiFolder.transform)
		{ 
			Destroy(childObj.gameObject);
		}
	}

	int FusenshiObjCount()
	{
		GameObject goFusenshiFolder = transform.FindChild("Panel FusenFolder").gameObject;
		return(goFusenshiFolder.transform.childCount);
	}
	
	/// <summary>
	/// Rebuilds the maze's label slots from the live objects. Every slot is cleared first, then
	/// each child refills the slot named by its index, so labels that were removed disappear from
	/// the backup and positions come from the objects' current local positions.
	/// </summary>
	void FusenshiBackupSave()
	{
		int i;
		MyRoot.BACKUPDATA.MAZECONDITION.LABEL[] label = MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Label;
		int iCtrMax = label.Length;
		for (i = 0; i < iCtrMax; i++)
		{	// すでにあるデータをリセット
			label[i].m_Active = false;
			label[i].m_PosX = 0.0f;
			label[i].m_PosY = 0.0f;
			label[i].m_Kind = 0;
			label[i].m_Value = 0;
		}
		GameObject goFusenshiFolder = transform.FindChild("Panel FusenFolder").gameObject;
		foreach (Transform childObj in goFusenshiFolder.transform)
		{
			// 数字
			GameObject goNum = childObj.FindChild("FusenshiNumber").gameObject;
			DrawNumber drawNum = (DrawNumber)goNum.GetComponent("DrawNumber");
			int value = drawNum.m_Number;
			// 色
			GameObject goSprite = childObj.FindChild("Sprite").gameObject;
			UISprite sprite = (UISprite)goSprite.GetComponent("UISprite");
			int color = int.Parse(sprite.spriteName.Substring(5, 1));
			// インデックス
			i = int.Parse(childObj.gameObject.name.Substring(9, 2));
			label[i].m_Active = true;
			label[i].m_PosX = childObj.localPosition.x;
			label[i].m_PosY = childObj.localPosition.y;
			label[i].m_Kind = color;
			label[i].m_Value = value;
		}
	}
	
	/// <summary>
	/// Recreates only the active slots and passes each slot's own index, so the object names match
	/// their slots; FusenshiObjMake writes the same values back into the slot.
	/// </summary>
	void FusenshiBackupLoad()
	{
		int i;
		MyRoot.BACKUPDATA.MAZECONDITION.LABEL[] label = MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Label;
		int iCtrMax = label.Length;
		for (i = 0; i < iCtrMax; i++)
		{
			if (label[i].m_Active == true)
			{
				FusenshiObjMake(label[i].m_Kind, label[i].m_Value, i, label[i].m_PosX, label[i].m_PosY);
			}
		}
	}
	
	/// <summary>
	/// Syncs the backup with the objects first, so the slots of destroyed labels count as free,
	/// then returns the lowest free slot, or -1 when every slot is in use.
	/// </summary>
	int FusenshiBackupSearchVacant()
	{
		FusenshiBackupSave();
		int i;
		MyRoot.BACKUPDATA.MAZECONDITION.LABEL[] label = MyRoot.glb.m_BackupData.m_MazeCondition[MyRoot.glb.m_Work.m_MazeNumberThrough].m_Label;
		int iCtrMax = label.Length;
		int idx = -1;
		for (i = 0; i < iCtrMax; i++)
		{
			if (label[i].m_Active == false)
			{
				idx = i;
				break;
			}
		}
		return(idx);
	}

	/// <summary>
	/// Opens the surrender prompt with the same steps as the back key in NORMAL.
	/// </summary>
	public void OnButtonExit(GameObject go)
	{
		OnButtonHint_cancel();
		m_Condition = CONDITION.AKIRAMEMASUKA_YESNO;
		transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
		transform.FindChild("Panel Footer Surrender").gameObject.SetActive(true);
		if (m_AskSurrender == false)
		{
			NGUITools.PlaySound(audioClip_Surrender, audioVolume, audioPitch);
			m_AskSurrender = true;
		}
	}
	
	public void OnButtonExitAbort()
	{
		StartCoroutine(OnButtonExitAbort_cont());
	}
	/// <summary>
	/// Waits half a second before restoring the main footer and returning to NORMAL.
	/// </summary>
	IEnumerator OnButtonExitAbort_cont()
	{
		yield return new WaitForSeconds(0.5f);
		transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
		transform.FindChild("Panel Footer Surrender").gameObject.SetActive(false);
		m_AskSurrender = false;
		m_Condition = CONDITION.NORMAL;
	}

	public void OnButtonExitReally()
	{
		StartCoroutine(OnButtonExitReally_cont());
	}
	/// <summary>
	/// After half a second, saves the labels, clears the label objects and switches to maze
	/// selection; the timer and m_Active are left as they are.
	/// </summary>
	IEnumerator OnButtonExitReally_cont()
	{
		yield return new WaitForSeconds(0.5f);
		FusenshiBackupSave();
		FusenshiObjEraseAll();
		MyRoot.glb.com_MyRoot.ChangeScene(MyRoot.Scene.SCENE_MAZE_SELECT);
		m_AskSurrender = false;
	}
	
	/// <summary>
	/// Shows the colour choice footer; a colour button then leads to OnButtonMemoN.
	/// </summary>
	public void OnButtonMemo()
	{
		m_Condition = CONDITION.FUSEN_SELECT;
		transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
		transform.FindChild("Panel Footer Fusen").gameObject.SetActive(true);
	}

	public void OnButtonMemo1()
	{
		OnButtonMemoN(1);
	}

	public void OnButtonMemo2()
	{
		OnButtonMemoN(2);
	}

	public void OnButtonMemo3()
	{
		OnButtonMemoN(3);
	}

	public void OnButtonMemo4()
	{
		OnButtonMemoN(4);
	}

	/// <summary>
	/// Shows the input window in LABEL mode with a label sprite of colour n and hides the answer
	/// signs; OnButtonAnswerOK turns the typed number into the label's value.
	/// </summary>
	public void OnButtonMemoN(int n)
	{
		m_Condition = CONDITION.FUSEN_INPUT;
		m_FusenshiColor = n;
		transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
		transform.FindChild("Panel Footer Fusen").gameObject.SetActive(false);
		GameObject goInputWindow = transform.FindChild("Panel InputWindow").gameObject;
		GameObject goFusen = goInputWindow.transform.FindChild("Sprite (fusen)").gameObject;
		goFusen.SetActive(true);
		UISprite spriteFusen = (UISprite)goFusen.GetComponent(typeof(UISprite));
		spriteFusen.spriteName = "fusen" + n.ToString("D1");
		goInputWindow.transform.FindChild("Sprite (sgn_answer_e)").gameObject.SetActive(false);
		goInputWindow.transform.FindChild("Sprite (sgn_answer_j)").gameObject.SetActive(false);
		OpenInputWindow(INPUTMODE.LABEL);
	}

	public void OnButtonMemoAbort()
	{
		transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
		transform.FindChild("Panel Footer Fusen").gameObject.SetActive(false);
		m_Condition = CONDITION.NORMAL;
	}

	/// <summary>
	/// Shows the hint confirmation window and its yes/no footer, both found through the parent,
	/// since the window is a child of "Panel Common".
	/// </summary>
	public void OnButtonHint()
	{
		m_Condition = CONDITION.HINT_YESNO;
		GameObject panelCommon = transform.parent.FindChild("Panel Common").gameObject;
		GameObject spriteWnd = panelCommon.transform.FindChild("Sprite (wnd_hint_j)").gameObject;
		spriteWnd.SetActive(true);
		GameObject panelSceneGameMain = transform.parent.FindChild("Panel Scene GameMain").gameObject;
		GameObject panelHintYesNo = panelSceneGameMain.transform.FindChild("Panel Footer HintYesNo").gameObject;
		panelHintYesNo.SetActive(true);
		GameObject panelFooterMain = panelSceneGameMain.transform.FindChild("Panel Footer Main").gameObject;
		panelFooterMain.SetActive(false);
	}

	/// <summary>
	/// Closes the hint prompt and returns to NORMAL; the back key and exit handlers call it first,
	/// so no hint prompt stays open behind the surrender prompt.
	/// </summary>
	public void OnButtonHint_cancel()
	{
		m_Condition = CONDITION.NORMAL;
		GameObject panelCommon = transform.parent.FindChild("Panel Common").gameObject;
		GameObject spriteWnd = panelCommon.transform.FindChild("Sprite (wnd_hint_j)").gameObject;
		spriteWnd.SetActive(false);
		GameObject panelSceneGameMain = transform.parent.FindChild("Panel Scene GameMain").gameObject;
		GameObject panelHintYesNo = panelSceneGameMain.transform.FindChild("Panel Footer HintYesNo").gameObject;
		panelHintYesNo.SetActive(false);
		GameObject panelFooterMain = panelSceneGameMain.transform.FindChild("Panel Footer Main").gameObject;
		panelFooterMain.SetActive(true);
	}

	/// <summary>
	/// Confirming the hint marks the round as hinted. Problem data is looked up with 1 + the maze
	/// number; English reads the EN_HINT column, and any other language falls back to HINT.
	/// </summary>
	public void OnButtonHint_cont()
	{
		OnButtonHint_cancel();
		m_Condition = CONDITION.HINT_ACTIVE;
		m_AnswerWithHint = true;
		GameObject panelSceneGameHint = transform.parent.FindChild("Panel Scene GameHint").gameObject;
		GameObject spriteLabel = panelSceneGameHint.transform.FindChild("Label").gameObject;
		spriteLabel.SetActive(true);
		UILabel hintLabel = (UILabel)spriteLabel.GetComponent(typeof(UILabel));
		switch (MyRoot.glb.m_BackupData.m_Language)
		{
		case MyRoot.Lang.LANG_EN: hintLabel.text = MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[(int)ReadText.PROB.EN_HINT]; break;
		case MyRoot.Lang.LANG_JP: default: hintLabel.text = MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[(int)ReadText.PROB.HINT]; break;
		}
		// The hint screen replaces the main panels until OnButtonHintExit restores them.
		transform.parent.FindChild("Panel Scene GameHint").gameObject.SetActive(true);
		transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
		transform.FindChild("Panel Header").gameObject.SetActive(false);
		transform.FindChild("Panel FusenFolder").gameObject.SetActive(false);
		transform.FindChild("Texture Q").gameObject.SetActive(false);
	}

	public void OnButtonHintExit()
	{
		m_Condition = CONDITION.NORMAL;
		transform.parent.FindChild("Panel Scene GameHint").gameObject.SetActive(false);
		transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
		transform.FindChild("Panel Header").gameObject.SetActive(true);
		transform.FindChild("Panel FusenFolder").gameObject.SetActive(true);
		transform.FindChild("Texture Q").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Starts a blank three-digit entry: digits are hidden, the number keys appear 0.1 s apart (key
	/// 9 at 0.9 s) and the window itself at 1.0 s.
	/// </summary>
	public void OpenInputWindow(INPUTMODE mode) {
		GameObject goInputWindow = transform.FindChild("Panel InputWindow").gameObject;
		goInputWindow.transform.FindChild("dig0").gameObject.SetActive(false);
		goInputWindow.transform.FindChild("dig1").gameObject.SetActive(false);
		goInputWindow.transform.FindChild("dig2").gameObject.SetActive(false);
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = transform.FindChild("Panel Footer NumKey/Button Num" + i.ToString("D1")).gameObject;
			AppearAnim ctrlAnim = (AppearAnim)obj.GetComponent(typeof(AppearAnim));
			ctrlAnim.AnimStart(i * 0.1f, 1);
		}
		GameObject obj2 = transform.FindChild("Panel InputWindow").gameObject;
		AppearAnim ctrlAnim2 = (AppearAnim)obj2.GetComponent(typeof(AppearAnim));
		ctrlAnim2.AnimStart(1.0f, 2);
		transform.FindChild("Panel Footer NumKey").gameObject.SetActive(true);
		transform.FindChild("Panel InputWindow").gameObject.SetActive(true);
		m_InputDigit = 0;
		m_InputValue = 0;
		m_InputMode = mode;
	}
	/// <summary>
	/// With showAnswer true, the window stays visible during judging so the typed answer remains on
	/// screen; only the keypad is hidden.
	/// </summary>
	public void CloseInputWindow(bool showAnswer = false) {
		transform.FindChild("Panel Footer NumKey").gameObject.SetActive(false);
		transform.FindChild("Panel InputWindow").gameObject.SetActive(showAnswer);
	}

	public void OnButtonAnswer()
	{
		m_Condition = CONDITION.KOTAE_INPUT;
		transform.FindChild("Panel Footer Main").gameObject.SetActive(false);
		GameObject goInputWindow = transform.FindChild("Panel InputWindow").gameObject;
		goInputWindow.transform.FindChild("Sprite (fusen)").gameObject.SetActive(false);
		goInputWindow.transform.FindChild("Sprite (sgn_answer_e)").gameObject.SetActive(true);
		goInputWindow.transform.FindChild("Sprite (sgn_answer_j)").gameObject.SetActive(false);
		OpenInputWindow(INPUTMODE.ANSWER);
	}

	/// <summary>
	/// Dispatches on the mode set by OpenInputWindow.
	/// </summary>
	public void OnButtonAnswerOK()
	{
		switch (m_InputMode)
		{
		case INPUTMODE.LABEL:
			m_Condition = CONDITION.NORMAL;
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			CloseInputWindow();
			// The vacant slot is searched after the window closes; if every slot is taken, idx is
			// -1 and no label is made.
			int idx = FusenshiBackupSearchVacant();
			FusenshiObjMake(m_FusenshiColor, m_InputValue, idx);
			break;
		case INPUTMODE.ANSWER:
			m_Condition = CONDITION.KOTAE_HANTEI;
			CloseInputWindow(true);
			// Counted before judging, so the first submission is 1.
			m_AnswerCount = Mathf.Min(m_AnswerCount + 1, 3);
			// int.Parse throws if the stored answer text is not an integer. A stored "42" matches
			// keys 4, 2 and also 0, 4, 2, since both build the value 42.
			m_AnswerCorrect = (m_InputValue == int.Parse(MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[(int)ReadText.PROB.ANSWER]));	// 解答１は5番目
			m_JudgeAnimActive = true;
			break;
		default:
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			CloseInputWindow();
			break;
		}
	}

	/// <summary>
	/// Ignored while judging runs, so the window cannot be closed mid-animation; both modes return
	/// to NORMAL with the main footer shown.
	/// </summary>
	public void OnButtonAnswerCancel()
	{
		if (m_JudgeAnimActive == true)
		{
			return;
		}
		switch (m_InputMode)
		{
		case INPUTMODE.LABEL:
			m_Condition = CONDITION.NORMAL;
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			CloseInputWindow();
			break;
		case INPUTMODE.ANSWER:
			m_Condition = CONDITION.NORMAL;
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			CloseInputWindow();
			break;
		default:
			transform.FindChild("Panel Footer Main").gameObject.SetActive(true);
			CloseInputWindow();
			break;
		}
	}

	/// <summary>
	/// The digit is the last character of the button name, so "Button Num7" gives 7; a name that
	/// does not end in a digit does nothing.
	/// </summary>
	public void OnButtonNumKey(GameObject go)
	{
		int n;
		if (int.TryParse(go.name.Substring(go.name.Length - 1, 1), out n) == true)
		{
			//----桁入力----//
			m_InputDigit++;
			// Up to three digits build the value left to right, and a fourth press clears it
			// instead. For example, 4 then 2 gives 42, with dig1 showing 4, dig2 showing 2 and
			// dig0 hidden; a fourth press resets the value to 0 and hides all digits.
			switch (m_InputDigit)
			{
			case 1:
			case 2:
			case 3:
				m_InputValue *= 10;
				m_InputValue += n;
				break;
			default:
				m_InputDigit = 0;
				m_InputValue = 0;
				break;
			}
			GameObject goPanel = transform.FindChild("Panel InputWindow").gameObject;
			GameObject goDig0 = goPanel.transform.FindChild("dig0").gameObject;
			GameObject goDig1 = goPanel.transform.FindChild("dig1").gameObject;
			GameObject goDig2 = goPanel.transform.FindChild("dig2").gameObject;
			UISprite speDig0 = (UISprite)goDig0.GetComponent(typeof(UISprite));
			UISprite speDig1 = (UISprite)goDig1.GetComponent(typeof(UISprite));
			UISprite speDig2 = (UISprite)goDig2.GetComponent(typeof(UISprite));
			speDig0.spriteName = "type_num_x#_y0".Replace("#",((m_InputValue / 100) % 10).ToString("D1"));
			speDig1.spriteName = "type_num_x#_y0".Replace("#", ((m_InputValue /  10) % 10).ToString("D1"));
			speDig2.spriteName = "type_num_x#_y0".Replace("#", ((m_InputValue      ) % 10).ToString("D1"));
			goDig0.SetActive(m_InputDigit >= 3);
			goDig1.SetActive(m_InputDigit >= 2);
			goDig2.SetActive(m_InputDigit >= 1);
		}
		else
		{
		}
	}
}
