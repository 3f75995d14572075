using UnityEngine;

/// <summary>
/// Health bar of a hero or an enemy (prefabs Prefab/etc/herohpara and Prefab/etc/emenyHpBar). It
/// scales the bar's width to HP/MaxHP and moves it where it is told; callers hide a bar by moving it
/// far off screen.
/// </summary>
public class CHpBar : MonoBehaviour
{
    long m_HP;
    long m_MaxHP;

    public Vector2 vPos
    {
        set { transform.localPosition = value; }
    }

    /// <summary>
    /// Moves the bar along x only, keeping its height.
    /// </summary>
    public float Pos
    {
        set { transform.localPosition = new Vector2(value, transform.localPosition.y); }
    }

    public long HP
    {
        set
        {
            m_HP = value;
            Invalidate();
        }
    }

    public long MaxHP
    {
        set
        {
            m_MaxHP = value;
            m_HP = value;
            Invalidate();
        }
    }

    void Invalidate()
    {
        float fill = m_MaxHP > 0 ? (float)m_HP / m_MaxHP : 0f;
        transform.localScale = new Vector3(fill, 1f);
    }
}
