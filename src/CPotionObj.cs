/*
 * A potion pickup that bounces and homes in using CGoodsBase. On reaching the leader, an HP potion
 * calls PotionUse and a POWER potion calls SuperPotionUse; each returns itself to its own
 * CGoodsManager list, then Reset hides it.
 */
using UnityEngine;

public class CPotionObj : CGoodsBase
{
    public enum ePotionType
    {
        HP,
        POWER,
    }

    ePotionType m_Type;

    protected override void MakeAniIdle()
    {

    }


    protected override void NormalNextStep()
    {
        m_bIsBounding = false;
        m_bIsGoToHero = true;
        m_Speed = 0f;
    }

    /// <summary>
    /// The effect is applied and the potion returned to the manager before Reset moves it
    /// off-screen.
    /// </summary>
    protected override void MoveToHeroNextStep()
    {
        m_bIsGoToHero = false;
        if (m_Type == ePotionType.HP)
        {
            CPartyManager.Instance.PotionUse();
            CGoodsManager.Instance.RemovePotion(this);
        }
        else
        {
            CPartyManager.Instance.SuperPotionUse();
            CGoodsManager.Instance.RemoveSuperPotion(this);
        }
        Reset();
    }

    /// <summary>
    /// This sets no scale or tint, unlike CGoodsBase.Create.
    /// </summary>
    public void Create(Vector2 pos, int speed,ePotionType type)
    {
        m_Type = type;
        m_CurPos = pos;
        transform.localPosition = m_CurPos;
        m_Speed = speed * Random.Range(0.5f, 0.7f);
        m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1f, 1.6f));
        m_bIsBounding = true;
        m_DamageCalTime = 0f;
        m_BoundNum = 1;
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }


}
