/*
 * Handles timed gifts. Each CGiftItem owns the slot of CGameInfo.m_NewSkillCoolTime indexed by its
 * etype, which holds the tick count of the last claim, or zero when the gift can be taken.
 * CalRemainTime turns that stamp into either a countdown or an active get button. OnGetBtnClick
 * grants the reward, stamps the slot, redraws and saves. CGiftPage passes Init, Invalidate and
 * Tick on to the items assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGiftItem : MonoBehaviour
{
    /// <summary>
    /// The numeric values double as indices into m_NewSkillCoolTime and, for every type except
    /// DAILY, as eNewSkill values.
    /// </summary>
    public enum etype
    {
        ATTACK = 0,
        BLOODSUCKING,
        CRITICAL,
        DEFENCE,
        GOLD,
        DAILY,
        MAX
    }

    public GameObject m_BlackBack;
    public Button m_GetBtn;
    public Text m_GetText;
    public Text m_RemainTimeText;
    public etype m_Type;

    /// <summary>
    /// DAILY waits 8 hours (28,800,000 ms) and every other type waits 1 hour (3,600,000 ms).
    /// </summary>
    public long GetCoolTime(etype type)
    {
        if (type == etype.DAILY)
            return 3600000 * 8;
        return 3600*1000;
    }

    public void Tick()
    {
        CalRemainTime();
    }

    void Start()
    {

    }
    public void Init()
    {
    }

    public void CalRemainTime()
    {
        if (CGameInfo.Instance.m_NewSkillCoolTime[(int)m_Type] != 0 )
        {
            // Remaining time is claim stamp + cooldown - now. An hourly gift claimed at 1,000,000
            // and checked at 2,000,000 still waits 2,600,000 ms, shown as 0 : 43 : 20.
            long time = CGameInfo.Instance.m_NewSkillCoolTime[(int)m_Type] + GetCoolTime(m_Type) - CWebCallManager.Instance.GetTickCount();
            if (time <= 0)
            {
                m_RemainTimeText.gameObject.SetActive(false);
                m_GetText.gameObject.SetActive(true);
                m_GetBtn.interactable = true;
                // Zeroing the slot sends later ticks to the ready branch without a recomputation.
                CGameInfo.Instance.m_NewSkillCoolTime[(int)m_Type] = 0;
            }
            else
            {
                CUtile.CMyTime mytime = CUtile.Time(time);
                m_RemainTimeText.gameObject.SetActive(true);
                m_GetText.gameObject.SetActive(false);
                m_GetBtn.interactable = false;
                string st = string.Format("{0} : {1:D2} : {2:D2}", mytime.Hour.ToString(), mytime.Min, mytime.Sec);
                m_RemainTimeText.text = st;
            }
        }
        else
        {
            m_RemainTimeText.gameObject.SetActive(false);
            m_GetText.gameObject.SetActive(true);
            m_GetBtn.interactable = true;
        }
    }
    public void Invalidate()
    {
        // While offline the dark overlay covers the item, and OnGetBtnClick also refuses to grant.
        if (!CWebCallManager.Instance.bIsConnected)
        {
            m_BlackBack.SetActive(true);
        }
        else
        {
            m_BlackBack.SetActive(false);
        }
        CalRemainTime();
    }

    public void OnGetBtnClick()
    {

        if (!m_GetBtn.interactable)
            return;

        if (!CWebCallManager.Instance.bIsConnected)
            return;

        switch (m_Type)
        {
            case etype.DAILY:
                // The daily gift cycles through rewards by m_DailyGiftType: 0 gives 100 gems, 1
                // gives 50 runes, and any higher value gives 100 enhance stones.
                if(CGameInfo.Instance.m_DailyGiftType == 0)
                {
                    CGameInfo.Instance.m_DailyGiftType++;
                    CGameInfo.Instance[CGameInfo.eGoodsType.GEM]+= 100;

                    string str = string.Format(CResourceManager.Instance["uistring"]["gemreward"], 100);
                    CNotiManager.Instance.AddNoti(str);
                }
                else if (CGameInfo.Instance.m_DailyGiftType == 1)
                {
                    CGameInfo.Instance.m_DailyGiftType++;
                    CGameInfo.Instance[CGameInfo.eGoodsType.RUNE]+= 50;

                    string str = string.Format(CResourceManager.Instance["uistring"]["runereward"], 50);
                    CNotiManager.Instance.AddNoti(str);
                }
                else
                {
                    CGameInfo.Instance.m_DailyGiftType++;
                    CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE]+= 100;

                    string str = string.Format(CResourceManager.Instance["uistring"]["stonereward"], 100);
                    CNotiManager.Instance.AddNoti(str);
                }
                CNotiManager.AddNoti(1, CResourceManager.Instance["uistring"]["titlenamelabel"] , CResourceManager.Instance["uistring"]["giftarrived"]
                    , CResourceManager.Instance["uistring"]["calllabel"], 8 , 0 , 0);
                // After the third reward the counter wraps to 0, so the cycle restarts with gems.
                if (CGameInfo.Instance.m_DailyGiftType > 2)
                    CGameInfo.Instance.m_DailyGiftType = 0;
                break;
            default:
                // Non-daily types add 1200 to the eNewSkill counter that has the same numeric
                // value.
                CGameInfo.Instance[(CGameInfo.eNewSkill)m_Type] = CGameInfo.Instance[(CGameInfo.eNewSkill)m_Type] + 1200;
                string st = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 20);
                CNotiManager.Instance.AddNoti(st);
                CNotiManager.AddNoti(100, CResourceManager.Instance["uistring"]["titlenamelabel"], CResourceManager.Instance["uistring"]["skillarrived"]
                    , CResourceManager.Instance["uistring"]["calllabel"], 1, 0, 0);
                break;
        }
        // The cooldown start is stamped before Invalidate, so the button locks at once and a
        // second tap before the next tick is dropped.
        CGameInfo.Instance.m_NewSkillCoolTime[(int)m_Type] = CWebCallManager.Instance.GetTickCount();
        Invalidate();
        CFireBaseManager.Instance.SendLog("gift", CGoogleManager.Instance.GetID(), m_Type.ToString());
        CNewSkillManager.Instance.Invalidate();

        // The rating prompt appears only after a daily claim, once more than 20 maps are opened,
        // and only until OnRateOk sets the flag.
        if (m_Type == etype.DAILY && CGameInfo.Instance.MaxOpendMapIdx > 20 && !CGameInfo.Instance.m_bisRateOk)
        {
            CPopupManager.Instance.ShowNormal("rewardcaution" , OnRateOk);
        }

        // Saving last stores the reward, the cooldown stamp and the daily counter together.
        CGameInfo.Instance.Save();
    }

    public void OnRateOk()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.drabenix.la2");
        // Setting the flag keeps the prompt from appearing again.
        CGameInfo.Instance.m_bisRateOk = true;
        CGameInfo.Instance.Save();
    }
}

public class CGiftPage : CSpecialPageBase
{
    public CGiftItem[] m_items;

    void Start()
    {
    }
    public override void Init()
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i].Init();
        }
    }
    //페이지가 선택 됐을때
    public override void Invalidate()
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i].Invalidate();
        }
    }

    public override void Tick()
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i].Tick();
        }
    }
}
