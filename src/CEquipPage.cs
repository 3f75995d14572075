/*
 * Hosts one equipment sub-page per gear type and shows one at a time. The selected index decides
 * which sub-page receives Invalidate, Show, Hide and Tick, while count labels and prices are
 * refreshed on all of them. Init selects page 0 and then initializes each sub-page.
 */
using UnityEngine;
using UnityEngine.UI;
public class CEquipPage : CMainPageBase
{
    public GameObject[] m_TopTexts;
    public GameObject[] m_BotTexts;

    private static CEquipPage m_Instance;

    private int m_SelectedPage = 0; 
    public CEquipPageBase[] m_Pages;
    public static CEquipPage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("equiptap").GetComponent<CEquipPage>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Maps a gear type to m_Pages by its enum value, so m_Pages must be ordered like
    /// CGearInfo.eGearType.
    /// </summary>
    public CEquipPageBase this[CGearInfo.eGearType idx]
    {
        get
        {
            return m_Pages[(int)idx];
        }
    }
    // Use this for initialization
    void Start ()
    {	

	}

    public void OnToggleSelected(int idx)
    {
        m_SelectedPage = idx;

        // m_TopTexts and m_BotTexts are indexed by page and need at least as many entries as
        // m_Pages. The selected tab shows its top label and hides its bottom one.
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].SetVisible(i == idx);
            m_TopTexts[i].SetActive(i == idx);
            m_BotTexts[i].SetActive(i != idx);
        }
    }

    public override void Invalidate()
    {
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].SetCountLabel();
        }
        // Count labels are refreshed on every sub-page, but the full refresh runs only on the
        // visible one.
        m_Pages[m_SelectedPage].Invalidate();
    }

    public override void CalPrice()
    {
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].CalPrice();
        }
    }

    public override void Init()
    {
        OnToggleSelected(0);
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].Init();
        }
    }


    public override void Show()
    {
        base.Show();
        m_Pages[m_SelectedPage].SetVisible(true);
    }
    public override void Hide()
    {
        base.Hide();
        m_Pages[m_SelectedPage].SetVisible(false);
    }

    public override void Tick()
    {
        m_Pages[m_SelectedPage].Tick();
    }
}
