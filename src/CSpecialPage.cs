/*
 * Tab host that switches among CSpecialPageBase sub-pages. It keeps one selected index, which
 * Invalidate, Show, Hide and Tick all route to. Selecting a page swaps the highlighted and plain
 * labels and makes only the chosen page visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class CSpecialPage : CMainPageBase
{
    public CSpecialPageBase[] m_Pages;
    public Text m_PetCountText;
    public Text m_FellowCountText;
    public Text[] m_TopTexts;
    public Text[] m_BotTexts;

    int m_SelectedIdx;
    static CSpecialPage m_Instance;

    public static CSpecialPage Instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = GameObject.Find("specialtap").GetComponent<CSpecialPage>();
            }
            return m_Instance;
        }
    }
    void Start()
    {
    }
    public void SetSelecteIdx(int idx)
    {
        m_SelectedIdx = idx;

        for (int i = 0; i < m_Pages.Length; i++)
        {
            // m_TopTexts and m_BotTexts need at least as many entries as m_Pages.
            m_TopTexts[i].gameObject.SetActive(i == idx);
            m_BotTexts[i].gameObject.SetActive(i != idx);

            m_Pages[i].SetVisible(i == idx);
        }
        Invalidate();
    }
    public void OnChanged(int value)
    {
        SetSelecteIdx(value);
    }
    public override void Invalidate()
    {
        m_PetCountText.text = CGameInfo.Instance.m_PetList.Count.ToString() + "/" + CGameInfo.Instance.MaxPetCount;
        m_FellowCountText.text = CGameInfo.Instance.m_FellowList.Count.ToString() + "/" + CGameInfo.Instance.MaxPetCount;

        m_Pages[m_SelectedIdx].Invalidate();
    }
    public override void Init()
    {
        CHerosPage.Instance.Init();

        // Selecting page 0 here shows and invalidates it before the loop below calls Init on each
        // page.
        SetSelecteIdx(0);

        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].Init();
        }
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
    public override void Tick()
    {
        // Only the selected sub-page receives ticks; the hidden pages stay idle.
        m_Pages[m_SelectedIdx].Tick();
    }
}
