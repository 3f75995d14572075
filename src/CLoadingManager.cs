/*
 * Drives the startup screen. Start initialises sound, save data and map data, then either shows a
 * cheat popup and stops or starts a logo tween and a loading coroutine. The coroutine loads map
 * data one step per run, and tween callbacks chain the logo and title animations. The main scene
 * loads only once both the loading steps and OnShowEndCallback are done, whichever finishes last.
 * A 60 second countdown shows an error text if this scene is still open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class CLoadingManager : MonoBehaviour
{
    enum etype
    {
        ONSTORE,
        GOOGLESTORE,
        APPLE,

        MAX
    }

    public Text[] m_ChectCheck;
    public CUIRootForStringChange m_UIString;
    public Text m_Version;
    private etype m_Type = etype.GOOGLESTORE;
    public CAniClipManager m_Anim;
    public GameObject m_CheatPopup;

    public EasyTween m_Tween;
    public EasyTween m_CITween;
    public EasyTween m_TitleTween;
    public Text[] m_BotText;
    private bool m_LoadingComplete = false;
    private bool m_GooglePlayComplete = false;

    private int m_LoadingIdx = 0;

    public GameObject m_ErrorTxt;
    private float m_TimeForErrorCheck = 60;

    void Start()
    {
        Screen.SetResolution(720, 1280, true);
        m_Version.text = CConstValues.VERSION + "";
        CGameManager.m_bIsFromLoadingScene = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CSoundManager.Instance.Init();
        bool b = CGameInfo.Instance.Init();
        // A failed save check logs the event, shows the two check values and returns before the
        // loading coroutine starts.
        if (!b)
        {
            CFireBaseManager.Instance.SendLog("cheat");
            m_ChectCheck[0].text = CGameInfo.Instance.m_SaveCheck[0].ToString();
            m_ChectCheck[1].text = CGameInfo.Instance.m_SaveCheck[1].ToString();
            m_CheatPopup.SetActive(true);
            return;
        }
        CFireBaseManager.Instance.SendLog("login");
        m_UIString.ChangeLanguage();



        CMapDataManager.Instance.Init();
        // m_Type is never reassigned in this class, so the m_Tween branch runs.
        if (m_Type != etype.GOOGLESTORE)
        {
            m_CITween.OpenCloseObjectAnimation();
        }
        else
        {
            m_Tween.OpenCloseObjectAnimation();
        }

        StartCoroutine(Loading());
    }

    public void OnFadeInEndACallback()
    {
        m_Tween.OpenCloseObjectAnimation();
    }

    public void OnFadeOutEndCallback()
    {
        m_CITween.OpenCloseObjectAnimation();
    }

    IEnumerator Loading()
    {
        yield return new WaitForSeconds(0.03f);

        if (m_LoadingIdx == 0)
        {
            // On the first step only, one costume index from 0 to 42 is picked for all four slots
            // and clip 4 starts repeating.
            int idx = Random.Range(0, 43);
            for (int i = 0; i < 4; i++)
            {
                m_Anim.SetCostume(i, idx);
            }
            m_Anim.Play(4, CAniClipManager.RepeatType.REPEAT_FOREAVER);
        }
        // The post-increment passes 0, 1, 2 and so on, and the steps end when Load returns true.
        m_LoadingComplete = CMapDataManager.Instance.Load(m_LoadingIdx++);

        if (!m_LoadingComplete)
        {
            // Each step runs as a new coroutine after another 0.03 second wait, so ten steps take
            // at least 0.3 seconds.
            StartCoroutine(Loading());
        }
        else
        {
            // m_LoadingComplete is already true here, so the show-end flag alone decides; if that
            // flag is false, OnShowEndCallback loads the scene later.
            if ((m_GooglePlayComplete) && (m_LoadingComplete))
            {
                csCrossShock.Instance.Get_GameStart();
                CGoogleManager.Instance.Init();
                SceneManager.LoadScene("main");
            }
        }
    }

    void Update()
    {
        m_TimeForErrorCheck -= Time.deltaTime;
        if (m_TimeForErrorCheck <= 0)
        {
            // The timer is never reset, so once it reaches zero the error text stays active.
            m_ErrorTxt.SetActive(true);
        }
    }

    public void OnFadeInCiCallback()
    {

        m_CITween.OpenCloseObjectAnimation();
        for (int i = 0; i < m_BotText.Length; i++)
        {
            m_BotText[i].gameObject.SetActive(true);
        }
    }

    public void OnFadeOutCICallback()
    {
        m_TitleTween.OpenCloseObjectAnimation();
    }

    public void OnShowEndCallback()
    {
        // The flag is set before the check, so the scene loads here only if loading has already
        // finished.
        m_GooglePlayComplete = true;
        m_Anim.transform.localPosition = new Vector3(0, m_Anim.transform.localPosition.y);
        if ((m_GooglePlayComplete) && (m_LoadingComplete))
        {
            csCrossShock.Instance.Get_GameStart();
            CGoogleManager.Instance.Init();
            SceneManager.LoadScene("main");
        }
    }
}
