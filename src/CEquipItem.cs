/*
 * One row of the equipment list. SetData binds a gear record and draws it: name, icon, stat lines,
 * lock and equip state, and the enhancement-stone cost of the next upgrade. The button handlers
 * change shared game state by equipping, breaking, locking or upgrading, then ask the equip page
 * to redraw, which rebinds the pooled rows. CalPrice disables the upgrade button when stones run
 * short.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class CEquipItem : MonoBehaviour {
	public Text m_LvText;
	public Image m_Icon;
	public Text m_PriceLabel;
	public Text m_UpgradeLabel;

	public Text m_NameLabel;
	public Text[] m_LeftLabel;
	public Text m_SpeclalLabel;
	public GameObject m_EquipBntAnchor;
	public Button m_UpgradBtn;

	public Button m_BreakBtn;

	public Toggle m_LockBtn;
	public GameObject m_SelectedObj;

	public GameObject m_MaxBtnObj;


	/// <summary>
	/// Remembers whether the row is drawn as unaffordable, so CalPrice changes colors and the
	/// button only when that state flips.
	/// </summary>
	bool m_bIsReadonly = false;

	CGearInfo m_Data;

	// Use this for initialization
	void Start () {
		
	}
	
	public void SetData(CGearInfo info)
	{
		m_Data = info;
		gameObject.SetActive(true);
		Invalidate();
		CalPrice();
		// The level caption comes from the table named after the gear type, row = gear index,
		// column "chapter".
		m_LvText.text = CResourceManager.Instance[info.m_Type.ToString()][info.m_Idx.ToString(), "chapter"];
	}

	public void Invalidate()
	{
		if (m_Data == null)
		{
			return;
		}
		CalPrice();
		// The upgrade button shows only on equipped gear below the upgrade cap; CalPrice
		// separately decides whether it can be pressed.
		if (m_Data.m_UpgradeCnt >= CConstValues.GearMaxUgradenum)
		{
			m_UpgradBtn.gameObject.SetActive(false);
		}
		else
		{
			m_UpgradBtn.gameObject.SetActive(m_Data.m_bIsEquiped);
		}

		m_NameLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetGearName(m_Data), m_Data.m_Grade);
		if (m_Data.m_UpgradeCnt > 0)
			m_NameLabel.text += " +" + m_Data.m_UpgradeCnt.ToString();

		m_Icon.overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(m_Data));
		m_MaxBtnObj.SetActive(m_Data.m_bIsEquiped);

		m_EquipBntAnchor.SetActive(!m_Data.m_bIsEquiped);
		m_SelectedObj.SetActive(m_Data.m_bIsEquiped);
		m_LockBtn.isOn = m_Data.m_bIsLocked;
		m_BreakBtn.interactable = !m_Data.m_bIsLocked;
		// Reads "stones needed for the next step / stones owned"; with upgrade count 2 it asks for
		// the cost of step 3.
		m_PriceLabel.text = CDataManager.GetEnhanceStoneCount(m_Data.m_UpgradeCnt + 1, m_Data.m_Grade).ToString() + " / " + CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE];
		m_SpeclalLabel.text = CDataManager.GetNameWithGrade(m_Data.GetSubOptionStr(), m_Data.m_Grade);
		List<string> str = CDataManager.GetSpellString(m_Data);
		// One label per spell string, and the extra labels are hidden; the string list must not be
		// longer than m_LeftLabel.
		for (int i = 0; i < m_LeftLabel.Length; i++)
		{
			m_LeftLabel[i].gameObject.SetActive((i < str.Count));
		}
		for (int i = 0; i < str.Count; i++)
		{
			m_LeftLabel[i].text = str[i];
		}

		m_PriceLabel.text = CDataManager.GetEnhanceStoneCount(m_Data.m_UpgradeCnt + 1, m_Data.m_Grade).ToString() + " / " + CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE];
		m_SpeclalLabel.gameObject.SetActive(!(m_Data.m_Grade == CGameInfo.eGrade.NORMAL));

	}

	public void OnEquipBtnClick()
	{
		CGameInfo.Instance.EquipItem(m_Data);
		CEquipPage.Instance[m_Data.m_Type].Invalidate();
        
	}



	public void OnBreakOkCallback()
	{
        ///분해 처리를 한다.
        ///분해석을 + 한다.
        int enhanceStone = CDataManager.GetBreakStoneCount(m_Data.m_UpgradeCnt, m_Data.m_Grade);
        // The refund was taken from the current upgrade count and grade before the gear leaves the
        // player's list.
        CGameInfo.Instance.RemoveGear(m_Data);
		CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] += enhanceStone;
		CEquipPage.Instance.Invalidate();
    }

    public void OnBreakBtnClick()
    {
		if (!m_BreakBtn.interactable)
		{
			return;
		}
		// Gear of RARE grade or higher first asks for confirmation with the "breakcaution" text;
		// lower grades break at once.
		if (m_Data.m_Grade >= CGameInfo.eGrade.RARE)
		{
			string msg = CDataManager.GetNameWithGrade(CDataManager.GetGearName(m_Data), m_Data.m_Grade);
			msg = string.Format(CResourceManager.Instance["uistring"]["breakcaution"], msg);
			CPopupManager.Instance.ShowDebug(msg, OnBreakOkCallback);
		}
		else
		{
			OnBreakOkCallback();
		}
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

	public void OnUpgradeBtnClick()
	{
		// The price is read for step UpgradeCnt+1 before the count rises; the balance is not
		// checked here, because CalPrice's interactable state gates the button.
		int enhanceStone = CDataManager.GetEnhanceStoneCount(m_Data.m_UpgradeCnt + 1, m_Data.m_Grade);
		m_Data.m_UpgradeCnt++;
		CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] -= enhanceStone;
		CGameInfo.Instance.SetHeroStat();
		CEquipPage.Instance[m_Data.m_Type].Invalidate();
		CalPrice();
	}

	public void CalPrice()
	{
		if (m_Data == null)
		{
			return;
		}

		// Example: 5 stones owned and a step costing 8 give red labels and a disabled button; at 8
		// or more stones the next call restores white and enables it.
		if (CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] < CDataManager.GetEnhanceStoneCount(m_Data.m_UpgradeCnt + 1, m_Data.m_Grade))
		{
			if (m_bIsReadonly == false)
			{
				m_UpgradeLabel.color = new Color(255, 0, 0);
				m_PriceLabel.color = new Color(255, 0, 0);
				m_UpgradBtn.interactable = false;
				m_bIsReadonly = true;
			}
		}
		else
		{
			if (m_bIsReadonly == true)
			{
				m_PriceLabel.color = new Color(255, 255, 255);
				m_UpgradeLabel.color = new Color(255, 255, 255);
				m_UpgradBtn.interactable = true;
				m_bIsReadonly = false;
			}
		}
	}
	public void Clear()
	{
		gameObject.SetActive(false);
		// A null m_Data makes later Invalidate and CalPrice calls on this pooled row return at
		// once.
		m_Data = null;
	}
}
