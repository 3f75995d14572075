/*
 * Home tab. It lays out the text labels under a background object in a grid, fills each with a
 * formatted player stat, and routes its buttons to popups, the leaderboard, external pages and a
 * cloud restore. The restore goes through a confirmation popup, then CGoogleManager. Its end
 * callback rebuilds party data, the UI and skills, and restarts gift cooldowns.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHomePage : CMainPageBase
{
    Text[] m_Texts;
    private static CHomePage m_Instance;
    public static CHomePage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("hometap").GetComponent<CHomePage>();
            }
            return m_Instance;
        }
    }

    public GameObject m_Background;
	// Use this for initialization
	void Start ()
    {
		
	}

    public override void Init()
    {
        // Text i shows stat i, so the child order under m_Background must follow
        // CGameInfo.eStatType.
        m_Texts = m_Background.GetComponentsInChildren<Text>();

        for(int i=0;i<m_Texts.Length;++i)
        {
            // Sixteen rows per column, spaced 290 units horizontally and 25 vertically. For
            // example, text 17 lands in column 1, row 1, at (0, 158).
            int column = i / 16;
            int row = i % 16;
            m_Texts[i].transform.localPosition = new Vector3(-290 + column * 290, 183 - row * 25);
        }
    }
    public override void Invalidate()
    {
        for (int i = 0; i < m_Texts.Length; ++i)
        {
            // The first two stats are cast to long and shown with comma grouping; the rest go to
            // the format string as they are. Each label's format comes from uistring under
            // "homelabel_" plus the enum name.
            if(i<2)
            {
                long stat = (long)CGameInfo.Instance.GetStat((CGameInfo.eStatType)i);
                m_Texts[i].text = string.Format(CResourceManager.Instance["uistring"]["homelabel_" + ((CGameInfo.eStatType)i)], CUtile.GetCommaNumber(stat));
            }
            else
            {
                m_Texts[i].text = string.Format(CResourceManager.Instance["uistring"]["homelabel_" + ((CGameInfo.eStatType)i)], CGameInfo.Instance.GetStat((CGameInfo.eStatType)i));
            }
        }
    }

    public void OnAchievementBntClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.ACHIEVEMENT);
    }

    public void OnRankingBtnClick()
    {
        // The leaderboard needs a connected sign-in; otherwise a login caution popup is shown.
        if (CGoogleManager.Instance.isConnected)
        {
            CGoogleManager.Instance.ShowLeaderboardUI();
        }
        else
        {
            CPopupManager.Instance.ShowNormal("googlelogincaution");
        }
    }

    public void OnFacebookBtnClick()
    {
        Application.OpenURL("http://facebook.com/examplestudio");
    }

    public void OnTalkBtnClick()
    {
        Application.OpenURL("https://open.kakao.com/o/example");
    }

    public void OnCouponBtnClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.COUPON);
    }

    public void OnRateBtnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void OnCreditBtnClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.CREDIT);
    }

    public void OnCloudBtnClick()
    {
        if(CGoogleManager.Instance.isConnected)
        {
            // A restore needs a connected sign-in and a confirmation, which calls OnRepairOk.
            CPopupManager.Instance.ShowNormal("repaircaution", OnRepairOk);
        }
        else
        {
            CPopupManager.Instance.ShowNormal("googlelogincaution");
        }
    }

    public void OnRepairOk()
    {
        CGoogleManager.Instance.Rapair(OnRepairEndCallback);
        // The loading popup stays up until OnRepairEndCallback hides it.
        CLoadingPopup.Instance.Show();
    }

    public void OnRepairEndCallback(bool result)
    {   
        CLoadingPopup.Instance.Hide();
        // These calls run whatever the result: party data, the UI, skills and gift skills are
        // rebuilt from the current game state.
        CPartyManager.Instance.SetPartyData();
        CUIManager.Instance.Invalidate();
        CSkillPage.Instance.InvalidateAlways();
        CNewSkillManager.Instance.Invalidate();
        // Restarts every gift cooldown from ATTACK up to, but not including, MAX at the current
        // tick.
        for(CGiftItem.etype i = CGiftItem.etype.ATTACK; i< CGiftItem.etype.MAX;++i)
        {
            CGameInfo.Instance.m_NewSkillCoolTime[(int)i] = CWebCallManager.Instance.GetTickCount();
        }

        if(CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.BGM])
        {
            CSoundManager.Instance.StopBGM();
        }
    }
}
