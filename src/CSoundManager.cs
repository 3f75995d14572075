/*
 * Plays music and sound effects through a shared component. The component creates its own
 * GameObject on first access and survives scene loads. Init loads the clips and adds two
 * AudioSources: one for looping background music and one for one-shot effects. Init must run
 * before any play or stop call. Both play calls do nothing while the dive popup is shown. Each
 * also plays only when its option entry in CGameInfo is false.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CSoundManager : MonoBehaviour
{
    #region single-tone
    public static CSoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject temp = new GameObject("SoundManager");
                m_Instance = temp.AddComponent<CSoundManager>();
            }
            return m_Instance;
        }
    }
    #endregion
    private AudioSource m_BGMDevice      = null;
    private AudioSource m_EffDevice      = null;
    private static CSoundManager m_Instance      = null;
    public enum eBGMSndType { BST_ROCK=0,BST_NORMAL,BST_CNT };
    public enum eEfSndType { EST_HIT=0,EST_DAMAGE,EST_DIE,EST_COIN,EST_GEM,EST_ARTI,EST_DIEM,EST_CRITICAL,EST_FAIL,EST_WIN,EST_POTION,EST_CNT};
	/// <summary>
	/// Music clips are indexed by theme from 0 to 4. Effect clips are indexed by eEfSndType, whose
	/// 11 values before EST_CNT match the array size.
	/// </summary>
	private AudioClip[] m_GBMCLIP = new AudioClip[5];
	private AudioClip[] m_EffCLIP = new AudioClip[11];

    void Start()
    {
        // Keeps the manager's object, and with it the loaded clips, across scene loads.
        DontDestroyOnLoad(this);
    }

    public void StopBGM()
    {
        m_BGMDevice.Stop();
    }
    public void StopAll()
    {
        m_EffDevice.Stop();
        m_BGMDevice.Stop();
    }
	public void PlayEffect(eEfSndType sndIdx)
	{
        if (CDivePopup.m_bIsShow) return;
        // PlayOneShot lets several effects overlap on the single effect source.
        if(!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.EFFECTSND])		
        m_EffDevice.PlayOneShot(m_EffCLIP[(int)sndIdx]);
	}
    public void PlayBGM(int theme)
	{
        if (CDivePopup.m_bIsShow) return;
        if(!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.BGM])
        {
            // The source is stopped before its clip is swapped, so the new theme starts from the
            // beginning and then loops.
            m_BGMDevice.Stop();
            m_BGMDevice.loop = true;
            m_BGMDevice.clip = m_GBMCLIP[theme];
            m_BGMDevice.Play();
        }
	}
    /// <summary>
    /// Calling it again does nothing once the sources exist. Clip loading is skipped when
    /// m_bIsFromLoadingScene is true.
    /// </summary>
    public void Init()
    {
        if (m_BGMDevice != null) return;
        if (!CGameManager.m_bIsFromLoadingScene)
        {
            // Loads clips one index at a time until LoadSndData reports the end. With cases 0 to
            // 15, the loop stops at 16; 1000 is only an upper bound.
            for (int i = 0; i < 1000; ++i)
            {
                if (LoadSndData(i)) break;
            }
        }
        m_BGMDevice = gameObject.AddComponent<AudioSource>();
        m_BGMDevice.playOnAwake = false;
        m_BGMDevice.loop = false;
        m_EffDevice = gameObject.AddComponent<AudioSource>();
        m_EffDevice.playOnAwake = false;
        m_EffDevice.loop = false;
    }
    #region load sound
    /// <summary>
    /// Each index loads one clip into its slot, with music and effects interleaved. A new clip
    /// needs the next case number before default, because default returns true and ends the
    /// loading.
    /// </summary>
    public bool LoadSndData(int idx)
    {
        switch (idx)
        {
            case 0:
                m_EffCLIP[0] = Resources.Load<AudioClip>("Sound/hit2");
                break;
            case 1:
                m_GBMCLIP[0] = Resources.Load<AudioClip>("Sound/bgm");
                break;
            case 2:
                m_EffCLIP[1] = Resources.Load<AudioClip>("Sound/hit1");
                break;
            case 3:
                m_GBMCLIP[1] = Resources.Load<AudioClip>("Sound/bgm1");
                break;
            case 4:
                m_EffCLIP[7] = Resources.Load<AudioClip>("Sound/hit");
                break;
            case 5:
                m_GBMCLIP[2] = Resources.Load<AudioClip>("Sound/bgm2");
                break;
            case 6:
                m_EffCLIP[2] = Resources.Load<AudioClip>("Sound/die");
                break;
            case 7:
                m_EffCLIP[3] = Resources.Load<AudioClip>("Sound/coin");
                break;
            case 8:
                m_GBMCLIP[3] = Resources.Load<AudioClip>("Sound/bgm3");
                break;
            case 9:
                m_EffCLIP[4] = Resources.Load<AudioClip>("Sound/gem");
                break;
            case 10:
                m_EffCLIP[5] = Resources.Load<AudioClip>("Sound/arti");
                break;
            case 11:
                m_EffCLIP[6] = Resources.Load<AudioClip>("Sound/diem");
                break;
            case 12:
                m_EffCLIP[8] = Resources.Load<AudioClip>("Sound/fail");
                break;
            case 13:
                m_GBMCLIP[4] = Resources.Load<AudioClip>("Sound/bgm4");
                break;
            case 14:
                m_EffCLIP[9] = Resources.Load<AudioClip>("Sound/win");
                break;
            case 15:
                m_EffCLIP[10] = Resources.Load<AudioClip>("Sound/potion");
                break;
            default:
                return true;
        }
        return false;
    }
    #endregion
}
