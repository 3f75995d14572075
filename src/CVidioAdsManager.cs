/*
 * Shows rewarded video ads, trying Unity Ads first and Vungle second. A completed view from either
 * network runs the stored callback, adds one ADSTICKET and spawns a power potion 300 units ahead
 * of the party leader. Instance creates the object on first use, and Start keeps it alive across
 * scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;


public class CVidioAdsManager : MonoBehaviour
{
	static CVidioAdsManager m_Instance;

	public static CVidioAdsManager Instance{
		get{
			if (m_Instance == null)
			{
				GameObject obj = new GameObject("vidosadsmanager");
				m_Instance = obj.AddComponent<CVidioAdsManager>();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Not cleared after use, so it runs again on any later completed view, including one started
	/// by the parameterless Show.
	/// </summary>
	public System.Action m_Callback;

    void Awake()
    {
        // Vungle is set up in Awake, before OnEnable adds the event handlers.
        Vungle.init("YOUR_VUNGLE_APP_ID", "vungleTest", "vungleTest");
    }

	void Start(){
		DontDestroyOnLoad (this);
	}

	void Update () {
	
	}

    void OnEnable() {
        // Paired with the removals in OnDisable, so a disabled manager gets no Vungle events.
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;
	}

    //unregister event delegates. event data is no longer sent to listeners
    void OnDisable() {
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
        Vungle.adPlayableEvent -= adPlayableEvent;
	}
	
	public bool Show(System.Action callback){
		m_Callback = callback;
		return ShowRewardedAd ();
	}

    /// <summary>
    /// Uses Vungle only and returns nothing; when no ad is available it only logs.
    /// </summary>
    public void Show()
    {
        if (Vungle.isAdvertAvailable())
        {
            Vungle.playAd(false, string.Empty, 6);
        }
        else {
            CFireBaseManager.Instance.SendLog("adsshowerror", CGoogleManager.Instance.GetID(), "no more");
        }
    }

    /// <summary>
    /// Checks the same two sources in the same order as ShowRewardedAd.
    /// </summary>
    public bool IsHaveRewardAds()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        if (Vungle.isAdvertAvailable()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true as soon as an ad starts, not when it is watched. The reward comes later through
    /// HandleShowResult for Unity Ads or onAdFinishedEvent for Vungle.
    /// </summary>
    public bool ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            CFireBaseManager.Instance.SendLog("ads_start", CGoogleManager.Instance.GetID(), "unity ads");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            return true;
        }
        else {
            if (Vungle.isAdvertAvailable())
            {
                CFireBaseManager.Instance.SendLog("ads_start", CGoogleManager.Instance.GetID(), "Vungle ads");
                Vungle.playAd(false, string.Empty, 6);
                return true;
            }
        }
        return false;
    }

    void onAdStartedEvent() {
        Debug.Log("onAdStartedEvent");
    }

    //when ad finishes. you'll be given amount of time watched and ad's length
    void onAdFinishedEvent(AdFinishedEventArgs arg) {
        // Only a completed view pays out; the result is logged either way.
        if (arg.IsCompletedView) {
			if(m_Callback != null){
				m_Callback();
			}
			CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]++;
            CHero hero = CPartyManager.Instance.GetLeader();
            CGoodsManager.Instance.CreatePotions(new Vector2(hero.xPos + 300, CGameManager.AnchorPosY), 0, CPotionObj.ePotionType.POWER);
        }
        CFireBaseManager.Instance.SendLog("ads_Result_Vungle", CGoogleManager.Instance.GetID(), arg.IsCompletedView.ToString());
        Debug.Log("onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView);

	}

    void adPlayableEvent(bool playable) {
        Debug.Log("adPlayableEvent: " + playable);
	}


    private void HandleShowResult(ShowResult result)
    {
        CFireBaseManager.Instance.SendLog("ads_Result_UnityAds", CGoogleManager.Instance.GetID(), result.ToString());

        // Only Finished pays out; Skipped and Failed just log.
        switch (result)
        {
            case ShowResult.Finished:
				if(m_Callback != null){
					m_Callback();
				}
				CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]++;
                CHero hero = CPartyManager.Instance.GetLeader();
                CGoodsManager.Instance.CreatePotions(new Vector2(hero.xPos + 300, CGameManager.AnchorPosY), 0, CPotionObj.ePotionType.POWER);
				Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
