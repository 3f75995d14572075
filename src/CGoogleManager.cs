/*
 * Wraps Google Play Games for the game as a lazily created singleton component that survives scene
 * loads. Login activates the platform, authenticates the local user and records the outcome in
 * m_bIsLogined. The reporting, UI, ID and save methods check that flag first, so nothing reaches
 * the platform before a successful login. Leaderboard and achievement calls pass straight to
 * PlayGamesPlatform.Instance. Cloud saving goes through CAndroidAutoSaveSystem using CGameInfo's
 * byte array, and loading replaces the game data and then starts a new game.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;

public class CGoogleManager : MonoBehaviour
{
    /// <summary>
    /// Holds only the latest caller's callback; a second Login before the first authentication
    /// finishes replaces it, so the first caller is never notified.
    /// </summary>
    System.Action<bool> m_LoginCallback = null;
    bool m_bIsLogined = false;

    static CGoogleManager m_Instance = null;
    public static CGoogleManager Instance
    {
        get
        {
            // Creates a GameObject hosting the component on first access; Awake then marks it to
            // persist across scene loads.
            if (m_Instance == null)
            {
                GameObject go = new GameObject("GoogleManager");
                m_Instance = go.AddComponent<CGoogleManager>();
            }
            return m_Instance;
        }
    }

    public bool isConnected
    {
        get
        {
            return m_bIsLogined;
        }
    }
    public void Init()
    {
        // Skips setup once logged in; otherwise Login below builds the configuration and activates
        // the platform again before authenticating.
        if (m_bIsLogined)
            return;

        // Create client configuration
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()     // ANDROID SPECIFIC ONLY
            .Build();

        // Initialize and activate the platform
        PlayGamesPlatform.InitializeInstance(config);     // REPLACES PlayGamesPlatform.Initialize() 
        PlayGamesPlatform.Activate();

        Login(null);
    }
    public void Login(System.Action<bool> loginCallback = null )
    {
        m_LoginCallback = loginCallback;

        // Already logged in: reports success at once without authenticating again.
        if (m_bIsLogined)
        {
            if (loginCallback != null)
            {
                loginCallback(true);
            }
            return;
        }
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()     // ANDROID SPECIFIC ONLY
            .Build();

        // Initialize and Activate the platform
        PlayGamesPlatform.InitializeInstance(config);     // REPLACES PlayGamesPlatform.Initialize() 
        PlayGamesPlatform.Activate();

                // The result arrives asynchronously; LoginCallback stores it and forwards it to
                // m_LoginCallback.
                Social.localUser.Authenticate((bool success) => {
                    LoginCallback(success);
        });
    }

    public void LoginCallback(bool result)
    {
        // Sets the flag from the result, so false turns off every method gated on login.
        m_bIsLogined = result;
        if (m_LoginCallback != null)
        {
            m_LoginCallback(result);
        }
    }

    void Awake()
    {
        // Keeps the singleton alive across scene loads so the login state is not lost.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void IncrementAchievement(string ID, int num, System.Action<bool> callback)
    {
        // When logged out the callback is never invoked, so callers cannot rely on it firing.
        if (m_bIsLogined == false)
            return;

        PlayGamesPlatform.Instance.IncrementAchievement( ID, num, callback);
    }

    public void ShowAchievementsUI()
    {
        if (m_bIsLogined)
        {
                PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }
    public void ShowLeaderboardUI()
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }
    public void SendHighScore(int highscore)
    {
        if (m_bIsLogined)
        {
            // Reports under a fixed leaderboard ID string with no completion callback, so the
            // outcome is not checked; the other Send methods work the same way.
            PlayGamesPlatform.Instance.ReportScore(highscore, "LEADERBOARD_HIGHSCORE_ID", null);
        }
    }

    public void SendTotalDamage(long damage)
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.ReportScore(damage, "LEADERBOARD_TOTAL_DAMAGE_ID", null);
        }
    }

    public void SendPlayTime(long time)
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.ReportScore(time, "LEADERBOARD_PLAY_TIME_ID", null);
        }
    }

    public void SendRebirth(int level)
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.ReportScore(level, "LEADERBOARD_REBIRTH_ID", null); 
        }
    }

    public void SendAchievement(string id, double progress)
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.ReportProgress(id, progress, null);
        }
    }
    public void IncrementAchievement(string id, int cnt)
    {
        if (m_bIsLogined)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(id, cnt, null);
        }
    }
    public string GetID()
    {
        if (m_bIsLogined)
        {
            return PlayGamesPlatform.Instance.GetUserId();
        }
        // Logged-out callers get null here, while GetName returns a placeholder string instead.
        return null;
    }

    public string GetName()
    {
        if (m_bIsLogined)
        {
            return Social.localUser.userName;
        }
        return "-not login user-";
    }

    public void AutoSave()
    {
        // Cloud save starts only once MaxOpendMapIdx reaches 20; at 19 nothing is saved.
        if (CGameInfo.Instance.MaxOpendMapIdx < 20)
            return;

        if (m_bIsLogined == false)
            return;

        CAndroidAutoSaveSystem.Instance.Save(CGameInfo.Instance.ToByteArray(), null);
    }

    public void Rapair(System.Action<bool> resultCallback)
    {
        // Logged out, this returns without calling resultCallback.
        if (m_bIsLogined == false)
            return;

        CAndroidAutoSaveSystem.Instance.Load(LoadEndCallback, resultCallback);
    }
    public void LoadEndCallback(byte[] result)
    {
        // Current currency amounts are read before the loaded data replaces them.
        long gem = CGameInfo.Instance[CGameInfo.eGoodsType.GEM];
        long rune = CGameInfo.Instance[CGameInfo.eGoodsType.RUNE];
        long stone = CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE];

        CGameInfo.Instance.ChangeData(result);

        // Each currency whose loaded value is zero or more is set back to its pre-load amount; for
        // example, current gems 500 and loaded 120 gives 500, while a loaded value below zero is
        // left as loaded.
        if(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] >= 0)
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] = gem;
        if(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= 0)
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] = rune;
        if(CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] >= 0)
            CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] = stone;

        // Restarts the game from the replaced data.
        CGameManager.Instance.NewGame();
    }
}
