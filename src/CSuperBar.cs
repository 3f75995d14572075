using UnityEngine;

/// <summary>
/// Countdown bar of the super power (prefab Prefab/etc/superPowerBar): full when the power starts,
/// shrinking with the remaining time, hidden when the power ends.
/// </summary>
public class CSuperBar : MonoBehaviour
{
    float m_MaxTime;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Init()
    {
        m_MaxTime = (float)CGameInfo.Instance.GetStat(CGameInfo.eStatType.SUPERPOWERTIME);
        gameObject.SetActive(true);
        Time = m_MaxTime;
    }

    /// <summary>
    /// Remaining seconds of the super power.
    /// </summary>
    public float Time
    {
        set { transform.localScale = new Vector3(m_MaxTime > 0 ? value / m_MaxTime : 0f, 1f); }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
