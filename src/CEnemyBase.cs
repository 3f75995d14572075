/*
 * Common enemy behaviour: stats scaled by the MOBWEAK stat, hit handling, a knockback bounce that
 * decides death, coin drops and a parked dead state. Hits enter through SetDamage(long, bool,
 * float), which records DPS, shows the number, lowers HP and starts the CBonuding bounce. When the
 * bounce lands with HP at or below 0 it calls Die(float), which drops coins, parks the enemy at x
 * = -10000 and removes it from CMapBuilder. Update skips parked enemies and, for bosses, clears
 * the stage once the leader passes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEnemyBase : CObjectBase 
{
    public enum eCalType { 
        BOUNDING,
        MAX,
    }

	public enum eMonsterType{
		NORMAL,
		BOSS,
		SUPERBOSS,
	}

    #region field
    public Vector2 m_StartPos;
    /// <summary>
    /// Ticked in Update; the order must match eCalType, because StartDamaged casts by index.
    /// </summary>
    protected List<CEnemyCAl> m_CalList = new List<CEnemyCAl>();
    float m_TimeForHideBar = 0f;
    int m_AttackPower;

    protected int m_Level;
    Vector2 m_DiePos = new Vector2();
    protected CObjDamageEffect m_DamageEffect;

	public eMonsterType m_EnemyType = eMonsterType.NORMAL;
    #endregion

#region property
    public virtual long AttackDamage {
        get
        {
            // Damage reduction and MOBWEAK are each subtracted as a percentage of base power, with
            // 0 as the floor: power 1000 with 20 and 10 gives 1000 - 200 - 100 = 700.
            // m_AttackPower already carries the MOBWEAK scaling from the SetHp methods.
            var result = ((double)m_AttackPower - ((double)m_AttackPower * CGameInfo.Instance.GetStat(CGameInfo.eStatType.DAMAGEREDUCTION) / 100) - (m_AttackPower * CGameInfo.Instance.GetStat(CGameInfo.eStatType.MOBWEAK) / 100) );
            if (result < 0)
            {
                result = 0;
            }
            return (long)result; 
        }
    }
#endregion

    public void SetHpbarVisible(bool bisvisible)
    {
        if (bisvisible == false)
        {
            m_Hpbar.Pos = -1000;
        }
        else
        {
            m_Hpbar.Pos = this.xPos;
        }
    }

    public void SetStartPos(Vector2 pos) {
        m_StartPos = pos;
        vPos = pos;
    }

    public virtual void SetHpByHp(int level, long hp)
    {
        m_Level = level;
        // HP and attack are both scaled by (100 - MOBWEAK) / 100: MOBWEAK 20 gives 0.8, so hp 5000
        // becomes MaxHP 4000. Attack always uses the SUPERATTACKER table.
        double calhp = (100 - CGameInfo.Instance.GetStat(CGameInfo.eStatType.MOBWEAK))/ (100f);
        MaxHP = (long)(hp * calhp);
        m_AttackPower = (int)(CDataManager.GetMobAttackDamage(level, CDataManager.eMobType.SUPERATTACKER) * calhp);
    }

     public virtual void SetHpByLevelAndType(int level, CDataManager.eMobType type)
    {
        m_Level = level;
        double calhp = (100 - CGameInfo.Instance.GetStat(CGameInfo.eStatType.MOBWEAK))/ (100f);
        MaxHP = (long)(CDataManager.GetMobHp(level, type)* calhp);
        m_AttackPower = (int)(CDataManager.GetMobAttackDamage(level, type) * calhp);
    }

	// Use this for initialization
	void Start () {
        transform.position = new Vector2(transform.position.x, CGameManager.AnchorPosY);
        m_ObjType = eObjType.ENEMY;
        m_EnemyType = eMonsterType.NORMAL;
		m_Anim.Stop();
       
        m_CalList.Add(new CBonuding(this));
        m_DamageEffect = new CObjDamageEffect(this);
	}

    // Update is called once per frame
    void Update()
    {
        // Parked dead enemies sit at x = -10000, so they stop ticking here.
        if (xPos < 0)
            return;

        m_DamageEffect.Tick();

        for (int i = 0; i < m_CalList.Count; i++) {
            m_CalList[i].Tick();
        }

        // 0 means no countdown. While it runs the bar follows the enemy, and at 0 it moves off
        // screen.
        if (m_TimeForHideBar != 0f) {
            m_TimeForHideBar -= Time.deltaTime;
            if (m_TimeForHideBar <= 0f) {
                SetHpbarVisible(false);
            } else {
                m_Hpbar.Pos = xPos;
            }
        }

		CHero hero = CPartyManager.Instance.GetLeader();

		// Only non-normal enemies end the stage: once the leader is more than 200 units past a
		// live one, gameclear is sent to the party and every enemy is removed.
		if( hero.xPos > xPos + 200 && xPos >= 0  && m_EnemyType != eMonsterType.NORMAL) {
            CPartyManager.Instance.SendMessage( "gameclear", new float[]{} );
            CMapBuilder.Instance.RemoveEnemyAllAtGameClear();
        }	
    }

	void AniEndCallback(string name)
    {
    }

    public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex, CHero hero)
    {   
        // An enemy left more than 300 units behind the leader dies through the private Die, so it
        // drops no coins; the x > 0 test keeps parked enemies out.
        if (m_CurPos.x < hero.xPos - 300 && m_CurPos.x > 0)
        {
            Die();
        }

        if (m_CurPos.x < sx || m_CurPos.x > ex)
        {
            m_Anim.Pause();
        }
        else
        {
            m_Anim.Resume();
        }
    }

	public virtual void CheckInCameraAndAnimationPlayOrStop(float sx, float ex){
		
		CHero hero = CPartyManager.Instance.GetLeader();

		if (m_CurPos.x < hero.xPos - 300 && m_CurPos.x > 0) {
			Die ();
		}

		if(m_CurPos.x < sx || m_CurPos.x > ex)
		{
			m_Anim.Pause();	
		}
		else {
			m_Anim.Resume();	
		}
	}

    public void StartDamaged(float speed)
    {
        // Each hit restarts the 5-second bar timer and restarts the bounce from its first bound.
        m_TimeForHideBar = 5f;
        ((CBonuding)m_CalList[(int)eCalType.BOUNDING]).Start(speed);
        m_DamageEffect.SetDamageEffectColor();
    }

    public void SetOneKill(float speed)
    {
        SetDamage(MaxHP, true, speed);
    }

    public virtual void SetDamage(long damage)
    {
        HP -= damage;
    }

    public virtual void SetDamage(long damage, bool bisCritical, float speed)
    {
        // DPS is recorded before the SUPERBOSS cap, so it counts the uncapped damage.
        CDpsManager.Instance.AddDamage(damage);

        Vector2 pos = vPos;
        pos.y += 30;
        // A SUPERBOSS takes at most a tenth of MaxHP per hit: MaxHP 1,000,000 caps a 250,000 hit
        // at 100,000, and the capped number is the one shown.
        if (m_EnemyType == eMonsterType.SUPERBOSS)
        {
            var max = (long)(MaxHP * 0.1);
            if (damage > max)
            {
                damage = max;
            }
        }
        if (!bisCritical)
        {
            CEffectManager.Instance.CreateParticleEffect(pos, "damaged");
            pos.y += 100;
            CEffectManager.Instance.CreateDamageNumber(pos, damage, CDamageNumber.eDamageType.NORMAL);
        }
        else {
            CEffectManager.Instance.CreateParticleEffect(pos, "damagedcri");
            pos.y += 100;
            CEffectManager.Instance.CreateDamageNumber(pos, damage, CDamageNumber.eDamageType.CRITICAL);
            
        }

        if (m_EnemyType == eMonsterType.SUPERBOSS)
        {
            var max = (long)(MaxHP * 0.1);
            if (damage > max)
            {
                damage = max;
            }
        }

        // Goes through the virtual overload so CSuperBoss can mirror the HP; this method never
        // kills, because the bounce decides death when it lands.
        SetDamage(damage);
        StartDamaged(speed);
    }

    public static int GetHaveCoin()
    {
        // Coins per pickup: (CurMapIdx + 1) * 3, doubled while OpenedMapIdx is under 1000, plus
        // GOLDCHANCE percent. CurMapIdx 4 gives 15, doubled to 30, and GOLDCHANCE 50 adds 15 for
        // 45.
        int coin = (CGameInfo.Instance.CurMapIdx + 1) * 3;

        if (CGameInfo.Instance.OpenedMapIdx < 1000)
        {
            coin *= 2;
        }

        var calvalue = CGameInfo.Instance.GetStat(CGameInfo.eStatType.GOLDCHANCE);
        return coin + (int)(coin * calvalue / 100);
    }

    /// <summary>
    /// Death at game end: parks the enemy and shows the death particle, but drops no coins and does
    /// not call CMapBuilder.RemoveEnemy.
    /// </summary>
    public void DieAtGameEnd() {
        m_DiePos.x = m_CurPos.x;
        m_DiePos.y = m_CurPos.y + 70;
        Action = eAction.DIE;
        m_Anim.Stop();

        xPos = -10000;
        m_Hpbar.Pos = -10000;
        m_TimeForHideBar = 0;

        CEffectManager.Instance.CreateParticleEffect(m_DiePos, "Dead");
    }

    public virtual void Die(float speed)
    {
        m_DiePos.x = m_CurPos.x;
        m_DiePos.y = m_CurPos.y + 70;
        CEffectManager.Instance.CreateParticleEffect(m_DiePos, "Dead");

        // The doubled speed only feeds the single coin of a normal enemy.
        speed *= 2;

        if (m_EnemyType == eMonsterType.BOSS)
        {
            // Bosses spray 10 coins with launch values from -800 to 640 in steps of 160; a
            // SUPERBOSS sprays 20 from -800 to 720 in steps of 80.
            for (int i = 0; i < 10; ++i)
            {
                CGoodsManager.Instance.CreateCoin(vPos, GetHaveCoin(), -800 + (160 * i));
            }
        }
        else if (m_EnemyType == eMonsterType.SUPERBOSS)
        {
            for (int i = 0; i < 20; ++i)
            {
                CGoodsManager.Instance.CreateCoin(vPos, GetHaveCoin(), -800 + (80 * i));
            }
        }
        else {
            CGoodsManager.Instance.CreateCoin(vPos, GetHaveCoin(), speed);
        }
        
        Die();
    }

    /// <summary>
    /// Parks the enemy far off screen and clears its bar and countdown, so Update and the
    /// behind-leader check skip it, then removes it from CMapBuilder.
    /// </summary>
    void Die(){
        Action = eAction.DIE;
        m_Anim.Stop();

        xPos = -10000;
        m_Hpbar.Pos = -10000;
        m_TimeForHideBar = 0;

        CMapBuilder.Instance.RemoveEnemy(this);
    }

    public virtual void Reset() {
        vPos = this.m_StartPos;
        Action = eAction.IDLE;
        m_Anim.Stop();
    }

    public virtual void SetBleedingDamage()
    { 
    }
}

public class CEnemyCAl
{
     protected CEnemyBase m_Parent;
	
	public CEnemyCAl(CEnemyBase p)
        
    {
        m_Parent = p;
    }

    public virtual void Tick()
    {
    }
}

/// <summary>
/// Knockback after a hit: the enemy hops and falls back to the ground line up to three times, and
/// its forward speed halves at each landing.
/// </summary>
public class CBonuding : CEnemyCAl{
    int m_BoundNum = 0;
    float m_Speed = 0f;
    bool m_bIsBounding = false;
    float m_DamageCalTime = 0f;

    int m_DamageUpHeight = 100;

    float m_SpeedForItemMove = 0f;

    public CBonuding(CEnemyBase p)
        : base(p)
    {
    }

    public void Start(float speed)
    {
        m_SpeedForItemMove = speed;
        // Horizontal speed is a random 1.3 to 1.6 times the hit speed; the hit speed is kept
        // unchanged for the coin drop.
        m_Speed = UnityEngine.Random.Range(speed * 1.3f, speed * 1.6f);
        m_Parent.m_Anim.Play(1, CAniClipManager.RepeatType.STOP);
        m_BoundNum = 1;
        m_bIsBounding = true;
        m_DamageCalTime = 0f;
    }

    public override void Tick()
    {
        if (m_bIsBounding == false) {
            return;
        }

        Vector2 vPos = m_Parent.vPos;

        if (m_DamageCalTime < 0.3) {
            // In the first 0.3 s of a bound the rise shrinks with time and with the bound count.
            // At bound 1, t = 0 and 60 fps it is 100 * (1/60) * 0.2 * 20 = 6.67 units per frame.
            // After t = 0.2 the term turns negative and the enemy sinks.
            vPos.y += m_DamageUpHeight * UnityEngine.Time.deltaTime * (0.2f - m_DamageCalTime) * 20 / m_BoundNum;
        } else {
            int ywpos = CGameManager.AnchorPosY;
            vPos.y -= 800 * UnityEngine.Time.deltaTime;

            if (vPos.y < ywpos) {
                vPos.y = ywpos;
                m_DamageCalTime = 0;

                // Death is decided only on landing. With HP at or below 0 the enemy dies and the
                // method returns at once, skipping the position update at the end.
                if (m_Parent.HP <= 0) {
                    m_Parent.Die((int)m_SpeedForItemMove);
                    m_bIsBounding = false;
                    return;
                } else {
                    m_BoundNum++;
                    m_Speed /= 2;
                    m_DamageCalTime = 0f;

                    // The third landing ends the bounce and goes back to the looping clip 0.
                    if (m_BoundNum >= 3) {
                        m_Parent.m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);
                        m_bIsBounding = false;
                        m_Speed = 0;
                    }
                }
            }
        }
        
        m_DamageCalTime += UnityEngine.Time.deltaTime;
        vPos.x = m_Parent.xPos + (m_Speed * UnityEngine.Time.deltaTime);
        m_Parent.vPos = vPos;
    }

}
