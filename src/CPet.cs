/*
 * A pet that trails the party leader at a fixed gap of gapWithHero units. CreatePet builds it from
 * the "pet" resource table, Tick keeps it beside the leader, and SetData or SetParticle attaches a
 * grade aura for EPIC and UNIQUE pets. Awake calls Init, so the animation component is cached
 * before Start plays clip 1 on repeat.
 */
using UnityEngine;

public class CPet : CObjectBase
{
    public static float gapWithHero = 65f;

    public CPetInfo m_Data;
    public CHeroParticle m_Particle;

    public void Awake()
    {
        Init();
    }
	// Use this for initialization
	void Start () {
        m_Anim.Play( 1 , CAniClipManager.RepeatType.REPEAT_FOREAVER , (System.Action<string>)null );
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// The CAniClipManager is added before CPet. CPet's Awake runs when it is added and calls Init,
    /// which looks that component up.
    /// </summary>
    static public CPet CreatePet( int idx )
    {
        GameObject partyManagerGameObj = GameObject.Find("PartyManager");
        
        string filename = CResourceManager.Instance["pet"][idx.ToString(), "filename"];

        GameObject petGameObj = new GameObject();
        petGameObj.transform.SetParent(partyManagerGameObj.transform);

        CAniClipManager am = petGameObj.AddComponent<CAniClipManager>();
        am.PreInstallEX("Pets/" + filename + "/" + filename , "Pets/" + filename , LayerMask.NameToLayer("tile") , "pet" , 0 , string.Empty , true );

        CPet petBaseObj = petGameObj.AddComponent<CPet>();
        petBaseObj.name = filename;
        return petBaseObj;
    }

    public void Tick()
    {
        CHero hero = CPartyManager.Instance.GetLeader();
        float distx = 0f;

        distx = hero.xPos - gapWithHero;

        // The step is subtracted from x, and any position left of the target is snapped back onto
        // it. For example, with speed 400 and the pet already on target, the step is 400*dt, which
        // overshoots left and is snapped back, with the pet facing right.
        float distToTarget = distx - m_CurPos.x;

        float petSpeed = (float)(CGameInfo.Instance.GetStat( CGameInfo.eStatType.SPEED ) + distToTarget);

        float movestep = petSpeed * Time.deltaTime;

        xPos -= movestep;

        if (xPos < hero.xPos - gapWithHero)
        {
            xPos = hero.xPos - gapWithHero;
            Direction = eDirection.RIGHT;
        }
    }

    public void SetData(CPetInfo pet)
    {
        // SetParticle runs before m_Data is replaced, so it compares against the previous grade
        // and skips the rebuild when the grade is unchanged.
        SetParticle(pet.m_Grade);
        m_Data = pet;
    }

    public void SetParticle(CGameInfo.eGrade grade)
    {
        if (m_Data == null || m_Data.m_Grade != grade)
        {
            if (m_Particle != null)
            {
                // The old particle is moved under EffectManager before stopping, so it is no
                // longer attached to this pet.
                m_Particle.gameObject.transform.SetParent(GameObject.Find("EffectManager").transform);
                m_Particle.Stop();
            }

            // EPIC uses the "petrare" effect and UNIQUE uses "petepic". Both are parented to the
            // pet, so they follow it.
            if (grade == CGameInfo.eGrade.EPIC)
            {
                m_Particle = CEffectManager.Instance.CreateParticleEffectAndReturn(vPos, "petrare");
                m_Particle.transform.SetParent(transform);
                m_Particle.PlayAtZero();
            }
            else if (grade == CGameInfo.eGrade.UNIQUE)
            {
                m_Particle = CEffectManager.Instance.CreateParticleEffectAndReturn(vPos, "petepic");
                m_Particle.transform.SetParent(transform);
                m_Particle.PlayAtZero();
            }
        }

    }

    public void NewGame()
    {
        CHero hero = CPartyManager.Instance.GetLeader();
        // Places the pet on its follow target at the leader's height, where Tick keeps it.
        vPos = new Vector2(hero.xPos - gapWithHero, hero.yPos); // this -65 is the distance between a pet and a leader
    }
}
