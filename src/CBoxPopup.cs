/*
 * Shows a gear reward in a popup. ShowBox(gear) uses the gear it is given. Show() and
 * ShowBox(type) build a new gear, of a random type or the given one, graded EPIC or sometimes
 * UNIQUE, at level MaxOpendMapIdx + 1. Every path stores the gear in m_GearInfo, then calls
 * SetData to add it to the inventory and fill the labels, then calls base.Show. Both buttons hide
 * the popup and clear m_GearInfo. The equip button also equips the gear and recomputes hero stats.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CBoxPopup : CPopupBase
{
	public Text m_NameLabel;
	public Text[] m_LeftLabel;
	public Text m_SpeclalLabel;
	public Image[] m_Icons;

	private CGearInfo m_GearInfo;

	// Use this for initialization
	void Start()
	{

	}

	public override void ShowBox(CGearInfo gear)
	{
		m_GearInfo = gear;
		SetData();
		base.Show();
	}

	public override void Show()
	{
		CGameInfo.eGrade grade = CGameInfo.eGrade.EPIC;

		// Random.Range(0, 10000) returns 0..9999, so UNIQUE comes up with a chance of UniqueChance
		// out of 10000. Otherwise the grade stays EPIC.
		if (Random.Range(0, 10000) < CConstValues.UniqueChance)
		{
			grade = CGameInfo.eGrade.UNIQUE;
        }

		// The integer Random.Range excludes its upper bound, so every type below GEAR_TYPE_END can
		// be drawn.
		m_GearInfo = CItemFactory.CreateItem((CGearInfo.eGearType)Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END), grade, CGameInfo.Instance.MaxOpendMapIdx + 1);
		SetData();
		base.Show();
	}

	public void OnOkBtnClick()
	{
		Hide();
		m_GearInfo = null;
	}

	public void OnEquipBtnClick()
	{
		CGameInfo.Instance.EquipItem(m_GearInfo);
		Hide();
		m_GearInfo = null;
		// Stats are recomputed only after the equip, so they include the new gear.
		CGameInfo.Instance.SetHeroStat();
	}
	
	public void SetData()
	{
		// Each call adds m_GearInfo to the inventory before anything is displayed, so calling
		// SetData twice for one gear adds it twice.
		CGameInfo.Instance.AddGear(m_GearInfo, true);

		m_NameLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetGearName(m_GearInfo), m_GearInfo.m_Grade);
		for (int i = 0; i < m_Icons.Length; i++)
		{
			// Only the icon whose index equals the gear type is shown. m_Icons must therefore be
			// ordered like eGearType.
			if (i == (int)m_GearInfo.m_Type)
			{
				m_Icons[i].overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(m_GearInfo));
				m_Icons[i].gameObject.SetActive(true);
            }
			else
			{
				m_Icons[i].gameObject.SetActive(false);
			}
		}
		m_SpeclalLabel.text = CDataManager.GetNameWithGrade(m_GearInfo.GetSubOptionStr(), m_GearInfo.m_Grade);

		List<string> spellStrs = CDataManager.GetSpellString(m_GearInfo);

		// Labels past the spell count are hidden. For example, with 5 labels and 3 strings, labels
		// 0-2 get text and 3-4 are hidden. spellStrs.Count must not exceed m_LeftLabel.Length.
		for (int i = 0; i < m_LeftLabel.Length; i++)
			m_LeftLabel[i].gameObject.SetActive(i < spellStrs.Count);

		for (int i = 0; i < spellStrs.Count; i++)
		{
			m_LeftLabel[i].text = spellStrs[i];
		}

		// NORMAL gear has no sub option line, so its special label is hidden.
		m_SpeclalLabel.gameObject.SetActive(m_GearInfo.m_Grade != CGameInfo.eGrade.NORMAL);
	}

	public override void ShowBox(CGearInfo.eGearType type)
	{
		CGameInfo.eGrade grade = CGameInfo.eGrade.EPIC;

		if (Random.Range(0, 10000) < CConstValues.UniqueChance)
		{
			grade = CGameInfo.eGrade.UNIQUE;
		}

		m_GearInfo = CItemFactory.CreateItem(type, grade, CGameInfo.Instance.MaxOpendMapIdx + 1);
		SetData();
		base.Show();
	}
}
