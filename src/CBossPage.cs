/*
 * Runs the boss panel. Each CBossItem binds to one boss journey entry chosen by its GameObject
 * name, counts down the boss cooldown, shows HP and sells level upgrades for gems or runes.
 * CBossPage passes Init, Invalidate, CalPrice and Tick on to every CBossItem among its children.
 * Init must run first because it fills the index, info, level and max HP that the other methods
 * read. Invalidate redraws the whole item and then calls CalRemainTime and CalPrice, while Tick
 * only refreshes the timer and HP bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CBossItem : MonoBehaviour
{
    public Sprite[] m_Theme;
    public Sprite m_GemImg;
    public Sprite m_RuneImg;
    public Text[] m_UpgradeText;
    public Text m_CostText;
    public Image m_CostIcon;
    public Image m_Icon;
    public Text m_NameLabel;
    public Text m_RemainTimeLabel;
    public Text m_HpText;
    public Button m_UpgradeBtn;
    public Button m_CombatBtn;
    public GameObject m_BlackAnchor;
    public Text m_LevelLabel;
    public Text m_BlackExplainLabel;
    public CMySlider m_Scrollbar;

    private int m_Idx;
    private CBossJourneyInfo m_Info;
    private int m_Level;
    /// <summary>
    /// Max HP for the level read from the openchapter column in Init, used as the denominator of
    /// the HP bar and the HP text.
    /// </summary>
    private long m_MaxHP;
    /// <summary>
    /// Cooldown in milliseconds, compared with CWebCallManager tick counts; Init sets the base
    /// value and Invalidate shortens it by level.
    /// </summary>
    private long m_CoolTime; 

    void Awake()
    {
    }
    void Start()
    {
    }
    public void Init()
    {
        CDataExcel excel = CResourceManager.Instance["boss"];
        // The GameObject name must be a numeric string such as "3", because it serves as both the
        // list index and the row key for the boss table.
        m_Idx = Convert.ToInt16(name);
        m_Info = CGameInfo.Instance.m_BossJourneyList[m_Idx];
        m_Level = CResourceManager.Instance["boss"].ToInt(m_Idx.ToString(), "openchapter");
        m_MaxHP = CDataManager.GetBossHp(m_Level);
        // Hours become milliseconds, so a cooltime of 2 gives 2 * 3600 * 1000 = 7,200,000.
        m_CoolTime = excel.ToInt(name, "cooltime") * 3600 * 1000;
    }

    public void Tick()
    {
        CalRemainTime();
    }

    public void CalRemainTime()
    {
        // A boss that is not opened skips the timer logic and only gets the HP refresh below.
        if (m_Info.m_bIsOpened)
        {
            // A zero start time marks the boss as ready. The activeSelf check makes the switch to
            // the combat view happen once, only while the timer is still showing.
            if (m_Info.m_Time == 0)
            {
                if (m_RemainTimeLabel.gameObject.activeSelf)
                {
                    m_RemainTimeLabel.gameObject.SetActive(false);
                    m_Scrollbar.gameObject.SetActive(true);
                    m_CombatBtn.gameObject.SetActive(true);
                    m_UpgradeBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                // Remaining time is start + cooldown - now. A start of 1,000,000, a cooldown of
                // 7,200,000 and a current tick of 5,000,000 leave 3,200,000 ms.
                long time = m_Info.m_Time + m_CoolTime - CWebCallManager.Instance.GetTickCount();
                if (time <= 0)
                {
                    if (m_RemainTimeLabel.gameObject.activeSelf)
                    {
                        m_RemainTimeLabel.gameObject.SetActive(false);
                        m_Scrollbar.gameObject.SetActive(true);
                        m_CombatBtn.gameObject.SetActive(true);
                        m_UpgradeBtn.gameObject.SetActive(false);
                    }
                    float ratio = (float)m_Info.m_CurHp / (float)m_MaxHP;
                    m_Scrollbar.Value = ratio;
                    // Clearing the start time sends later ticks into the ready branch above
                    // instead of recomputing the countdown.
                    m_Info.m_Time = 0;
                }
                else
                {
                    CUtile.CMyTime mytime = CUtile.Time(time);
                    m_RemainTimeLabel.gameObject.SetActive(true);
                    m_CombatBtn.gameObject.SetActive(false);
                    m_Scrollbar.gameObject.SetActive(false);
                    // Upgrading is offered only while the boss cools down and is below level 20,
                    // the cap shown in the level label.
                    m_UpgradeBtn.gameObject.SetActive(m_Info.m_Level < 20);
                    m_RemainTimeLabel.text = string.Format("{0} : {1:D2} : {2:D2}", mytime.Hour.ToString(), mytime.Min, mytime.Sec);
                }
            }
        }

        // Runs in every state: a current HP of 500 against a max of 2000 gives a bar value of 0.25
        // and the text "500/2000".
        double hpRatio = (double)m_Info.m_CurHp / (double)m_MaxHP;
        m_Scrollbar.Value = (float)hpRatio;
        m_HpText.text = m_Info.m_CurHp.ToString() + "/" + m_MaxHP;
    }
    public void Invalidate()
    {
        CDataExcel excel = CResourceManager.Instance["boss"];
        m_CoolTime = excel.ToInt(name, "cooltime") * 3600 * 1000;
        // Each level cuts 3 percent off the base with integer division. At level 5, 7,200,000
        // loses 7,200,000 * 15 / 100 = 1,080,000, leaving 6,120,000.
        m_CoolTime -= (m_CoolTime * (m_Info.m_Level * 3)) / 100;
        if (m_Info.m_CurHp == 0)
            m_Info.m_CurHp = m_MaxHP;
        // Type 0 is paid in gems and any other value in runes; CalPrice and OnUpgradeBtnClick use
        // the same split.
        if (excel.ToInt(name, "upgradetype") == 0)
            m_CostIcon.overrideSprite = m_GemImg;
        else
            m_CostIcon.overrideSprite = m_RuneImg;
        m_CostText.text = excel[this.name, "upgradecount"];
        // Theme sprites repeat every five bosses, so index 7 uses entry 2.
        m_Icon.overrideSprite = m_Theme[m_Idx % 5];

        Sprite sp = Resources.Load<Sprite>("UI/etc/mapicon" + (m_Idx % 5));

        // An opened boss is usable only while connected, and otherwise the overlay explains why.
        // An unopened boss keeps the overlay, which names the chapter that opens it.
        if (m_Info.m_bIsOpened)
        {
            if (CWebCallManager.Instance.bIsConnected)
            {
                m_BlackAnchor.SetActive(false);
            }
            else
            {
                m_BlackAnchor.SetActive(true);
                m_BlackExplainLabel.text = CResourceManager.Instance["uistring"]["bossuseexplain"];
            }
        }   
        else
        {
            m_BlackAnchor.SetActive(true);

            int mapidx = CResourceManager.Instance["boss"].ToInt(m_Idx.ToString(), "openchapter");
            m_BlackExplainLabel.text = string.Format(CResourceManager.Instance["uistring"]["bossblackexplain"], mapidx);
        }
        m_LevelLabel.text = "lv. " + m_Info.m_Level + "/20";
        // Boss names sit in the equipname table at 80000 plus the index, so index 3 reads key
        // "80003".
        m_NameLabel.text = CResourceManager.Instance["equipname"][(80000+m_Idx).ToString()];
        CalRemainTime();
        CalPrice();
    }

    public void SetUpgrade(bool bis)
    {
        if (bis == false)
        {
            m_CostText.color = new Color(255, 0, 0);
            for (int i = 0; i < m_UpgradeText.Length; i++)
            {
                m_UpgradeText[i].color = new Color(255, 0, 0);
            }
            m_UpgradeBtn.interactable = false;
        }
        else
        {
            m_CostText.color = new Color(255, 255, 255);
            for (int i = 0; i < m_UpgradeText.Length; i++)
            {
                m_UpgradeText[i].color = new Color(255, 255, 255);
            }
            m_UpgradeBtn.interactable = true;
        }
    }

    public  void CalPrice()
    {
        CDataExcel excel = CResourceManager.Instance["boss"];
        int cost = CResourceManager.Instance["boss"].ToInt(this.name, "upgradecount");

        if (excel.ToInt(this.name, "upgradetype") == 0)
            SetUpgrade(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] >= cost);
        else
            SetUpgrade(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= cost);
    }

    public void OnCombatBtnClick()
    {
        // An active overlay means the boss is locked or offline, so combat is refused.
        if (m_BlackAnchor.activeSelf)
            return;
        CMapBuilder.Instance.StartBossProgress(m_Info);
        CFireBaseManager.Instance.SendLog("boss_combat_clicked", CGoogleManager.Instance.GetID(), m_Info.m_Idx.ToString());
    }

    public void OnUpgradeBtnClick()
    {
        // The interactable flag set by CalPrice is the only funds check before the deduction.
        if (!m_UpgradeBtn.interactable)
            return;
        CDataExcel excel = CResourceManager.Instance["boss"];
        int cost = CResourceManager.Instance["boss"].ToInt(this.name, "upgradecount");

        if (excel.ToInt(this.name, "upgradetype") == 0)
        {
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] -= cost;
            CFireBaseManager.Instance.SendLog("boss_upgrade_gem", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.GEM].ToString());
        }
        else
        {
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] -= cost;
            CFireBaseManager.Instance.SendLog("boss_upgrade_run", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.RUNE].ToString());
        }
        CFireBaseManager.Instance.SendLog("boss_upgrade_clicked", CGoogleManager.Instance.GetID(), m_Info.m_Idx.ToString());
        // Raising the level before Invalidate makes the redraw use the shorter cooldown and the
        // new level label.
        m_Info.m_Level++;
        Invalidate();
        CalPrice();
    }
}

public class CBossPage : CSpecialPageBase
{
    /// <summary>
    /// Filled once from the children in Init. Invalidate, CalPrice and Tick index it without a null
    /// check, so Init must run before them.
    /// </summary>
    CBossItem[] m_Items;
    void Start()
    {
    }
    public override void Init()
    {
        if (m_Items == null)
            m_Items = GetComponentsInChildren<CBossItem>();
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Init();
        }
    }
    //페이지가 선택 됐을때
    public override void Invalidate()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Invalidate();
        }
    }

    public override void CalPrice()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].CalPrice();
        }
    }

    public override void Tick()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Tick();
        }
    }
}
