/*
 * Drives the timed skill toggles. Each slot i has a toggle, a countdown label and a remaining time
 * in CGameInfo, indexed by eNewSkill i. Update drains the time of every slot in use. The click
 * handlers copy toggle state into m_bIsNewSkillUsing and recompute hero stats. Both UI arrays need
 * at least as many entries as m_bIsNewSkillUsing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNewSkillManager : MonoBehaviour {

	public Toggle[] m_Toogles;
	public Text[] m_TimeTexts;

	static CNewSkillManager m_Instance;
	public static CNewSkillManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
                // Found once by the scene object name "newskill", then cached.
                m_Instance = GameObject.Find("newskill").GetComponent<CNewSkillManager>();
            }
			return m_Instance;
		}
	}

	public void Init()
	{
		for (int i = 0; i < CGameInfo.Instance.m_bIsNewSkillUsing.Length; i++)
		{
			// A toggle shows on only if its slot is in use and has time left; with zero time it
			// also becomes non-interactable.
			m_Toogles[i].isOn = CGameInfo.Instance.m_bIsNewSkillUsing[i] && !(CGameInfo.Instance[(CGameInfo.eNewSkill)i] == 0);
			m_TimeTexts[i].text = ((int)CGameInfo.Instance[(CGameInfo.eNewSkill)i]).ToString();
			m_Toogles[i].interactable = !(CGameInfo.Instance[(CGameInfo.eNewSkill)i] == 0);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < CGameInfo.Instance.m_bIsNewSkillUsing.Length; i++)
		{
			if (CGameInfo.Instance.m_bIsNewSkillUsing[i])
			{
				if(CGameInfo.Instance[(CGameInfo.eNewSkill)i] == 0)
				{
					continue;
				}
				// Time drains by frame delta only while the slot is in use, and slots at exactly 0
				// are skipped.
				CGameInfo.Instance[(CGameInfo.eNewSkill)i] -= Time.deltaTime; 
				if(CGameInfo.Instance[(CGameInfo.eNewSkill)i] <= 0)
				{
					// Overshoot below zero is clamped to 0, and the toggle is switched off and
					// locked; m_bIsNewSkillUsing is left unchanged.
					CGameInfo.Instance[(CGameInfo.eNewSkill)i] = 0;
					m_Toogles[i].isOn = false;
					m_Toogles[i].interactable = false;
				}

					// Shows whole seconds, truncated: 12.8 left reads "12".
					m_TimeTexts[i].text = ((int)CGameInfo.Instance[(CGameInfo.eNewSkill)i]).ToString();
				
			}
		}
	}

	public void Invalidate()
	{
		for (int i = 0; i < CGameInfo.Instance.m_bIsNewSkillUsing.Length; i++)
		{
			m_Toogles[i].isOn = CGameInfo.Instance.m_bIsNewSkillUsing[i] && !(CGameInfo.Instance[(CGameInfo.eNewSkill)i] == 0);
			m_TimeTexts[i].text = ((int)CGameInfo.Instance[(CGameInfo.eNewSkill)i]).ToString();
			m_Toogles[i].interactable = !(CGameInfo.Instance[(CGameInfo.eNewSkill)i] == 0);
		}
	}

	
	public void OnSkill1Click()
	{
		// Handlers 1 to 5 differ only in slot index 0 to 4; a click on a toggle with no time left
		// is ignored.
		int idx = 0;
		if (m_Toogles[idx].interactable == false)
			return;
		
		CGameInfo.Instance.m_bIsNewSkillUsing[idx] = m_Toogles[idx].isOn;
		CGameInfo.Instance.SetHeroStat();
	}
	
	public void OnSkill2Click()
	{
        int idx = 1;
        if (m_Toogles[idx].interactable == false)
            return;
        
        CGameInfo.Instance.m_bIsNewSkillUsing[idx] = m_Toogles[idx].isOn;
		CGameInfo.Instance.SetHeroStat();
	}
	
	public void OnSkill3Click()
	{
        int idx = 2;
        if (m_Toogles[idx].interactable == false)
            return;
        
        CGameInfo.Instance.m_bIsNewSkillUsing[idx] = m_Toogles[idx].isOn;
		CGameInfo.Instance.SetHeroStat();
	}
	
	public void OnSkill4Click()
	{
        int idx = 3;
        if (m_Toogles[idx].interactable == false)
            return;
        
        CGameInfo.Instance.m_bIsNewSkillUsing[idx] = m_Toogles[idx].isOn;
		CGameInfo.Instance.SetHeroStat();
	}
	
	public void OnSkill5Click()
	{
        int idx = 4;
        if (m_Toogles[idx].interactable == false)
            return;
        
        CGameInfo.Instance.m_bIsNewSkillUsing[idx] = m_Toogles[idx].isOn;
		CGameInfo.Instance.SetHeroStat();
	}
}
