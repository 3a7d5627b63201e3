/*
 * Shows the answer and the explanation pages for the current maze's problem, and steps through
 * them with footer buttons. Setting m_PhaseReset chooses the language's page range, drops the
 * empty trailing pages and writes the answer label. It then sets m_Update in the same frame, which
 * writes the current page's text, sets which footer buttons are visible and sets the global exit
 * flag. Next and Prev clamp at the ends instead of wrapping.
 */
using UnityEngine;

public class SceneGameExplain : MonoBehaviour {
    public bool m_PhaseReset;
    public bool m_Update;
    public int m_Page;
    public int m_PageBgn;
    public int m_PageEnd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_PhaseReset)
        {
            //言語毎の差異を吸収
            string strAns;
            switch (MyRoot.glb.m_BackupData.m_Language)
            {
                case MyRoot.Lang.LANG_EN:
                    strAns = "Ans. ";
                    m_PageBgn = (int)ReadText.PROB.EN_EXP1;
                    m_PageEnd = (int)ReadText.PROB.EN_EXP9;
                    m_Page = m_PageBgn;
                    break;
                case MyRoot.Lang.LANG_JP:
                // Any language other than English falls back to the Japanese range and answer
                // prefix.
                default:
                    strAns = "答: ";
                    m_PageBgn = (int)ReadText.PROB.EXP1;
                    m_PageEnd = (int)ReadText.PROB.EXP9;
                    m_Page = m_PageBgn;
                    break;
            }
            m_PhaseReset = false;
            m_Update = true;

            //下の方にある空行解説は無視する(has no text explain at bottom is ignored)
            int i = m_PageBgn;
            // Finds the first empty page. For example, if EXP1 to EXP3 hold text and EXP4 is
            // empty, the loop stops at EXP4 and m_PageEnd becomes EXP3. If every page holds text,
            // i ends at the old end plus one, so the end stays the same.
            for (; i <= m_PageEnd; i++)
            {
                // The problem data is keyed by 1 + m_MazeNumberThrough, the same key used for the
                // answer and for the page text below.
                if (MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[i].Length == 0)
                {
                    break;
                }
            }
            m_PageEnd = i - 1;

            GameObject pnl = transform.parent.FindChild("Panel Scene GameExplain").gameObject;

            //答え
            GameObject objKotae = pnl.transform.FindChild("LabelKotae").gameObject;
            objKotae.SetActive(true);
            UILabel compo = (UILabel)objKotae.GetComponent(typeof(UILabel));
            // The label reads as the prefix, the answer, a space, then the unit, for example "Ans.
            // " followed by the answer and the unit.
            compo.text = 
                strAns
                + MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[(int)ReadText.PROB.ANSWER] 
                + " " + MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[(int)ReadText.PROB.UNIT]
                + "\n";
        }

        if (m_Update)
        {
            GameObject pnl = transform.parent.FindChild("Panel Scene GameExplain").gameObject;

            //解説文
            GameObject objKaisetsubun = pnl.transform.FindChild("LabelKaisetsu").gameObject;
            objKaisetsubun.SetActive(true);
            UILabel compoInput = (UILabel)objKaisetsubun.GetComponent(typeof(UILabel));
            compoInput.text = MyRoot.glb.com_ReadText.GetProblemData(1 + MyRoot.glb.m_Work.m_MazeNumberThrough)[m_Page];

            //フッター
            GameObject pnl2 = transform.parent.FindChild("Panel Scene GameExplain").gameObject;
            // Right is hidden on the last page and Left on the first, while Back appears only on
            // the last page.
            pnl2.transform.FindChild("Panel Footer/Button Right").gameObject.SetActive(m_Page < m_PageEnd);
            pnl2.transform.FindChild("Panel Footer/Button Left").gameObject.SetActive(m_Page > m_PageBgn);
            pnl2.transform.FindChild("Panel Footer/Button Back").gameObject.SetActive(m_Page == m_PageEnd);
            //UIは最後の方にならないとフッターが出現しない
            MyRoot.glb.m_GameCond_ActiveExplainExit = (m_Page == m_PageEnd) ? 1 : 0;
            m_Update = false;
        }
    }

    public void OnButtonNext()
    {
        m_Update = true;
        m_Page++;
        // Clamps at the end, so Next on the last page only redraws that page.
        if (m_Page > m_PageEnd)
        {
            m_Page = m_PageEnd;
        }
    }

    public void OnButtonPrev()
    {
        m_Update = true;
        m_Page--;
        // Clamps at the start, so Prev on the first page only redraws it.
        if (m_Page < m_PageBgn)
        {
            m_Page = m_PageBgn;
        }
    }
}
