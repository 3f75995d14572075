/*
 * One row of the ring list. SetData binds a ring, and Invalidate draws its name, icon, stat lines,
 * lock and equip state. Invalidate skips redrawing when it gets the same ring object as last time,
 * so handlers that change a bound ring in place call InvalidateAlways. Breaking, equipping and the
 * costume toggle write to shared game state, then refresh the equip page.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class CRingItem : MonoBehaviour {

	public Button m_HideBtn;
	public Image m_Icon;

	public Text m_NameLabel;
	public Text[] m_LeftLabel;
	public Text m_SpeclalLabel;
	public GameObject m_EquipBntAnchor;

	public Button m_BreakBtn;

	public Toggle m_LockBtn;
	public GameObject m_SelectedObj;

	public CRingInfo m_Data;

	/// <summary>
	/// The ring last drawn, compared by reference, not by contents.
	/// </summary>
	CRingInfo m_BeforeData;
	// Use this for initialization
	void Start () {
		
	}

	public void Invalidate()
	{
		if (m_Data == null)
		{
			return;
		}
		// Clear keeps this reference, so binding the same ring again after Clear does not redraw
		// it.
		if (m_BeforeData == m_Data)
		{
			return;
		}
		m_BeforeData = m_Data;

		m_NameLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetRingName(m_Data.m_Idx), m_Data.m_Grade);
		if (m_Data.m_UpgradeCnt > 0)
			m_NameLabel.text += " +" + m_Data.m_UpgradeCnt.ToString();

		m_Icon.overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(m_Data));
		m_EquipBntAnchor.SetActive(!m_Data.m_bIsEquiped);
		m_HideBtn.gameObject.SetActive(m_Data.m_bIsEquiped);
		m_SelectedObj.SetActive(m_Data.m_bIsEquiped);
		m_LockBtn.isOn = m_Data.m_bIsLocked;
		m_BreakBtn.interactable = !m_Data.m_bIsLocked;
		// The special line is always formatted with RARE grade, whatever the ring's own grade.
		m_SpeclalLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetRingSpecialStr(m_Data.m_Idx), CGameInfo.eGrade.RARE);
		List<string> str = CDataManager.GetRingString(m_Data);
		for (int i = 0; i < m_LeftLabel.Length; i++)
		{
			m_LeftLabel[i].gameObject.SetActive((i < str.Count));
		}
		for (int i = 0; i < str.Count; i++)
		{
			m_LeftLabel[i].text = str[i];
		}


	}
	/// <summary>
	/// Draws the same content as Invalidate without its checks; m_Data must be set.
	/// </summary>
	public void InvalidateAlways()
	{
		m_BeforeData = m_Data;

		m_NameLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetRingName(m_Data.m_Idx), m_Data.m_Grade);
		if (m_Data.m_UpgradeCnt > 0)
			m_NameLabel.text += " +" + m_Data.m_UpgradeCnt.ToString();

		m_Icon.overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(m_Data));
		m_EquipBntAnchor.SetActive(!m_Data.m_bIsEquiped);
		m_HideBtn.gameObject.SetActive(m_Data.m_bIsEquiped);
		m_SelectedObj.SetActive(m_Data.m_bIsEquiped);
		m_LockBtn.isOn = m_Data.m_bIsLocked;
		m_BreakBtn.interactable = !m_Data.m_bIsLocked;
		m_SpeclalLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetRingSpecialStr(m_Data.m_Idx), CGameInfo.eGrade.RARE);
		List<string> str = CDataManager.GetRingString(m_Data);
		for (int i = 0; i < m_LeftLabel.Length; i++)
		{
			m_LeftLabel[i].gameObject.SetActive((i < str.Count));
		}
		for (int i = 0; i < str.Count; i++)
		{
			m_LeftLabel[i].text = str[i];
		}


	}
	public void OnEquipBtnClick()
	{
		CGameInfo.Instance.EquipRing(m_Data);
		// Equipping changes the bound ring in place, so this forced redraw must come before the
		// page refresh.
		InvalidateAlways();
		CEquipPage.Instance[m_Data.m_Type].Invalidate();
	}
	public void OnBreakBtnClick()
	{
		if (!m_BreakBtn.interactable)
		{
			return;
		}
		if (m_Data.m_Grade >= CGameInfo.eGrade.RARE)
		{
			string msg = CDataManager.GetNameWithGrade(CDataManager.GetRingName(m_Data.m_Idx), m_Data.m_Grade);
			msg = string.Format(CResourceManager.Instance["uistring"]["breakcaution"], msg);
			CPopupManager.Instance.ShowDebug(msg, OnBreakOkCallback);
		}
		else
		{
			OnBreakOkCallback();
		}
	}
	public void OnBreakOkCallback()
	{
		// Every ring refunds a flat 10 enhancement stones, whatever its grade or upgrades.
		int enhanceStone = 10;
		CGameInfo.Instance.RemoveRing(m_Data);
		CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] += enhanceStone;
		CEquipPage.Instance.CalPrice();
		CEquipPage.Instance.Invalidate();
	}

	public void OnLockBtnClick()
	{
		m_Data.m_bIsLocked = m_LockBtn.isOn;
		if (m_LockBtn.isOn)
		{
			m_BreakBtn.interactable = !m_Data.m_bIsLocked;
		}
		else
		{
			m_BreakBtn.interactable = !m_Data.m_bIsLocked;
		}
	}
	public void Clear()
	{
		gameObject.SetActive(false);
		m_Data = null;
	}

	public void SetData(CRingInfo info)
	{
		m_Data = info;
		gameObject.SetActive(true);
		Invalidate();
	}

	public void OnCostumeBtnClick()
	{
		// Turning it off restores the hero's default look. Turning it on applies to the whole
		// party the set index from the "ACCESORRY" table row for this ring, column "setidx".
		if (m_Data.m_bIsShowCostume)
		{
			m_Data.m_bIsShowCostume = false;
			CPartyManager.Instance.SetHeroCostumeDefault();
		}
		else
		{
			m_Data.m_bIsShowCostume = true;
			CPartyManager.Instance.SetCostumeAll(CResourceManager.Instance["ACCESORRY"].ToInt(m_Data.m_Idx.ToString(), "setidx"));
		}
	}
}
