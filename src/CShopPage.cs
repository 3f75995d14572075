/*
 * Shop tab with several sub-pages, one visible at a time. Selecting an index toggles the labels
 * and visibility and invalidates only the selected sub-page. Init initializes every sub-page and
 * then selects index 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class CShopPage : CMainPageBase
{
    public CShopPageBase[] m_Pages;
    public Text[] m_TopTexts;
    public Text[] m_BotTexts;


    int m_SelectedIdx = 0;
	// Use this for initialization
	void Start ()
    {
		
	}

    public void OnChanged(int value)
    {
        SetSelecteIdx(value);
    }

    public void SetSelecteIdx(int idx)
    {
        m_SelectedIdx = idx;

        for(int i=0;i<m_Pages.Length;++i)
        {
            // Label arrays are indexed by page, so they need at least m_Pages.Length entries.
            m_TopTexts[i].gameObject.SetActive(i==idx);
            m_BotTexts[i].gameObject.SetActive(i!=idx);
            m_Pages[i].SetVisible(i == idx);
        }

        Invalidate();
    }
    public override void Invalidate()
    {
        m_Pages[m_SelectedIdx].Invalidate();
    }

    public override void Init()
    {
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].Init();
        }
        SetSelecteIdx(0);
    }

    public override void Show()
    {
        base.Show();
        m_Pages[m_SelectedIdx].SetVisible(true);
    }
    public override void Hide()
    {
        base.Hide();
        m_Pages[m_SelectedIdx].SetVisible(false);
    }


}
