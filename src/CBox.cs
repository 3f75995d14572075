/*
 * A breakable chest that dies from any single hit. SetDamage shows the hit effects and calls Die,
 * which parks the chest offscreen, counts it in the dive popup and drops gems, potions and coins.
 * Reset moves it back to its start and rolls whether it is the unique variant, which sets both its
 * look and its richer drops.
 */
using UnityEngine;

public class CBox : CEnemyBase
{

    /// <summary>
    /// Rolled again on each Reset; it picks the costume and the drop table.
    /// </summary>
    public bool m_bisUnique = false;

    /// <summary>
    /// Sets both the start position used by Reset and by the drops, and the current position.
    /// </summary>
    public Vector2 StartPos { set { m_StartPos = value; vPos = value; } }

    // Use this for initialization
    void Start()
    {
        m_ObjType = eObjType.ENEMY;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Damage only feeds the floating number, and any hit kills the box; the critical flag picks
    /// both the particle and the number style.
    /// </summary>
    public override void SetDamage(long damage, bool bisCritical, float speed)
    {
        Vector2 itemPos = m_CurPos;
        itemPos.y += 30;

        if (!bisCritical)
        {
            CEffectManager.Instance.CreateParticleEffect(itemPos, "damaged");
            itemPos.y += 100;
            CEffectManager.Instance.CreateDamageNumber(itemPos, damage, CDamageNumber.eDamageType.NORMAL);
        }
        else
        {
            CEffectManager.Instance.CreateParticleEffect(itemPos, "damagedcri");
            itemPos.y += 100;
            CEffectManager.Instance.CreateDamageNumber(itemPos, damage, CDamageNumber.eDamageType.CRITICAL);
        }

        itemPos = m_CurPos;
        itemPos.y += 70;

        CEffectManager.Instance.CreateParticleEffect(itemPos, "Dead");

        Die();
    }

    public void Remove()
    {
        // The object stays alive far offscreen, so Reset can move it back to its start position.
        transform.localPosition = new Vector3(-10000, 0);


        m_Anim.Stop();
    }

    public override void Reset()
    {
        vPos = m_StartPos;
        // With integer arguments Range returns 0 to 98, so a BOXUNIQUE stat of 10 gives a unique
        // chest on 10 of 99 rolls.
        m_bisUnique = UnityEngine.Random.Range(0, 99) < CGameInfo.Instance.GetStat(CGameInfo.eStatType.BOXUNIQUE);

        if(m_bisUnique)
            m_Anim.SetCostume("chest", 1);
        else
            m_Anim.SetCostume("chest", 0);
        m_Anim.Play(0);

        
    }

    void Die()
    {

        Remove();
        float itSpeed = CPartyManager.Instance.GetLeader().MoveSpeed;

        if (m_bisUnique)
        {
            CDivePopup.Instance.PlusUniqueBox(1);
        }
        else
        {
            CDivePopup.Instance.PlusNormalBox(1);
        }

        // No drops when more than ten maps below the furthest opened one: with OpenedMapIdx 30,
        // maps 0 to 19 give nothing.
        if (CGameInfo.Instance.CurMapIdx < CGameInfo.Instance.OpenedMapIdx - 10)
            return;

        // 일단 황금
        int aRandCount = Random.Range(0, 99);
        if (m_bisUnique)
        {
            if (aRandCount < 10 && CGameInfo.Instance.CurMapIdx+10 >= CGameInfo.Instance.OpenedMapIdx)
                CGoodsManager.Instance.CreateGems(m_StartPos, UnityEngine.Random.Range(1, 3), -itSpeed, CGemObj.eGemType.ARTIFACT);

            if (CGameInfo.Instance.CurMapIdx + 10 >= CGameInfo.Instance.OpenedMapIdx && aRandCount < 20)
                CGoodsManager.Instance.CreateGems(m_StartPos, UnityEngine.Random.Range(1, 3), itSpeed, CGemObj.eGemType.CASH);

            double aSuperItemPercent = CGameInfo.Instance.GetStat(CGameInfo.eStatType.SUPERPOTIONFIND);

            if (aRandCount < aSuperItemPercent)
            {
                CGoodsManager.Instance.CreatePotions(m_StartPos, itSpeed, CPotionObj.ePotionType.POWER);
            }

            // A unique chest pays twice the coins of a normal one.
            CGoodsManager.Instance.CreateCoin(vPos, GetHaveCoin() * 2, itSpeed);
        }
        else
        {
            if (aRandCount < 10 && CGameInfo.Instance.CurMapIdx + 10 >= CGameInfo.Instance.OpenedMapIdx)
                CGoodsManager.Instance.CreateGems(m_StartPos, UnityEngine.Random.Range(1, 3), itSpeed, CGemObj.eGemType.CASH);

            double aItemPercent = CGameInfo.Instance.GetStat(CGameInfo.eStatType.POTIONFIND);

            if (aRandCount < aItemPercent)
            {
                CGoodsManager.Instance.CreatePotions(m_StartPos, itSpeed, CPotionObj.ePotionType.HP);
            }
            else if(CPartyManager.Instance.GetLeader().HP < CPartyManager.Instance.GetLeader().MaxHP * 0.3f)
                CGoodsManager.Instance.CreatePotions(m_StartPos, -itSpeed, CPotionObj.ePotionType.HP);

            

            CGoodsManager.Instance.CreateCoin(vPos, GetHaveCoin(), itSpeed);
        }
    }
}
