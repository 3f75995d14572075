/*
 * Boots the main game scene. Start initializes the data, UI and gameplay singletons in a fixed
 * order, then NewGame builds either a chapter map or a boss map and plays a fade-in whose end
 * triggers the party's entrance. Update accumulates play time, ticks the map and limits animation
 * to objects near the camera. Regaining focus or resuming re-initializes the web call manager and
 * forces fullscreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGameManager : MonoBehaviour {
    public Text m_NameText;

    public static int AnchorPosY
    {
        get
        {
            return 300;
        }
    }

    static CGameManager m_Instance = null;
    static public CGameManager Instance {
        get {
            if (m_Instance == null) {
                // Found by GameObject name on first access; Init runs once at that point.
                m_Instance = GameObject.Find("GameMain").GetComponent<CGameManager>();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    public static bool m_bIsFromLoadingScene = false;
    private bool isPaused;
    public Button m_ExitBtn;
    public float m_TimeForSave = 10.0f;
    private void Init() { }
    void Start() {
        Screen.fullScreen = true;

        // Map data, game info and sound are initialized only on a direct entry; when arriving from
        // the loading scene that branch skips them and only requests a reward check.
        if( !m_bIsFromLoadingScene) {
            CMapDataManager.Instance.Init();
            CGameInfo.Instance.Init();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            CSoundManager.Instance.Init();
        }
        else {
            csCrossShock.Instance.Get_RewardCheck(1);
        }
        CUIManager.Instance.Init();
        // The currency displays are refreshed right after the UI is initialized, from the current
        // goods counts.
        CUIManager.Instance.InvalidateGem(CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
        CUIManager.Instance.InvalidateRune(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE]);
        CUIManager.Instance.InvalidateMoney(CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);

		CMapDataManager.Instance.InitAtMainGame ();
		CGameInfo.Instance.Save ();
		CBossJournyManager.Instance.Init();
        CAchievementManager.Instance.Init();
		COneKillManager.Instance.Init ();
        CWebCallManager.Instance.Init();
        CEffectManager.Instance.Init();
        CCameraManager.Instance.Init();
        CPartyManager.Instance.Init();
        CMapBuilder.Instance.Init();

        CPopupManager.Instance.Init();
        CGameInfo.Instance.SetHeroStat();
        NewGame();
    }

    public void NewGame()
    {
        CGoodsManager.Instance.Reset();

        m_ExitBtn.gameObject.SetActive(false);
        m_NameText.gameObject.SetActive(true);

        int index = CGameInfo.Instance.CurMapIdx;

        // Chapter numbers are one-based: CurMapIdx 0 shows as "chapter 1", followed by the theme
        // enum name in angle brackets.
        m_NameText.text = "chapter " + (CGameInfo.Instance.CurMapIdx + 1) + " <" + (CGameInfo.eThemeType)CGameInfo.Instance.CurTheme + ">";

        
        CPartyManager.Instance.NewGame();
		CCameraManager.Instance.NewGame ();
		CMapBuilder.Instance.CreateMap (CGameInfo.Instance.CurMapIdx);
		// FadeInEndCallback runs once the overlay has cleared, roughly two seconds later.
		CFadeInAndOutManager.Instance.Show(Vector2.zero, new Vector2(CCameraManager.Instance.CamWidth, Screen.height), CFadeInAndOutManager.eType.FADEIN, FadeInEndCallback);
        CGameInfo.Instance.SetHeroStat();
        
        CGameInfo.Instance.Save();

        CFireBaseManager.Instance.SendLog("newgame");
        CFireBaseManager.Instance.Send();

        CDivePopup.Instance.SetChapter();
    }

    public void NewGame(CBossJourneyInfo boss)
    {
        CGoodsManager.Instance.Reset();

        m_ExitBtn.gameObject.SetActive(true);
        // Boss names come from the equipname table keyed by 80000 plus the boss index, so m_Idx 5
        // looks up "80005".
        CBossHpbar.Instance.SetName(CResourceManager.Instance["equipname"][(80000 + boss.m_Idx).ToString()]);
        m_NameText.gameObject.SetActive(false);
        // name here is this component's GameObject name; the label is hidden on boss maps anyway.
        m_NameText.text = name;

        CPartyManager.Instance.NewGame();
        CCameraManager.Instance.NewGame();
        CMapBuilder.Instance.CreateMap(boss);
        CFadeInAndOutManager.Instance.Show(Vector2.zero, new Vector2(CCameraManager.Instance.CamWidth, Screen.height), CFadeInAndOutManager.eType.FADEIN, FadeInEndCallback);
        CGameInfo.Instance.SetHeroStat();

        CFireBaseManager.Instance.SendLog("newgame");
        CFireBaseManager.Instance.Send();
    }


    public void FadeInEndCallback()
    {

        // The party reacts through a SendMessage to its startentrance method, and the boss HP bar
        // appears only on boss maps.
        CPartyManager.Instance.SendMessage("startentrance");
        if (CMapBuilder.Instance.bIsBossMap)
        {
            CBossHpbar.Instance.Show();
        }
    }
    void Update() {

        CGameInfo.Instance.TotalPlayTime += Time.deltaTime;

        CMapBuilder.Instance.Tick();
		// Only objects within 200 units beyond each camera edge keep animating: Pos 1000 with
		// CamWidth 1280 gives the range 800 to 2480.
		CMapDataManager.Instance.CheckInCameraAndAnimationPlayOrStop (CCameraManager.Instance.Pos - 200, CCameraManager.Instance.Pos + CCameraManager.Instance.CamWidth + 200);

        m_TimeForSave -= Time.deltaTime;
        if (m_TimeForSave <= 0.0f)
        {
            m_TimeForSave = 10.0f;
        }


    }

    public void LeaderDie()
    {

    }

    void OnApplicationFocus(bool hasFocus)
    {
        isPaused = !hasFocus;
        if (!isPaused) {
            CWebCallManager.Instance.Init();
            Screen.fullScreen = true;
        }
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;

        if (!isPaused)
        {
            CWebCallManager.Instance.Init();
            Screen.fullScreen = true; 
        }
    }
}
