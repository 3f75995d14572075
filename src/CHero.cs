/*
 * Drives the party's heroes. The leader moves through entrance, play, leave and fail states by
 * swapping the Calculater delegate that Tick runs each frame. It also turns each collision with an
 * enemy into damage both ways and handles healing, revival and map progress after fade-outs.
 * Fellows use the same class, but Tick() and collision handling return early for them, and they
 * follow through Tick(CHero). Timed effects sit in m_CalList and are ticked by the movement
 * routines; index 0 is the super-power timer that bIsSuper reads, so Initialize must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Base for a timed effect attached to a hero; it does nothing and never reports playing.
/// </summary>
public class CHeroCal
{
    public enum eType
    {
        SUPERPOWER,
        MAX
    }

    protected CHero m_Parent;
    public eType m_Type;

    public CHeroCal(CHero p)
    {
        m_Parent = p;
    }

    public virtual bool bIsPlaying { get{ return false;} }

    public virtual void Start()
    {
    }

    public virtual void Tick()
    {

    }

    public virtual void Reset()
    {

    }
}

/// <summary>
/// Super-power timer that also heals its hero every frame.
/// </summary>
public class CHeroCalSuper : CHeroCal
{
    private float m_Time;

    public CHeroCalSuper(CHero p)
        : base(p)
    {
        m_Type = eType.SUPERPOWER;
    }

    public override bool bIsPlaying { get{ return m_Time > 0; } }

    public override void Reset()
    {
        m_Time = 0;
    }

    public override void Start()
    {
        // The duration comes from the SUPERPOWERTIME stat, so calling Start while already active
        // refills the remaining time.
        m_Time = (float)CGameInfo.Instance.GetStat(CGameInfo.eStatType.SUPERPOWERTIME);
        m_Parent.m_SuperBar.Init();
    }

    public override void Tick()
    {
        int aHpUp = 0;

        if (m_Parent.m_bIsHeroInTorchArea)
        {
            // In a torch area the heal per second is 1.5 × MaxHP, or 2.4 × MaxHP while super: with
            // MaxHP 1000 and a 0.016 s frame, a super hero gains 38.
            float percentage = m_Parent.MaxHP * 0.5f;

            if(m_Parent.bIsSuper)
                percentage += m_Parent.MaxHP * 0.3f;

            percentage *= 3.0f;

            aHpUp = (int)(percentage * Time.deltaTime);

            // Only checks below max before adding; the HP setter caps the result at MaxHP.
            if (m_Parent.MaxHP > m_Parent.HP)
                m_Parent.HP += aHpUp;
        }
        else
        {
            // Outside torches a super hero heals 0.4 × MaxHP per second.
            if (m_Parent.bIsSuper)
            {
                float percentage = m_Parent.MaxHP * 0.1f;

                if (m_Parent.bIsSuper)
                    percentage += m_Parent.MaxHP * 0.3f;

                aHpUp = (int)(percentage * Time.deltaTime);

                if (m_Parent.MaxHP > m_Parent.HP)
                    m_Parent.HP += aHpUp;
            }
            else
            {
                // A hero that is neither super nor in a torch area heals 0.2 × MaxHP per second,
                // and only if it is a fellow; the int cast truncates, so MaxHP 100 at 0.016 s
                // gives 0.32, which becomes 0.
                float percentage = m_Parent.MaxHP * 0.2f;

                aHpUp = (int)(percentage * Time.deltaTime);

                if (m_Parent.m_bIsFellow && m_Parent.MaxHP > m_Parent.HP)
                    m_Parent.HP += aHpUp;
            }
        }

        // The countdown runs only while time remains. At zero it clamps and calls OnCalEnd once,
        // which hides the bar and resets this timer, and then the bar receives 0.
        if (m_Time != 0)
        {
            m_Time -= Time.deltaTime;

            if (m_Time <= 0)
            {
                m_Time = 0;
                m_Parent.OnCalEnd(m_Type);
            }

            m_Parent.m_SuperBar.Time = m_Time;
        }
    }
}

public class CHero : CObjectBase {

    public enum eStatus
    {
        ENTRANDE,
        ONGAME,
        VICTORY,
        LEAVE,
        LEAVEFORBOSS,
        FAIL
    }

    /// <summary>
    /// Per-frame movement routine set by SetState and run by Tick; a routine clears it to stop
    /// itself once it has started a fade.
    /// </summary>
    public System.Action Calculater;
   
    /// <summary>
    /// While set, OnGame moves the leader 1.5× faster, and a fellow faces left until it reaches its
    /// slot behind the leader.
    /// </summary>
    public bool m_bIsSwiching = false; // 부드럽게 전환

    public bool m_bIsHeroInTorchArea = false;

    /// <summary>
    /// Distance moved this frame by OnGame, OnLeave or OnLeaveForBoss; OnEntrane leaves it
    /// unchanged.
    /// </summary>
    private float m_MoveThisFrame;

    public float MoveThisFrame { get { return m_MoveThisFrame; } }
    /// <summary>
    /// Reads index 0 of the list, which Initialize fills; on an empty list the index throws.
    /// </summary>
    public bool bIsSuper { get { return m_CalList[0].bIsPlaying; } }
    // ui
    public CSuperBar m_SuperBar;

    // 이펙트
    CHeroParticle m_SuperPower;
    CHeroParticle m_HpUp;

    // 상태
    public eStatus m_Status;


    /// <summary>
    /// Target x for the entrance walk; it stays far offscreen until SetStartPos sets it.
    /// </summary>
    Vector2 m_ScreenPos = new Vector2(-10000, 0);

    /// <summary>
    /// Distance a fellow keeps behind the leader.
    /// </summary>
    protected int gapWithHero = 150;

    /// <summary>
    /// Defaults to true, so a hero acts as a fellow until something sets this false.
    /// </summary>
    public bool m_bIsFellow = true;

    public float ScreenPosx {get{ return m_ScreenPos.x; } }

    protected List<CHeroCal> m_CalList = new List<CHeroCal>();

    public override eAction Action { 
        get { return m_Action; }
        set
        {
            // The enum's integer value indexes these six clip names; NONE is handled before the
            // lookup.
            string[] buffer = { "idle", "move", "dead", "stun", "win", "fly" };
            m_Action = value;
            if (value == eAction.NONE)
            {
                m_Anim.Stop();
                return;
            }
            m_Anim.Play(buffer[(int)value]);
        }
    }

    public void SetCostumeAll(int idx)
    {
        for (int i = 0; i < 4; i++)
        {
            m_Anim.SetCostume(i, idx);
        }
    }

    public void SetCostume(CGearInfo.eGearType gear, int idx)
    {
        // The gear type's integer value indexes these four slot names in order.
        string[] buffer = { "weapon", "head", "body", "shiled"};
        m_Anim.SetCostume(buffer[(int)gear], idx);
    }

    void Awake()
    {
        Init();

        m_Anim.SetLayer("tile");

        m_Anim.SetSortingLayer("hero");
    }

    // Use this for initialization
    void Start()
    {
        m_ObjType = CObjectBase.eObjType.HERO;
    }

    public void Initialize()
    {
        m_ObjType = CObjectBase.eObjType.HERO;

        // The HP and super bars are built from prefabs as children of the hero; the HP bar starts
        // far offscreen.
        GameObject aBar = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/etc/herohpara"));
        aBar.name = "hero bar";
        aBar.transform.SetParent(gameObject.transform);

        m_Hpbar = aBar.GetComponent<CHpBar>();
        m_Hpbar.vPos = new Vector2(-9950, -20);
        
        GameObject aSbar = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/etc/superPowerBar"));
        aSbar.name = "hero sbar";
        aSbar.transform.SetParent(gameObject.transform);
        m_SuperBar = aSbar.GetComponent<CSuperBar>();

        // Must stay first in the list: bIsSuper, SuperPotionUse and SuperPowerEndCallback all use
        // index 0.
        m_CalList.Add(new CHeroCalSuper(this));

        // The effects are created once and parented to the hero so they move with it.
        m_SuperPower = CEffectManager.Instance.CreateParticleEffectAndReturn(Vector2.zero, "superattack");
        m_HpUp = CEffectManager.Instance.CreateParticleEffectAndReturn(Vector2.zero, "hpup");

        m_SuperPower.transform.SetParent(transform);
        m_HpUp.transform.SetParent(transform);
    }

    public void VictoryEndCallback(string name)
    {
        // Only the leader tells the party manager that the win animation has ended.
        if (!m_bIsFellow)
        {
            CPartyManager.Instance.SendMessage("victoryend");
        }
    }

    // 상태 변화 셋팅해줌
    public void SetState(eStatus type)
    {
        // Status is stored first, even for VICTORY on a dead hero, which then returns without
        // touching Calculater or the animation.
        m_Status = type;

        switch(type)
        {
            case eStatus.ENTRANDE:

                CPartyManager.Instance.SetAnimSpeed(30);
                Calculater = OnEntrane;
                break;
            case eStatus.ONGAME:
                Calculater = OnGame;
                if (!m_bIsFellow)
                {
                    CPartyManager.Instance.SetAnimSpeed();
                    // The leader starts play by dropping a power potion at x 600 with zero speed.
                    CGoodsManager.Instance.CreatePotions(new Vector2(600f, CGameManager.AnchorPosY),0, CPotionObj.ePotionType.POWER);
                }
                break;
            case eStatus.VICTORY:
                if (Action == eAction.DIE)
                    return;

                if (!m_bIsFellow)
                {
                    CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_WIN);
                }

                // Clearing Calculater stops movement; the win clip plays once, and its end
                // callback reports back.
                Calculater = null;

                SuperPowerEndCallback();

                m_Anim.Play("win", CAniClipManager.RepeatType.STOP, VictoryEndCallback);
                break;
            case eStatus.LEAVE:
                CPartyManager.Instance.SetAnimSpeed(30);
                Calculater = OnLeave;
                m_Anim.Play("move");
                break;
            case eStatus.LEAVEFORBOSS:
                CPartyManager.Instance.SetAnimSpeed(30);
                Calculater = OnLeaveForBoss;
                m_Anim.Play("move");
                break;
            case eStatus.FAIL:

                if (!m_bIsFellow)
                {
                    CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_DIE);
                }

                    // Super power ends first, then DIE makes both Tick methods return early. The
                    // dead clip plays once, and its end callback starts the leader's fade; the HP
                    // bar is moved offscreen.
                    SuperPowerEndCallback();

                    Action = eAction.DIE;

                    CPartyManager.Instance.SetAnimSpeed(30);


                    m_Anim.Play("dead", CAniClipManager.RepeatType.STOP, DieEndCallback);

                    m_Hpbar.Pos = -10000;

                    Calculater = null;

                    
                break;
            default:
                break;
        }
    }

    public void OnLeaveForBoss()
    {
        // Walks out at 800 units per second, still updating the torch flag and timers, so healing
        // and super time keep running.
        float mySpeed = 800;
        float myThisFrameSpeed = mySpeed * Time.deltaTime;

        m_MoveThisFrame = myThisFrameSpeed;

        xPos += myThisFrameSpeed;

        CMapDataManager.Instance.CheckHeroInTorch(xPos, ref m_bIsHeroInTorchArea);

        for (int i = 0; i < m_CalList.Count; i++)
            m_CalList[i].Tick();

        // 카메라 화면 고대로유

        if (xPos > CCameraManager.Instance.Right + 250)
        {
            // Fires once: Calculater is cleared right after, so later frames start no second fade.
            CFadeInAndOutManager.Instance.Show(Vector2.zero,
                                            new Vector2(CCameraManager.Instance.CamWidth, Screen.height),
                                            CFadeInAndOutManager.eType.FADEOUT,
                                            FadeOutEndForBossCallback);
            Calculater = null;
        }
    }

    public void FadeOutEndForBossCallback()
    {
        // boss는 여기서
        if (CMapBuilder.Instance.bIsBossMap == true)
        {
            // Only the leader hides the boss HP bar before moving to the next boss step.
            if(m_bIsFellow == false && CMapBuilder.Instance.bIsBossMap == true)
                CBossHpbar.Instance.Hide();
        }

        CMapBuilder.Instance.GoToBossNextStep();        
    }

    public void DieEndCallback(string name)
    {
        if (m_bIsFellow)
            return;

        // Only the leader fades out after the death animation.
        CFadeInAndOutManager.Instance.Show(Vector2.zero, 
                                            new Vector2(CCameraManager.Instance.CamWidth, Screen.height), 
                                            CFadeInAndOutManager.eType.FADEOUT, 
                                            FadeOutEndAtDieCallback);
    }

    public void FadeOutEndAtDieCallback()
    {
        // A failed regular map sends the player back one map, never below 0; a boss map keeps its
        // index.
        if (CMapBuilder.Instance.bIsBossMap == false)
        {
            // 실패하면 보스 제외...
            CGameInfo.Instance.CurMapIdx--;
            if (CGameInfo.Instance.CurMapIdx < 0)
                CGameInfo.Instance.CurMapIdx = 0;
        }
        if (CMapBuilder.Instance.bIsBossMap == true)
        {
            if (m_bIsFellow == false && CMapBuilder.Instance.bIsBossMap == true)
                CBossHpbar.Instance.Hide();
        }
        CGameManager.Instance.NewGame();
        
    }

    public void OnLeave()
    {
        float mySpeed = 800;
        float myThisFrameSpeed = mySpeed * Time.deltaTime;

        m_MoveThisFrame = myThisFrameSpeed;

        xPos += myThisFrameSpeed;

        CMapDataManager.Instance.CheckHeroInTorch(xPos, ref m_bIsHeroInTorchArea);

        for (int i = 0; i < m_CalList.Count; i++)
            m_CalList[i].Tick();

        // 카메라 화면 고대로유

        if(xPos > CCameraManager.Instance.Right + 250)
        {
            // Same exit as OnLeaveForBoss, but the fade ends in FadeOutEndCallback, which advances
            // the map.
            CFadeInAndOutManager.Instance.Show( Vector2.zero,
                                            new Vector2(CCameraManager.Instance.CamWidth, Screen.height),
                                            CFadeInAndOutManager.eType.FADEOUT, 
                                            FadeOutEndCallback);
            Calculater = null;
        }
    }

    public void OnEntrane()
    {
        // Walks in at 300 units per second and clamps at the screen position; every frame spent
        // there repeats the message until SetState replaces this routine.
        float mySpeed = 300;
        float myThisFrameSpeed = mySpeed * Time.deltaTime;

        xPos += myThisFrameSpeed;

        if (xPos >= m_ScreenPos.x)
        {
            xPos = m_ScreenPos.x;
            CPartyManager.Instance.SendMessage("entranceend");
        }
    }

    public void OnGame()
    {
        CGameInfo aInstance = CGameInfo.Instance;
        float ispeedffect = 1f;

        if (m_bIsSwiching)
            ispeedffect = 1.5f;

        // Speed depends on the super state and is multiplied by 1.5 while switching, so 400 units
        // per second becomes 600.
        float mySpeed = aInstance.GetSpeed(bIsSuper);
        float myThisFrameSpeed = mySpeed * Time.deltaTime * ispeedffect;

        m_MoveThisFrame = myThisFrameSpeed;

        xPos += myThisFrameSpeed;


        CMapDataManager.Instance.CheckHeroInTorch(xPos, ref m_bIsHeroInTorchArea);

        // The camera follows the leader's new position before the timers tick.
        CCameraManager.Instance.Tick(this);

        for (int i = 0; i < m_CalList.Count; i++)
            m_CalList[i].Tick();
    }

    /// <summary>
    /// Follower update. With the hero at 1000 and a gap of 150 the slot is 850; a fellow at 900
    /// moves (speed − 50) × deltaTime left. Once past 850 it is clamped there, faces right, and
    /// both switching flags clear, which ends the tag.
    /// </summary>
    public virtual void Tick(CHero hero)
    {
        if (m_Action == eAction.DIE)
            return;

        float aTargetX = 0;

        //카메라의 움직임과 영웅의 움직임만큼
        aTargetX = hero.xPos - gapWithHero;

        // 그리고 자신의 속도(영웅이 가속일땐 계속 따라간다)
        float itThisFrameSpeed = aTargetX - m_CurPos.x;
        double aMoveSpeed = (CGameInfo.Instance.GetSpeed(bIsSuper) + itThisFrameSpeed) * Time.deltaTime;

        xPos -= (float)aMoveSpeed;

        if (xPos < hero.xPos - gapWithHero)
        {
            xPos = hero.xPos - gapWithHero;
            Direction = eDirection.RIGHT;
            hero.m_bIsSwiching = false;
            m_bIsSwiching = false;
        }
        else if (m_bIsSwiching)
        {
            Direction = eDirection.LEFT;
        }
        m_Hpbar.Pos = 0;

        for (int i = 0; i < m_CalList.Count; i++)
            m_CalList[i].Tick();
    }

    public void FadeOutEndCallback()
    {
        if (CMapBuilder.Instance.bIsBossMap == false)
        {
            CGameInfo.Instance.CurMapIdx++;
            // After advancing, a skip chance may jump further, but only while still behind the
            // highest map reached, and not past it.
            if (CGameInfo.Instance.MaxOpendMapIdx > CGameInfo.Instance.CurMapIdx && Random.Range(0, 100) < CGameInfo.Instance.GetStat(CGameInfo.eStatType.CHAPTERSKIPRATE))
                CGameInfo.Instance.CurMapIdx = System.Math.Min(CGameInfo.Instance.CurMapIdx + (int)CGameInfo.Instance.GetStat(CGameInfo.eStatType.CHAPTERSKIP), CGameInfo.Instance.MaxOpendMapIdx);

            // The opened index only grows, following wherever the player now stands.
            if (CGameInfo.Instance.OpenedMapIdx < CGameInfo.Instance.CurMapIdx)
                CGameInfo.Instance.OpenedMapIdx = CGameInfo.Instance.CurMapIdx;

            // Rewards come only when the plain increment passes the highest map; a skip is capped
            // at that map, so it never earns them. For map 9 (9 % 3 = 0) that is 2 gems, 7 gives 2
            // enhance stones, 8 gives 1 rune.
            if (CGameInfo.Instance.MaxOpendMapIdx < CGameInfo.Instance.CurMapIdx)
            {
                CGameInfo.Instance.MaxOpendMapIdx = CGameInfo.Instance.CurMapIdx;
                int buffer = CGameInfo.Instance.CurMapIdx % 3;
                if(buffer == 0)
                    CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += 2;
                else if (buffer == 1)
                    CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] += 2;
                else if (buffer == 2)
                    CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += 1;
            }


            // Boss journeys and chapter achievements are rechecked after each regular map clear.
            CBossJournyManager.Instance.CheckOpenBossJourney();
            CAchievementManager.Instance.CheckChapter();
        }

        if (CMapBuilder.Instance.bIsBossMap == true)
        {
            if(m_bIsFellow == false && CMapBuilder.Instance.bIsBossMap == true)
                CBossHpbar.Instance.Hide();
        }
        CGameManager.Instance.NewGame();

        
    } 

    /// <summary>
    /// Leader update: does nothing for fellows or a dead hero, runs the current state routine, then
    /// keeps the HP bar shown.
    /// </summary>
    public void Tick()
    {
        if (m_Action == eAction.DIE || m_bIsFellow)
            return;

        if(Calculater != null)
            Calculater();

        m_Hpbar.Pos = 0;

    }

    public void NewGame()
    {
        Action = eAction.RUN;

        m_bIsHeroInTorchArea = false;

        Calculater = null;
        // HP refills from the HP stat, so stat changes take effect at each new game.
        MaxHP = (long)CGameInfo.Instance.GetStat(CGameInfo.eStatType.HP);
        HP = MaxHP;
    }

    public void SetStartPos(Vector2 pos)
    {
        // Only stores the entrance target; the hero does not move.
        m_ScreenPos = pos;
    }

    public void SetDamage(long damage)
    {
        // Zero or negative damage skips the number, revival and auto-switch, but the death check
        // below still runs.
        if(damage > 0)
        {
            Vector2 itemPos = vPos;
            itemPos.y += 100;
            CEffectManager.Instance.CreateMyDamageNumber(itemPos, damage, -200);
            HP -= damage;

            if (HP <= 0)
            {
                // ANGEL revives to full HP only while the shared party cooldown is zero, then sets
                // a cooldown derived from 90; during the cooldown the death check below ends the
                // run.
                if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.ANGEL) != 0)
                {
                    if (CPartyManager.Instance.m_AngleCoolTime == 0)
                    {
                        HP = MaxHP;
                        if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE])
                            m_HpUp.PlayAtZero();
                        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_POTION);

                        CPartyManager.Instance.m_AngleCoolTime = CGameInfo.Instance.GetCoolTime(90);
                    }
                }
                else if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.ANGELCHANGE) != 0)
                {
                    // ANGELCHANGE revives on the same shared cooldown, derived from 120, and also
                    // asks for a party switch whenever one is allowed, even when the revive was on
                    // cooldown.
                    if (CPartyManager.Instance.m_AngleCoolTime == 0)
                    {
                        HP = MaxHP;
                        if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE])
                            m_HpUp.PlayAtZero();
                        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_POTION);

                        CPartyManager.Instance.m_AngleCoolTime = CGameInfo.Instance.GetCoolTime(120);
                    }

                    // 천사의 가호
                    if (CPartyManager.Instance.CanSwitch)
                        CPartyManager.Instance.SetSwitchWithTime(120);
                }
            }
            else if (HP < MaxHP * 0.5 && CGameInfo.Instance.GetStat(CGameInfo.eStatType.AUTOCHANGE) != 0)
            {
                // Still alive but under half HP: AUTOCHANGE asks for a switch, for example at 499
                // HP or less with MaxHP 1000.
                if (CPartyManager.Instance.CanSwitch)
                    CPartyManager.Instance.SetSwitchWithTime(90);
            }
        }

        if (HP <= 0)
        {
            // Runs on every call, so HP at or below zero with no revival makes the party die.
            CPartyManager.Instance.SetDie();
        }
    }


    public override void ColliderEnterTrigger(CDamagedObjAndEffType arg)
    {
        // Collisions are resolved only by the leader and only for objects marked ENEMY; the cast
        // to CEnemyBase relies on that mark.
        if (m_bIsFellow)
            return;

        int aMySpeed = CGameInfo.Instance.GetSpeed(bIsSuper);
        CObjectBase obj = arg.Data.gameObject.GetComponent<CObjectBase>();
        if (obj.m_ObjType != eObjType.ENEMY)
            return;

        double attacDmg = CGameInfo.Instance.GetStat(CGameInfo.eStatType.ATTACK);
        CEnemyBase aEnemy = (CEnemyBase)obj;

        // 치명타율
        bool bisCritical = Random.Range(0, 100) < CGameInfo.Instance.GetStat(CGameInfo.eStatType.CRITICAL);
        // Critical hits use an integer roll from 0 to 99, while one-kill uses a float roll from 0
        // to 100 against its stat.
        bool bisOneKill = CGameInfo.Instance.GetStat(CGameInfo.eStatType.ONEKILL) > Random.Range(0f,100f);

        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_HIT);

        // 원킬
        if (bisOneKill && aEnemy.m_EnemyType == CEnemyBase.eMonsterType.NORMAL)
        {
            COneKillManager.Instance.Show();
            aEnemy.SetOneKill(aMySpeed);

            CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_CRITICAL);
        }
        // 일반
        else
        {
            // Against non-normal enemies a one-kill becomes a critical chunk of max HP, 1% for a
            // super boss and 10% otherwise, and the regular hit still follows.
            if (bisOneKill)
            {
                COneKillManager.Instance.Show();
                CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_CRITICAL);

                if (aEnemy.m_EnemyType == CEnemyBase.eMonsterType.SUPERBOSS)
                {
                    double ahpDmg = aEnemy.MaxHP * 0.01;
                    aEnemy.SetDamage((long)ahpDmg, true, 
                                    (float)(aMySpeed + CGameInfo.Instance.GetStat(CGameInfo.eStatType.POWER)));
                }
                else
                {
                    double ahpDmg = aEnemy.MaxHP * 0.1;
                    aEnemy.SetDamage((long)ahpDmg, true, 
                                    (float)(aMySpeed + CGameInfo.Instance.GetStat(CGameInfo.eStatType.POWER)));
                }
                
            }

            // Recoil: the hero is pushed back by a range that depends on the super state.
            m_CurPos.x -= CGameInfo.Instance.GetAttackBackMoveRange(bIsSuper);

            if(bisCritical)
            {
                // A critical hit adds a percentage of the base attack: attack 200 with CRIDAMAGE
                // 50 deals 300.
                attacDmg += attacDmg * CGameInfo.Instance.GetStat(CGameInfo.eStatType.CRIDAMAGE) / 100;
                CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_CRITICAL);
            }
                
            else
                CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_DAMAGE);

            aEnemy.SetDamage((long)attacDmg, bisCritical, 
                                (float)(aMySpeed + CGameInfo.Instance.GetStat(CGameInfo.eStatType.POWER)));
        }

        // On the one-kill path this adds the base attack without any critical bonus.
        CGameInfo.Instance.TotalDamage += (long)attacDmg;

        // 흡혈
        if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.BLOODSUCKING) > 0)
        {
            // Lifesteal is a share of the attack value, at least 1: 300 damage at 5% heals 15.
            double suckingHp = attacDmg * CGameInfo.Instance.GetStat(CGameInfo.eStatType.BLOODSUCKING) / 100;

            if (suckingHp < 1)
                suckingHp = 1;

            HP += (int)suckingHp;

            Vector2 suckingPos = m_CurPos;
            suckingPos.y += 100;
            suckingPos.x += 70;
            CEffectManager.Instance.CreateDamageNumber(suckingPos, (long)suckingHp, 
                                                        CDamageNumber.eDamageType.BLOODSUCKING);

            m_HpUp.PlayAtZero();
        }

        // 피격
        long aEnemyDamage = aEnemy.AttackDamage;
        // Agility is halved against a boss and quartered against a super boss. A hit lands when
        // the 0 to 99 roll exceeds it, so agility 40 against a boss (20) lets rolls 21 to 99
        // through.
        int itsAgil = (int)CGameInfo.Instance.GetStat(CGameInfo.eStatType.AGILITY);

        if (aEnemy.m_EnemyType == CEnemyBase.eMonsterType.BOSS)
        {
            itsAgil = itsAgil >> 1;
        }
        else if (aEnemy.m_EnemyType == CEnemyBase.eMonsterType.SUPERBOSS)
        {
            itsAgil = itsAgil >> 2;
        }

        if (UnityEngine.Random.Range(0, 100) > itsAgil)
        {
            if (aEnemyDamage == 0)
            { 
                // An enemy with zero damage still calls SetDamage(0), which only runs the death
                // check.
                SetDamage(0);
            }
            else
            {
                // Defence is a flat subtraction, and any result at or below zero becomes 10.
                double aDamage = aEnemyDamage - CGameInfo.Instance.GetStat(CGameInfo.eStatType.DEFENCE);

                if (aDamage <= 0)
                    aDamage = 10;

                // Block chance halves against non-normal enemies. A block removes BLOCKEFFECT
                // percent: 400 damage at 25% shows 100 and leaves 300.
                int itBlock = (int)CGameInfo.Instance.GetStat(CGameInfo.eStatType.BLOCK);

                if (aEnemy.m_EnemyType != CEnemyBase.eMonsterType.NORMAL)
                    itBlock = itBlock >> 1;

                if (UnityEngine.Random.Range(0, 100) < itBlock)
                {
                    Vector2 itemPos = m_CurPos;
                    itemPos.y += 90;
                    double _reflectValue = aDamage * CGameInfo.Instance.GetStat(CGameInfo.eStatType.BLOCKEFFECT) / 100;

                    if (_reflectValue > 0.0)
                    {
                        CEffectManager.Instance.CreateAniEffect(itemPos, "block");
                    }
                    CEffectManager.Instance.CreateDamageNumber(itemPos, (long)_reflectValue, 
                                                                CDamageNumber.eDamageType.BLOCK);

                    aDamage -= _reflectValue;

                }

                // Super keeps 30% of the rest, truncated: 300 becomes 90.
                if (bIsSuper)
                    aDamage = (int)(aDamage * 0.3f);

                if (!bisOneKill)
                {
                    Vector2 itemPos = m_CurPos;
                    itemPos.y += 50;
                    itemPos.x += 35;
                    if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.THORNS) > 0)
                    {
                        // Thorns deal a percent of the enemy's max HP, halved for a boss and cut
                        // to a tenth for a super boss, at least 1; at 5%, a normal enemy with
                        // 10000 max HP takes 500. Skipped when the one-kill roll hit.
                        double _reflectValue = aEnemy.MaxHP * CGameInfo.Instance.GetStat(CGameInfo.eStatType.THORNS) / 100;

                        if (aEnemy.m_EnemyType == CEnemyBase.eMonsterType.BOSS)
                        {
                             _reflectValue *= 0.5;
                        }
                        else if (aEnemy.m_EnemyType == CEnemyBase.eMonsterType.SUPERBOSS)
                        {
                             _reflectValue *= 0.1f;
                        }

                        if (_reflectValue < 1)
                            _reflectValue = 1;

                        CEffectManager.Instance.CreateDamageNumber(itemPos, (long)_reflectValue, 
                                                                    CDamageNumber.eDamageType.THORNS);

                        aEnemy.SetDamage((long)_reflectValue);
                    }
                }

                // With SHAREDAMAGE the party manager receives the damage instead of this hero.
                if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.SHAREDAMAGE) != 0)
                {
                    CPartyManager.Instance.SetDamageShare((long)aDamage);
                }
                else
                    SetDamage((long)aDamage);
            }
        }
        else
        {
            Vector2 itemPos = m_CurPos;
            itemPos.y += 70;
            CEffectManager.Instance.CreateAniEffect(itemPos, "dodge");         
        }


        // 코인탈취
        if (CGameInfo.Instance.GetStat(CGameInfo.eStatType.GOLDSTEAL) > 0)
        {
            // Gold steal pays a percentage of the enemy coin value, truncated to int and launched
            // at the hero's speed.
            double _reflectValue = CEnemyBase.GetHaveCoin() * CGameInfo.Instance.GetStat(CGameInfo.eStatType.GOLDSTEAL) / 100;
            CGoodsManager.Instance.CreateCoin(vPos, (int)_reflectValue, aMySpeed);
        }
    }

    void AniEndCallback(string name)
    {
    }

    public void StartTag()
    {
        // Starts a tag: the leader faces right and speeds up in OnGame, and the fellow turns left
        // to walk back to its slot; Tick(CHero) clears the flag.
        m_bIsSwiching = true;

        if (m_bIsFellow)
            Direction = eDirection.LEFT;
        else
            Direction = eDirection.RIGHT;
    }

    public void SuperPowerEndCallback()
    {
        // Hides the bar, stops the aura, zeroes the timer and resets animation speed; called by
        // the timer, victory and failure.
        m_SuperBar.Hide();
        m_SuperPower.Stop();
        m_CalList[0].Reset();

        CPartyManager.Instance.SetAnimSpeed();
    }

    public virtual void SuperPotionUse()
    {
        if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE])
            m_SuperPower.PlayAtZero();

        // Restarting the timer from the stat also refills it when the hero is already super.
        m_CalList[0].Start();

        // Trail coroutine keeps restarting itself every 0.1 seconds while super lasts; a chain
        // left from an earlier potion is stopped first, so only one runs.
        StopCoroutine("SuperRunEndCallback");
        StartCoroutine("SuperRunEndCallback");

        CPartyManager.Instance.SetAnimSpeed();

        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_POTION);

    }

    public void PotionUse()
    {
        // Heals 30% of max HP scaled by POTIONEFFICIENCY percent: MaxHP 1000 at 100 heals 300,
        // then clamps to MaxHP.
        double potion = CGameInfo.Instance.GetStat(CGameInfo.eStatType.POTIONEFFICIENCY);
        if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE])
            m_HpUp.PlayAtZero();
        HP += (long)(MaxHP * 0.3 * potion / 100);

        if (HP > MaxHP)
            HP = MaxHP;

        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_POTION);
    }

    /// <summary>
    /// Empty here; CFellow overrides it to apply its info.
    /// </summary>
    public virtual void SetData(CFellowInfo info)
    {
        
    }

    /// <summary>
    /// Routes an effect's end to its handler; only the super power has one.
    /// </summary>
    public void OnCalEnd(CHeroCal.eType type)
    {
        switch (type)
        {
            case CHeroCal.eType.SUPERPOWER:
                SuperPowerEndCallback();
                break;
            default:
                break;
        }
    }

    IEnumerator SuperRunEndCallback()
    {
        // The particle is skipped on ticks when the action is not RUN, and the chain ends on the
        // first tick after super runs out.
        yield return new WaitForSeconds(0.1f);

        if (Action == eAction.RUN)
        { 
            Vector2 itemPos = m_CurPos;
            itemPos.y += 70;
            CEffectManager.Instance.CreateParticleEffect(itemPos, "superruneffect");
        }

        if (bIsSuper)
            StartCoroutine("SuperRunEndCallback");
    }

}
