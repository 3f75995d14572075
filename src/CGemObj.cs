/*
 * A collectible gem, either cash or an artifact, that reuses the CGoodsBase bounce-then-home
 * behaviour. When it reaches the leader it spawns a pickup particle at the leader's position,
 * hides itself, then plays the type's sound and returns itself to the matching CGoodsManager list.
 */
using UnityEngine;

public class CGemObj : CGoodsBase
{
    public enum eGemType
    {
        CASH,
        ARTIFACT
    };

    public eGemType m_Type;

	// Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// CASH goes back through RemoveGem and ARTIFACT through RemoveRune, each with its own sound
    /// effect.
    /// </summary>
    protected override void PlusGoods()
    {
        if (m_Type == eGemType.CASH)
        {
            CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_GEM);
            CGoodsManager.Instance.RemoveGem(this);
        }
        else {
            CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_ARTI);
            CGoodsManager.Instance.RemoveRune(this);
        }
    }

    protected override void MoveToHeroNextStep()
    {
        if(m_Type == eGemType.ARTIFACT)
            CEffectManager.Instance.CreateParticleEffect(CPartyManager.Instance.GetLeader().vPos, "getmanagem");
        else
            CEffectManager.Instance.CreateParticleEffect(CPartyManager.Instance.GetLeader().vPos, "getgem");
        
        // m_DamageCalTime is cleared so the next Create or homing pass starts its timing from
        // zero.
        m_bIsGoToHero = false;
        m_DamageCalTime = 0f;

        Reset();
        PlusGoods();
    }

    /// <summary>
    /// Unlike CGoodsBase.Create, this sets no scale or colour tint, and unitPos is ignored.
    /// </summary>
    public void Create(Vector2 pos, int money, int speed, int unitPos,eGemType type)
    {
        m_Type = type;

        m_Amount = money;
        m_CurPos = pos;
        transform.localPosition = m_CurPos;
        m_Speed = speed * Random.Range( 0.5f , 0.7f );
        m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1f, 1.6f));
        m_bIsBounding = true;
        m_DamageCalTime = 0f;
        m_BoundNum = 1;
    }

}
