/*
 * Shows the level as one to five star sprites. Star k is active when m_Number is at least k - 1,
 * so 0 shows one star, 2 shows three, 4 or more shows all five, and a negative number shows none.
 * Update redraws every frame, and the number setter redraws at once.
 */
using UnityEngine;


public class DrawLevel : MonoBehaviour {
  public int m_Number;
  public int number {
    get { return m_Number; }
    set { m_Number = value; ValueUpdate(); }
  }
  // Use this for initialization
  void Start() {
	
  }
	
  // Update is called once per frame
  void Update() {
    {
      GameObject go = gameObject.transform.FindChild("Sprite (sgn_lvstar) 1").gameObject;
      go.SetActive(m_Number >= 0);
    }
    {
      GameObject go = gameObject.transform.FindChild("Sprite (sgn_lvstar) 2").gameObject;
      go.SetActive(m_Number >= 1);
    }
    {
      GameObject go = gameObject.transform.FindChild("Sprite (sgn_lvstar) 3").gameObject;
      go.SetActive(m_Number >= 2);
    }
    {
      GameObject go = gameObject.transform.FindChild("Sprite (sgn_lvstar) 4").gameObject;
      go.SetActive(m_Number >= 3);
    }
    {
      GameObject go = gameObject.transform.FindChild("Sprite (sgn_lvstar) 5").gameObject;
      go.SetActive(m_Number >= 4);
    }
  }
  void ValueUpdate() { Update(); }
}
