/*
 * Draggable sticky-note label that grows and pulses while held and is dropped into a trash sprite
 * on release. OnPress only sets m_cond, and Update runs it as a state machine each frame: 1 starts
 * the hold, 2 ramps the scale, 3 pulses until release, 101 restores the label, and 201 plays the
 * trash animation and destroys the label. m_IsNearTrash decides between 101 and 201; in this class
 * it is only cleared in Awake and read in OnPress. After every state step the label's position is
 * clamped inside the play area.
 */
using UnityEngine;

public class DDLabel : MonoBehaviour {
	public bool m_IsNearTrash;
	public GameObject m_GameObjectTrash;

	// for effect
	private Vector3 m_BaseScale;
	private float m_Scale;
	private float m_Time;
	private int m_cond;

	void Awake() {
		m_IsNearTrash = false;

		// ごみ箱探索
		GameObject gameobject;
		// Each step dereferences the previous lookup, so a renamed or missing node in this path
		// throws a NullReferenceException in Awake.
		gameobject = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel All");
		gameobject = gameobject.transform.FindChild("Panel Scene GameMain").gameObject;
		gameobject = gameobject.transform.FindChild("Panel Footer Main/Sprite Trash").gameObject;
		m_GameObjectTrash = gameobject;

		// for effect
		m_BaseScale = gameObject.transform.localScale;
		m_cond = 0;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		switch ( m_cond ) {
		case 0:
			// 何もしない
			break;

		case 1: // 拡大(押し込み)開始
			// change depth
			DDTrash trash01;
			trash01 = (DDTrash)m_GameObjectTrash.GetComponent(typeof(DDTrash));
			trash01.LabelHold();
			// Raises the label's sprites above other widgets; case 101 subtracts the same 100, but
			// case 201 destroys the label without lowering it.
			changeDepth(100);
			m_Scale = 1.0f;
			m_Time = 0.0f;
			m_cond++;
			break;

		case 2: // 連続拡大(押し込み)中
			// Forces normal game speed so Time.deltaTime keeps advancing the effect.
			Time.timeScale = 1.0f;
			m_Time += Time.deltaTime;
			if ( m_Time < 0.2f ) {
				// Linear ramp over 0.2 s, for example m_Time 0.1 gives 1.0 + 0.6 * 0.1 / 0.2 =
				// 1.3.
				m_Scale = 1.0f + 0.6f * m_Time / 0.2f;
				gameObject.transform.localScale = m_BaseScale * m_Scale;
			} else {
				m_Scale = 1.6f;
				gameObject.transform.localScale = m_BaseScale * m_Scale;
				m_Time = 0.0f;
				m_cond++;
			}
			break;

		case 3: // 押し下げ中
			Time.timeScale = 1.0f;
			m_Time += Time.deltaTime;
			// unit is [Hz]
			m_Scale = 1.6f + 0.2f * Mathf.Sin(2.0f * Mathf.PI * m_Time);
			gameObject.transform.localScale = m_BaseScale * m_Scale;
			break;

		case 101: // 拡大(押し込み)解除
			DDTrash trash101;
			trash101 = (DDTrash)m_GameObjectTrash.GetComponent(typeof(DDTrash));
			trash101.LabelRelease();
			gameObject.transform.localScale = m_BaseScale;
			changeDepth(-100);
			m_cond=0;
			break;

		case 201: // ごみ箱へ移動
			// アニメ再生
			FrameAnim fanim201;
			fanim201 = (FrameAnim)m_GameObjectTrash.GetComponent(typeof(FrameAnim));
			fanim201.AnimPlay(false,2,2,6);
			// SE再生
			DDTrash trash201;
			trash201 = (DDTrash)m_GameObjectTrash.GetComponent(typeof(DDTrash));
			trash201.Enter();
			// 自らを削除
			GameObject.Destroy(gameObject);
			m_cond=0;
			break;

		default:
			break;
		}

		position_limit();
	}

	void OnClick() {
	}

	void OnDoubleClick() {
    }

	void OnCollisionEnter (Collision collision){
	}
	void OnCollisionStay (Collision collision){
	}
	void OnCollisionExit (Collision collision) {
	}
	void OnTriggerEnter (Collider collider){
	}
	void OnTriggerStay (Collider collider){
	}
	void OnTriggerExit (Collider collider){
	}
	
	/// <summary>
	/// A release during the ramp (state 2) jumps straight to 101 or 201 without reaching the pulse.
	/// </summary>
	void OnPress(bool isDown) {
		if ( isDown ) {
			m_cond = 1; // 拡大(押し込み)開始
		} else {
			if ( m_IsNearTrash ) {
				m_cond = 201; // ごみ箱へ移動
			} else {
				m_cond = 101; // 拡大(押し込み)解除
			}
		}
	}

	// member function
	void changeDepth(int ddepth) {
		GameObject thisobject;
		GameObject mainobject;
		GameObject gameobject;

		mainobject = gameObject;
		
		// Shifts the three digit sprites and the background Sprite by the same amount, so their
		// relative order is kept.
		thisobject=mainobject.transform.FindChild("FusenshiNumber").gameObject;
		gameobject=thisobject.transform.FindChild("dig0").gameObject;
		UISprite sprite0 = (UISprite)gameobject.GetComponent("UISprite");
		gameobject=thisobject.transform.FindChild("dig1").gameObject;
		UISprite sprite1 = (UISprite)gameobject.GetComponent("UISprite");
		gameobject=thisobject.transform.FindChild("dig2").gameObject;
		UISprite sprite2 = (UISprite)gameobject.GetComponent("UISprite");
		
		sprite0.depth += ddepth;
		sprite1.depth += ddepth;
		sprite2.depth += ddepth;
		
		gameobject=mainobject.transform.FindChild("Sprite").gameObject;
		UISprite sprite = (UISprite)gameobject.GetComponent("UISprite");
		
		sprite.depth += ddepth;
	}
	
	void position_limit() {
		GameObject obj;
		obj=GameObject.Find("UI Root (2D)/");
		UIRoot root = (UIRoot)obj.GetComponent("UIRoot");

		// Height is capped at 1136; with manualHeight 960 the half-height is 480, giving y from
		// -480 + 254 = -226 to 480 - 150 = 330, while x always stays within ±320.
		int height_of_screen = Mathf.Min(root.manualHeight,1136);

		Vector3 screenSize = new Vector3(320f, height_of_screen/2);
		
		float x_left = -1.0f * (screenSize.x);
		float x_right = 1.0f * (screenSize.x);
		float y_lower = -1.0f * (screenSize.y) + 204.0f + 50.0f;
		float y_upper = 1.0f * (screenSize.y) - 120.0f - 30.0f;

		Vector3 v = gameObject.transform.localPosition;
		
		if ( v.x < x_left ) {
			v.x = x_left;
		}
		if ( v.x > x_right ) {
			v.x = x_right;
		}
		if ( v.y < y_lower ) {
			v.y = y_lower;
		}
		if ( v.y > y_upper ) {
			v.y = y_upper;
		}

		gameObject.transform.localPosition = v;
	}
}
