/*
 * Runs a two-member party (a hero at index 0 and a fellow at index 1) plus an optional pet, all
 * built from data held in CGameInfo. Init creates both members and then calls SetPartyData, which
 * picks the leader and applies costumes, fellow data and pet data. m_LeaderIdx decides which
 * member leads; the other is always at 1 - m_LeaderIdx. Each frame Update ticks the leader alone
 * and the follower against the leader. A switch swaps the two roles and starts a cooldown that
 * Update counts down; the switch button stays disabled while it runs. Game-phase events arrive as
 * strings through SendMessage and set the state of both members. Init must run before Update or
 * any call that indexes m_Heros, because the list is empty and m_LeaderIdx is -1 until then.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CPartyManager : MonoBehaviour
{
    #region singletone
    public static CPartyManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("PartyManager").GetComponent<CPartyManager>();
            }
            return m_Instance;
        }
    }
	/// <summary>
	/// Filled on the first Instance access by looking up the "PartyManager" object, then reused.
	/// </summary>
	private static CPartyManager	m_Instance					= null;
    #endregion
    /// <summary>
    /// Stays -1 until SetPartyData calls SetLeader(0); after that it is 0 or 1, and 1 - m_LeaderIdx
    /// gives the follower's index.
    /// </summary>
    int m_LeaderIdx = -1;
	public GameObject m_HeroMarkPrefab				= null;
	private CPet m_Pet								= null;

    /// <summary>
    /// After Init it holds exactly two members: the CHero at 0 and the CFellow at 1. The CFellow is
    /// stored as a CHero, so it must derive from CHero.
    /// </summary>
    List<CHero> m_Heros = new List<CHero>();

    /// <summary>
    /// The switch button is re-enabled only when no switch cooldown is running. The fellow data
    /// always goes to index 1, whichever member leads.
    /// </summary>
    public void SetFellow(CFellowInfo info)
    {
        if (m_SwitchDealyTime == 0)
        {
            m_SwitchBtn.interactable = true;
        }
        m_Heros[1].SetData(info);
    }
	public void Init()
	{
        // Each member gets its own child GameObject and an animation clip manager preloaded from
        // the shared "chr" data and image folders.
        for (int i = 0; i < 2; ++i)
        {
            GameObject newHero = new GameObject();
            newHero.transform.SetParent(gameObject.transform);
            CAniClipManager newAni = newHero.AddComponent<CAniClipManager>();
            newAni.PreInstallEX("Mobs/Datas/chr", "Mobs/Images/chr");
            if (i == 0)
            {
                CHero hero = newHero.AddComponent<CHero>();
                hero.Initialize();
                m_Heros.Add(hero);
                newHero.name = "hero";
            }
            else
            {
                CFellow fellow = newHero.AddComponent<CFellow>();
                fellow.Initialize();
                m_Heros.Add(fellow);
                newHero.name = "fellow";
            }
        }

		// The mark is parented to m_Heros[0], so it stays on the hero even while the fellow leads.
		GameObject heroMark = Instantiate(m_HeroMarkPrefab);
		heroMark.transform.SetParent(m_Heros[0].transform);
		heroMark.transform.localPosition = new Vector3(10f, 50f);
		heroMark.GetComponent<ParticleSystem>().Play();
        SetPartyData();
    }
    /// <summary>
    /// SetLeader(0) runs first, so draw order and the fellow flags are set before any data is
    /// applied. It also resets the leader to the hero if the fellow was leading.
    /// </summary>
    public void SetPartyData()
    {
        SetLeader(0);
        // An equipped first ring with its costume shown wins over gear. Its set index comes from
        // the "setidx" column of the ACCESORRY sheet row keyed by the ring's m_Idx.
        if(CGameInfo.Instance.m_RingList.Count != 0 && CGameInfo.Instance.m_RingList[0].m_bIsEquiped && CGameInfo.Instance.m_RingList[0].m_bIsShowCostume)
        {
            SetCostumeAll(CResourceManager.Instance["ACCESORRY"].ToInt(CGameInfo.Instance.m_RingList[0].m_Idx.ToString(), "setidx"));
        }
        else
        {
            for (int i = 0; i < (int)CGearInfo.eGearType.GEAR_TYPE_END; ++i)
            {
                // Only the first entry of each gear type's list is used, and only when it is
                // equipped.
                if (CGameInfo.Instance.m_GearList[i].Count == 0) continue;
                if (!CGameInfo.Instance.m_GearList[i][0].m_bIsEquiped) continue;
                SetCostume(CGameInfo.Instance.m_GearList[i][0]);
            }
        }
        // Only the first fellow and the first pet in their lists are considered, and each only
        // when equipped.
        if (CGameInfo.Instance.m_FellowList.Count > 0 && CGameInfo.Instance.m_FellowList[0].m_bIsEquiped)
        {
            SetFellow(CGameInfo.Instance.m_FellowList[0]);
        }
        if (CGameInfo.Instance.m_PetList.Count > 0 && CGameInfo.Instance.m_PetList[0].m_bIsEquiped)
        {
            SetPet(CGameInfo.Instance.m_PetList[0]);
        }
    }
    /// <summary>
    /// Every member receives the full damage value; it is not divided between them.
    /// </summary>
    public void SetDamageShare(long damage)
    {
        for (int i = 0; i < m_Heros.Count; ++i)
        {
            m_Heros[i].SetDamage(damage);
        }
    }
    #region customizing

    public void NewGame()
    {
        for (int i = 0; i < m_Heros.Count; ++i)
        {
            // The start X is half the camera width minus 100, and the follower starts 150 further
            // left. Example: CamWidth 720 gives 260 for the leader and 110 for the follower.
            float startPosX = CCameraManager.Instance.CamWidth / 2 - 100;
            if (i != m_LeaderIdx)
            {
                startPosX -= 150;
            }
            m_Heros[i].SetStartPos(new Vector2(startPosX, CGameManager.AnchorPosY));
            m_Heros[i].NewGame();
        }
        // After the start positions are set, the current positions are moved to -200 and -350,
        // which keeps the same 150 gap. This needs m_LeaderIdx to be 0 or 1.
        m_Heros[m_LeaderIdx].vPos = new Vector2(-200, CGameManager.AnchorPosY);
        m_Heros[1 - m_LeaderIdx].vPos = new Vector2(-350, CGameManager.AnchorPosY);

        if (m_Pet != null)
        {
            m_Pet.NewGame();
        }
    }
    /// <summary>
    /// Does nothing when the index already leads. Otherwise the leader draws on order 1 above the
    /// follower on 0, and m_bIsFellow is set only on the follower.
    /// </summary>
    public void SetLeader(int leader)
    {
        if (m_LeaderIdx == leader) return;
        else m_LeaderIdx = leader;

        m_Heros[m_LeaderIdx].m_Anim.SetOrder(1);
        m_Heros[1 - m_LeaderIdx].m_Anim.SetOrder(0);
        m_Heros[m_LeaderIdx].m_bIsFellow = false;
        m_Heros[1 - m_LeaderIdx].m_bIsFellow = true;
    }
	#endregion

	#region unity callback
	void Start()
	{
	}


    /// <summary>
    /// There are three cases. With no pet, one is created gapWithHero to the left of the leader.
    /// With a different pet index, the old pet is destroyed and recreated at the same position and
    /// facing. With only a different effect type, the effect is reapplied. SetData runs in every
    /// case.
    /// </summary>
    public void SetPet(CPetInfo pet)
    {
        CHero leader = GetLeader();
        if (m_Pet == null)
        {
            m_Pet = CPet.CreatePet(pet.m_Idx);
            m_Pet.m_Anim.SetFxExceptPart("effect",pet.m_FxType,true);
            m_Pet.vPos = new Vector2(leader.xPos - CPet.gapWithHero, leader.yPos);
        }
        else if (m_Pet.m_Data.m_Idx != pet.m_Idx)
        {
            Vector2 oldPos = m_Pet.vPos;
            CObjectBase.eDirection oldDirection = m_Pet.Direction;
            // The particle is set back to NORMAL before the old object is destroyed, and the
            // destroy happens at once, before the new pet is created.
            m_Pet.SetParticle(CGameInfo.eGrade.NORMAL);
            DestroyImmediate(m_Pet.gameObject);
            m_Pet = CPet.CreatePet(pet.m_Idx);
            m_Pet.m_Anim.SetFxExceptPart("effect", pet.m_FxType, true);
            m_Pet.vPos = oldPos;
            m_Pet.Direction = oldDirection;
        }
        else if (m_Pet.m_Data.m_FxType != pet.m_FxType)
        {
            m_Pet.m_Anim.SetFxExceptPart("effect", pet.m_FxType, true);
        }
        m_Pet.SetData(pet);
    }

	void Update()
	{
        // The angle cooldown only counts down to zero here, clamped so it never goes negative.
        if (m_AngleCoolTime != 0)
        {
            m_AngleCoolTime -= Time.deltaTime;
            if (m_AngleCoolTime <= 0)
            {
                m_AngleCoolTime = 0;
            }
        }
        // The switch countdown re-enables the button and hides the texts once it reaches zero. The
        // texts show the truncated seconds: 3.7 shows "3".
        if (m_SwitchDealyTime != 0)
        {
            m_SwitchDealyTime -= Time.deltaTime;
            if (m_SwitchDealyTime <= 0)
            {
                m_SwitchDealyTime = 0;
                m_SwitchBtn.interactable = true;
                for (int i = 0; i < m_DealyTimeText.Length; ++i)
                {
                    m_DealyTimeText[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < m_DealyTimeText.Length; ++i)
            {
                m_DealyTimeText[i].text = ((int)m_SwitchDealyTime).ToString();
            }
        }

        // The follower's Tick takes the leader, so the leader must tick first within the same
        // frame.
        m_Heros[m_LeaderIdx].Tick();
        m_Heros[1 - m_LeaderIdx].Tick(m_Heros[m_LeaderIdx]);
        if (m_Pet != null)
        {
            m_Pet.Tick();
        }
    }
	#endregion

	public CHero GetLeader()
    {
        // Returns null before Init has filled the list.
        if(m_Heros.Count == 0)
            return null;
        return m_Heros[m_LeaderIdx];
    }
    /// <summary>
    /// Applies the same per-gear costumes as SetPartyData, without checking the ring.
    /// </summary>
    public void SetHeroCostumeDefault()
    {
        for (int i = 0; i < (int)CGearInfo.eGearType.GEAR_TYPE_END; ++i)
        {
            if (CGameInfo.Instance.m_GearList[i].Count == 0) continue;
            if (!CGameInfo.Instance.m_GearList[i][0].m_bIsEquiped) continue;
            SetCostume(CGameInfo.Instance.m_GearList[i][0]);
        }
    }

    /// <summary>
    /// All costume calls target m_Heros[0], the hero, whichever member currently leads.
    /// </summary>
    public void SetCostumeAll(int idx)
    {
        m_Heros[0].SetCostumeAll(idx);
        CGameInfo.Instance.SetHead();
    }

    public void SetCostume(CGearInfo.eGearType type, int idx)
    {
        m_Heros[0].SetCostume(type, idx);
    }

	public void SetCostume(CGearInfo gear)
	{
        m_Heros[0].SetCostume(gear.m_Type, gear.CostumeIdx);
        CGameInfo.Instance.SetHead();
	}

	/// <summary>
	/// String events drive the phase states of both members. Any argument not listed here is
	/// ignored.
	/// </summary>
	public void SendMessage(string arg, params float[] values)
	{
		if (arg == "entranceend")
		{
            for (int i = 0; i < 2; ++i)
            {
			    m_Heros[i].SetState(CHero.eStatus.ONGAME);
            }
		}
		else if (arg == "tickend")
		{
            // "tickend" expects values[0] to be the leader's X, and puts the follower 150 to the
            // left of it.
            m_Heros[1-m_LeaderIdx].xPos = values[0] - 150;
		}
		else if (arg == "startentrance")
		{
            // Super power ends on both members, but only the leader enters the entrance state.
            for (int i = 0; i < 2; ++i)
            {
                m_Heros[i].SuperPowerEndCallback();
            }
            m_Heros[m_LeaderIdx].SetState(CHero.eStatus.ENTRANDE);
		}
		else if (arg == "gameclear")
		{
            for (int i = 0; i < 2; ++i)
            {
			    m_Heros[i].SetState(CHero.eStatus.VICTORY);
            }
		}
		else if (arg == "victoryend")
		{
			for (int i = 0; i < 2; ++i)
			{
				m_Heros[i].SetState(CHero.eStatus.LEAVE);
			}
		}
		else if (arg == "startbossprogress")
		{
			for (int i = 0; i < 2; ++i)
			{
				m_Heros[i].SetState(CHero.eStatus.LEAVEFORBOSS);
			}
		}
        else if (arg == "startbossexitprogress")
        {
            for (int i = 0; i < 2; ++i)
            {
                m_Heros[i].SetState(CHero.eStatus.LEAVE);
            }
        }
	}

    public Button m_SwitchBtn               = null;
    /// <summary>
    /// Seconds left on the switch cooldown; 0 means no cooldown is running.
    /// </summary>
    public float m_SwitchDealyTime =0;
    public Text[] m_DealyTimeText;
    public float m_AngleCoolTime = 0;
    
    /// <summary>
    /// Ignored while the cooldown runs or while the leader is not ONGAME. The base of 60 is cut by
    /// the COOLTIME stat as a percent, so a stat of 25 gives 60 - 1500/100 = 45.
    /// </summary>
    public void SetSwithHero()
    {
        CHero leader = GetLeader();
        if (!m_SwitchBtn.interactable || leader.m_Status != CHero.eStatus.ONGAME)
        {
            return;
        }
        double time = 60 - 60 * CGameInfo.Instance.GetStat(CGameInfo.eStatType.COOLTIME) / 100;
        
        SetSwitchWithTime((float)time);
        CGameInfo.Instance.SetHeroStat();
    }

    public void SuperPotionUse()
    {
        for (int i = 0; i < m_Heros.Count; ++i)
        {
            m_Heros[i].SuperPotionUse();
        }
    }

    public void PotionUse()
    {
        for (int i = 0; i < m_Heros.Count; ++i)
        {
            m_Heros[i].PotionUse();
        }
    }

    /// <summary>
    /// False exactly while the switch button is non-interactable, which includes the whole
    /// cooldown.
    /// </summary>
    public bool CanSwitch
    {
        get
        {
            return m_SwitchBtn.interactable; ;
        }
    }

    public void SetDie()
    {
        for (int i = 0; i < 2; ++i)
        {
            m_Heros[i].SetState(CHero.eStatus.FAIL);
        }
    }

    /// <summary>
    /// The leader flips before StartTag, so both members start the tag in their new roles.
    /// </summary>
    public void SetSwitchWithTime(float time)
    {
        m_SwitchBtn.interactable = false;
        for (int i = 0; i < m_DealyTimeText.Length; ++i)
        {
            m_DealyTimeText[i].gameObject.SetActive(true);
        }
        // GetCoolTime can change the passed time further before Update starts counting it down.
        m_SwitchDealyTime = CGameInfo.Instance.GetCoolTime(time);

        CCameraManager.Instance.StartMove(0);

        SetLeader(1 - m_LeaderIdx);
        for (int i = 0; i < 2; ++i)
        {
            m_Heros[i].StartTag();
        }
    }
    
    public void SetAnimSpeed(int speed)
    {
        for (int i = 0; i < 2; ++i)
        {
            m_Heros[i].m_Anim.SetSpeed(speed);
        }
        if (m_Pet != null)
        {
            m_Pet.m_Anim.SetSpeed(speed);
        }
    }

    /// <summary>
    /// The speed follows the current leader's super flag and is applied to both members and the
    /// pet.
    /// </summary>
    public void SetAnimSpeed()
    {
        CHero leader = GetLeader();
        int speed = GetAniSpeed(leader.bIsSuper);
        for (int i = 0; i < 2; ++i)
        {
            m_Heros[i].m_Anim.SetSpeed(speed);
        }
        if (m_Pet != null)
        {
            m_Pet.m_Anim.SetSpeed(speed);
        }
    }

    /// <summary>
    /// The SPEED stat is divided by 10, doubled in super mode, then capped at 60. Example: a stat
    /// of 450 gives 45, which super raises to 90, which the cap brings down to 60.
    /// </summary>
    int GetAniSpeed(bool bissuper)
    {
        int speed = (int)(CGameInfo.Instance.GetStat(CGameInfo.eStatType.SPEED)/10);
        if (bissuper)
        {
            speed *= 2;
        }
        if (speed > 60)
        {
            speed = 60;
        }
        return speed;
    }
}
