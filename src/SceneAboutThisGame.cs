/*
 * Shows one page of static "about" content at a time, in Japanese or English, by toggling child
 * objects under a sibling panel. Update redraws only when m_Update is set. The Next and Prev
 * buttons and RequestUpdate set that flag, so the page or language change shows on the following
 * frame. Only pages 1 and 2 have objects to show.
 */
using UnityEngine;

public class SceneAboutThisGame : MonoBehaviour {
    public bool m_Update = true;
    public int m_Page = 1;
    public int m_PageBgn = 1;
    public int m_PageEnd = 2;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // Redrawing only when flagged keeps the FindChild lookups from running every frame.
        if(m_Update)
        {
            GameObject pnl = transform.parent.FindChild("Panel Scene AboutThisGame").gameObject;
            MyRoot.Lang lang = MyRoot.glb.m_BackupData.m_Language;
            pnl.transform.FindChild("Input1_j").gameObject.SetActive(m_Page == 1 && lang == MyRoot.Lang.LANG_JP);
            pnl.transform.FindChild("Input2_j").gameObject.SetActive(m_Page == 2 && lang == MyRoot.Lang.LANG_JP);
            pnl.transform.FindChild("Input1_e").gameObject.SetActive(m_Page == 1 && lang == MyRoot.Lang.LANG_EN);
            pnl.transform.FindChild("Input2_e").gameObject.SetActive(m_Page == 2 && lang == MyRoot.Lang.LANG_EN);
            m_Update = false;
        }
    }

    public void OnButtonNext()
    {
        m_Update = true;
        m_Page++;
        // Wraps around: with the defaults, Next on page 2 returns to page 1.
        if( m_Page > m_PageEnd)
        {
            m_Page = m_PageBgn;    
        }
    }

    public void OnButtonPrev()
    {
        m_Update = true;
        m_Page--;
        // Wraps the other way: with the defaults, Prev on page 1 goes to page 2.
        if (m_Page < m_PageBgn)
        {
            m_Page = m_PageEnd;    
        }
    }

    public void RequestUpdate()
    {
        m_Update = true;
    }
}
