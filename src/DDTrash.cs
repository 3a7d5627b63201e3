/*
 * Reacts to another collider entering or leaving this object's trigger. On entry it shows frame 1
 * of its own FrameAnim, marks the entering object's DDLabel as near and stores this object on it,
 * then plays the open clip. On exit it shows frame 0, clears only the flag and plays the close
 * clip. Three public methods play the remaining clips for callers.
 */
using UnityEngine;

public class DDTrash : MonoBehaviour {
	
	public AudioClip audioClipOpen;
	public AudioClip audioClipClose;
	public AudioClip audioClipEnter;
	public AudioClip audioClipLabelHold;
	public AudioClip audioClipLabelRelease;
	/// <summary>
	/// volume and pitch are shared by every PlaySound call in this class.
	/// </summary>
	public float volume = 1.0F;
	public float pitch = 1.0F;
	
	void Awake () {
	}

	void Start () {
	}

	void Update () {
	}

	void OnClick() {
	}

	void OnDoubleClick() {
	}

    void OnCollisionEnter(Collision collision) {
    }

    void OnCollisionStay(Collision collision) {
    }

    void OnCollisionExit(Collision collision) {
    }
	
	void OnTriggerEnter(Collider collider) {
		
		FrameAnim anm = (FrameAnim)gameObject.GetComponent(typeof(FrameAnim));
		anm.ChangeFrame(1);
		
		// The entering collider's object is expected to carry a DDLabel component.
		DDLabel lab = (DDLabel)collider.gameObject.GetComponent(typeof(DDLabel));
		lab.m_IsNearTrash = true;
		lab.m_GameObjectTrash = gameObject;
		
		NGUITools.PlaySound (audioClipOpen , volume, pitch);
	}

	void OnTriggerStay(Collider collider) {
	}

	void OnTriggerExit(Collider collider) {

		FrameAnim anm = (FrameAnim)gameObject.GetComponent(typeof(FrameAnim));
		anm.ChangeFrame(0);
		
		DDLabel lab = (DDLabel)collider.gameObject.GetComponent(typeof(DDLabel));
		// Only the flag is reset here, so m_GameObjectTrash keeps the last object that entered.
		lab.m_IsNearTrash = false;
		
		NGUITools.PlaySound (audioClipClose , volume, pitch);

	}

    void OnHover(bool isOver) {
    }

    void OnPress(bool isDown) {
    }

    void OnDrag(Vector2 delta) {
    }

    void OnDrop(GameObject drag) {
    }

    public void Enter () {
	    NGUITools.PlaySound (audioClipEnter , volume, pitch);
    }
	
    public void LabelHold () {
	    NGUITools.PlaySound (audioClipLabelHold , volume, pitch);
	}

    public void LabelRelease () {
	    NGUITools.PlaySound (audioClipLabelRelease , volume, pitch);
    }
}
