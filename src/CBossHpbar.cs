/*
 * Boss health bar: a lazily located singleton that shows a name, a fill ratio and a current/max
 * label. It slides in or out through a single EasyTween toggle, with a shown flag deciding whether
 * each call should run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBossHpbar : MonoBehaviour
{
    private static CBossHpbar m_Instance;
    public static CBossHpbar Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Located by object name on first access; later reads return the cached component.
                m_Instance = GameObject.Find("BossHpbar").GetComponent<CBossHpbar>();
            }


            return m_Instance;
        }
    }
    CMySlider m_Slider;

    public Text m_NameLabel;

    public Text m_HpLabel;

    EasyTween m_Tween;

    bool m_bIsShow = false;

    void Awake()
    {
        m_Tween = GetComponent<EasyTween>();
        m_Slider = GetComponent<CMySlider>();
    }

    void Start()
    {
    }

    public void SetName(string name)
    {
        m_NameLabel.text = name;
    }

    public void SetHp(long curhp, long maxhp)
    {
        // Divided as doubles so the long values are not truncated to 0: 250 of 1000 gives a fill
        // of 0.25.
        double value = (double)curhp / (double)maxhp;

        m_Slider.Value = (float)value;
        m_HpLabel.text = curhp.ToString() + "/" + maxhp.ToString();
    }

    /// <summary>
    /// m_bIsShow is set as the animation starts, so a second call made during the animation does
    /// not toggle it again.
    /// </summary>
    public void Show()
    {
        if (m_bIsShow)
            return;

        // The same tween call both opens and closes, so the flag check above is what keeps Show
        // from closing the bar.
        m_Tween.OpenCloseObjectAnimation();
        m_bIsShow = true;
    }

    public void Hide()
    {
        if (!m_bIsShow)
            return;
        // The guard keeps Hide from toggling an already hidden bar back open.
        m_Tween.OpenCloseObjectAnimation();
        m_bIsShow = false;
    }

    public void OnDownEndCallback()
    {
        m_bIsShow = true;
    }

    public void OnUpEndCallback()
    {
        m_bIsShow = false;
    }
}
