/*
 * Runs a page of rewarded-video buttons, each with its own cooldown. CAdsPage collects the
 * CAdsItem children, calls Init on each and later passes Invalidate on to them. A click records
 * the current tick and shows a video through CVidioAdsManager. On completion the callback stores
 * that tick in CGameInfo.m_AdsTimes, grants the reward picked by the item's index and redraws.
 * Invalidate compares the stored tick with the cooldown and the connection state to decide whether
 * the button is live or shows a countdown.
 */
using UnityEngine;
using UnityEngine.UI;
public class CAdsItem : MonoBehaviour
{
    public Button m_Button;
    public Text m_RemainTime;
    public GameObject m_AdsAnchor;

    /// <summary>
    /// Index into CGameInfo.m_AdsTimes that also selects the reward; parsed from the GameObject
    /// name in Init.
    /// </summary>
    int m_Idx;
    /// <summary>
    /// Cooldown length in the units returned by GetTickCount: 10 * 60 * 1000 = 600000.
    /// </summary>
    long m_CoolTime;
    /// <summary>
    /// Tick taken when the button is pressed; this value, not the time the ad ends, becomes the
    /// stored timestamp.
    /// </summary>
    long m_ClickedTime;

    void Start()
    {
    }
    void Update()
    {   
    }
    public void Init()
    {
        m_CoolTime = 10 * 60 * 1000;
		// The object's name must be a decimal integer such as "3", since Convert.ToInt32 throws on
		// anything else; it must also be a valid m_AdsTimes index, and values outside 0 to 6 grant
		// no reward.
		m_Idx = System.Convert.ToInt32(this.name);
    }
    public void Invalidate()
    {
        // With no connection the button is disabled, since the remaining time is worked out from
        // CWebCallManager's tick count.
        if(!CWebCallManager.Instance.bIsConnected)
        {
            m_RemainTime.gameObject.SetActive(false);
            m_AdsAnchor.SetActive(true);
            m_Button.interactable = false;
            return;
        }
        // A stored time of 0 means no ad has been watched for this slot, so it is available at
        // once.
        if(CGameInfo.Instance.m_AdsTimes[m_Idx] == 0)
        {
            m_RemainTime.gameObject.SetActive(false);
            m_AdsAnchor.SetActive(true);
            m_Button.interactable = true;
        }
        else
        {
            if(!CWebCallManager.Instance.bIsConnected)
            {
                m_RemainTime.gameObject.SetActive(false);
                m_AdsAnchor.SetActive(true);
                m_Button.interactable = false;
                return;
            }

            // Example: stored 1,000,000 plus cooldown 600,000, minus a current tick of 1,300,000,
            // gives res = 300,000, so the countdown shows; from tick 1,600,000 on, res <= 0 and
            // the button opens again.
            long res = CGameInfo.Instance.m_AdsTimes[m_Idx] + m_CoolTime;
            res -= CWebCallManager.Instance.GetTickCount();
            if(res <= 0)
            {
                m_RemainTime.gameObject.SetActive(false);
                m_AdsAnchor.SetActive(true);
                m_Button.interactable = true;
            }
            else
            {
                //remain time
                CUtile.CMyTime time = CUtile.Time(res);

                m_RemainTime.gameObject.SetActive(true);
                m_AdsAnchor.SetActive(false);
                m_Button.interactable = false;

                // Hours are printed unpadded, and minutes and seconds with two digits, for example
                // "0 : 04 : 09".
                string str = string.Format("{0} : {1:D2} : {2:D2}", time.Hour.ToString(), time.Min, time.Sec);
                m_RemainTime.text = str;
            }
        }
    }
    public void OnAdsEndCallback()
    {
        // Stores the click tick, so the cooldown runs from the press rather than from the end of
        // the video.
        CGameInfo.Instance.m_AdsTimes[m_Idx] = m_ClickedTime;

        switch(m_Idx)
        {
            case 0:
                // Random.Range with int arguments excludes the upper bound, so any gear type below
                // GEAR_TYPE_END can be picked.
                CPopupManager.Instance.ShowBox((CGearInfo.eGearType)Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END));
            break;
            case 1:
              CPetInfo info = CItemFactory.CreatePet();
                CGameInfo.Instance.AddPet(info);
                CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["petreward"], CDataManager.GetNameWithGrade(CDataManager.GetPetName(info), info.m_Grade)));
            break;
            case 2:
            {
                string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
                CNotiManager.Instance.AddNoti(str);
                // Slots 2 to 6 each add 30f * 60 = 1800 to one skill entry, while the notice is
                // formatted with 30.
                CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]+= 30f * 60;
            }
            break;
            case 3:
            {
                string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
                CNotiManager.Instance.AddNoti(str);
                CGameInfo.Instance[CGameInfo.eNewSkill.BLOODSUCKING]+= 30f * 60;
            }
            break;
            case 4:
            {
                string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
                CNotiManager.Instance.AddNoti(str);
                CGameInfo.Instance[CGameInfo.eNewSkill.CRITICAL]+= 30f * 60;
            }
            break;
            case 5:
            {
                string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
                CNotiManager.Instance.AddNoti(str);
                CGameInfo.Instance[CGameInfo.eNewSkill.DEFENCE]+= 30f * 60;
            }
            break;
            case 6:
            {
                string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
                CNotiManager.Instance.AddNoti(str);
                CGameInfo.Instance[CGameInfo.eNewSkill.GOLD]+= 30f * 60;
            }
            break;
        }
        CFireBaseManager.Instance.SendLog("ads_shop_type", CGoogleManager.Instance.GetID(), m_Idx.ToString());
        CNewSkillManager.Instance.Invalidate();
        // Redraws this item so the countdown starts showing at once.
        Invalidate();
    }
    public void OnClick()
    {
        if(!m_Button.interactable)
        {
            return;
        }

        // Taken before Show so that OnAdsEndCallback can store it.
        m_ClickedTime = CWebCallManager.Instance.GetTickCount();
        if(!CVidioAdsManager.Instance.Show(OnAdsEndCallback))
        {
            CPopupManager.Instance.ShowNormal("adsnothing");
        }
    }
}
public class CAdsPage : CShopPageBase
{
    CAdsItem[] m_Items;

    void Start()
    {
    }
    public override void Init()
    {
        // GetComponentsInChildren with no arguments skips inactive children, so only items active
        // at Init are set up and later invalidated.
        m_Items = GetComponentsInChildren<CAdsItem>();

        for(int i=0;i< m_Items.Length;i++)
        {
            m_Items[i].Init();
        }
    }
    public override void Invalidate()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Invalidate();
        }
    }
}
