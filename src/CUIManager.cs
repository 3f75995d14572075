/*
 * Drives the main HUD: the currency labels, the clip toggles, the auto-spider icon and the version
 * text. Update ticks the main tab every frame and asks the skill page to check auto-upgrades about
 * once per second. Each currency update does nothing for an unchanged value. Otherwise it rewrites
 * its label, then makes the main tab recalculate prices and redraw. The button handlers open
 * popups or start the boss exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIManager : MonoBehaviour
{
    public CUIRootForStringChange m_LabelManager = null;
    private static CUIManager m_Instance = null;
    /// <summary>
    /// Returns null when no "UIManager" object exists, and does not cache that result, so the next
    /// access searches again.
    /// </summary>
    public static CUIManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject temp = GameObject.Find("UIManager");
                if (temp == null)
                {
                    return null;
                }
                m_Instance = temp.GetComponent<CUIManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Starts at -1, so the first update with any other value always writes the label.
    /// </summary>
    long m_CurMoney = -1;
    public Text[] m_GoodsLabels;

    public Toggle[] m_Clips;
    public Image m_SpiderImg = null;
    public GameObject m_AdsShopObj = null;
    public Text m_VersionText = null;

    /// <summary>
    /// Seconds left until the next auto-upgrade check.
    /// </summary>
    float m_Time = 0;

    void Start()
    {
        m_Time = 1f;
        m_VersionText.text = "ver. " + CConstValues.VERSION.ToString();
    }

    public void ChangeLanguage()
    {
        m_LabelManager.ChangeLanguage();
    }

    void Update()
    {
        m_Time -= Time.deltaTime;
        // The timer resets to a full second instead of carrying over the excess, so checks can run
        // slightly less than once per second.
        if (m_Time <= 0f)
        {
            m_Time = 1f;
            CSkillPage.Instance.CheckAutoUpgrade();
        }

        CMainTap.Instance.Tick();
    }
    /// <summary>
    /// Every clip toggle is shown or hidden together, based on whether the player owns the clip.
    /// </summary>
    public void SetClip()
    {
        for (int i = 0; i < m_Clips.Length; ++i)
        {
            m_Clips[i].gameObject.SetActive(CGameInfo.Instance.m_bIsHaveClip);
        }
        CSkillPage.Instance.InvalidateAlways();
    }

    public void OnPauseBtnClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.OPTION);
    }

    /// <summary>
    /// Labels are indexed 0 for money, 1 for gem and 2 for rune.
    /// </summary>
    public void InvalidateMoney(long money)
    {
        if (money == m_CurMoney)
            return;
        m_GoodsLabels[0].text = CUtile.GetCommaNumber<long>(money);
        m_CurMoney = money;
        CMainTap.Instance.CalPrice();
        CMainTap.Instance.Invalidate();
    }
    long m_CurGem = -1;
    public void InvalidateGem(long gem)
    {
        if (gem == m_CurGem)
            return;
        m_GoodsLabels[1].text = CUtile.GetCommaNumber<long>(gem);
        m_CurGem = gem;
        CMainTap.Instance.CalPrice();
        CMainTap.Instance.Invalidate();
    }

    long m_CurRune = -1;
    public void InvalidateRune(long rune)
    {
        if (rune == m_CurRune)
            return;
        m_GoodsLabels[2].text = CUtile.GetCommaNumber<long>(rune);
        m_CurRune = rune;
        CMainTap.Instance.CalPrice();
        CMainTap.Instance.Invalidate();
    }

    public void OnClipSelect(int idx)
    {
        CGameInfo.Instance.m_SelectedClipIdx = idx;
    }

    /// <summary>
    /// Acts only when the toggle is off: it turns it on and records the index. Setting isOn also
    /// raises the toggle's change event.
    /// </summary>
    public void SetClipSelect(int idx)
    {
        if (!m_Clips[idx].isOn)
        {
            m_Clips[idx].isOn = true;
            OnClipSelect(idx);
        }
    }

    /// <summary>
    /// The clips and main tab are set up before the language pass, so their labels are relabelled
    /// too.
    /// </summary>
    public void Init()
    {
        SetClip();
        CMainTap.Instance.Init();
        m_SpiderImg.gameObject.SetActive(CGameInfo.Instance.m_bIsHaveAutoSpider);
        CNewSkillManager.Instance.Init();

        ChangeLanguage();
    }

    public void Invalidate()
    {
        m_SpiderImg.gameObject.SetActive(CGameInfo.Instance.m_bIsHaveAutoSpider);
        CMainTap.Instance.Invalidate();
    }

    /// <summary>
    /// Requests the list and opens the free shop only when m_bIsFromLoadingScene is true; otherwise
    /// the click does nothing.
    /// </summary>
    public void OnAdsShopBtnClick()
    {
        if (CGameManager.m_bIsFromLoadingScene)
        {
            csCrossShock.Instance.Get_GetList();
            CPopupManager.Instance.Show(CPopupManager.eType.FREESHOP);
        }
    }

    public void OnExitBossBtnClick()
    {
        CMapBuilder.Instance.StartBossExitProgress();
    }

    public void OnVungle()
    {
    }

    public void OnChatBtnClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.CHATTING);
    }

    public void OnDiveBtnClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.DIVE);
    }
}
