/*
 * Shows one pet row and acts on it. SetData binds a CPetInfo, Invalidate draws the name, icon,
 * options and button visibility, and CalPrice colors and enables the upgrade and evolution buttons
 * from the gem balance. The button handlers upgrade, evolve, equip, lock or sell the pet through
 * CGameInfo, then ask a page to redraw. Clear unbinds the row and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CPetItem : MonoBehaviour
{
    public Image m_Icon;
    public Button m_EvolutionBtn;
    public Text m_SubOptionText;
    public Text m_EvolutionText;
    public Text m_ECostText;
    public Text m_PriceLabel;
    public Text m_UpgradeLabel;
    public Text m_NameLabel;
    public Text[] m_LeftLabel;
    public Text m_SpecialLabel;
    public GameObject m_EquipBntAnchor;
    public Button m_UpgradBtn;
    public Button m_BreakBtn;
    public Toggle m_LockBtn;
    public GameObject m_SelectedObj;                 //장착중 오브젝트 
    public GameObject m_MaxBtnObj;
    
    CPetInfo m_Data;
    void Start()
    {
    }

    public void SetData(CPetInfo info)
    {
        m_Data = info;
        this.gameObject.SetActive(true);
        Invalidate();
        CalPrice();
    }

    public void Invalidate()
    {
        if (m_Data == null)
            return;

        // At the upgrade cap the button is hidden; below it, only an equipped pet shows the
        // button.
        if (m_Data.m_UpgradeCnt >= CConstValues.MaxPetUpgradeNum)
        {
            m_UpgradBtn.gameObject.SetActive(false);
        }
        else
        {
            m_UpgradBtn.gameObject.SetActive(m_Data.m_bIsEquiped);
        }
        
        if (m_Data.m_SubOption != null)
            m_SpecialLabel.text = m_Data.m_SubOption.GetString();
        // Evolution is offered only for an unlocked UNIQUE pet at the upgrade cap, and
        // OnLockBtnClick repeats this check.
        m_EvolutionBtn.gameObject.SetActive(!m_Data.m_bIsLocked && (m_Data.m_UpgradeCnt == CConstValues.MaxPetUpgradeNum) && m_Data.m_Grade == CGameInfo.eGrade.UNIQUE);
        m_SpecialLabel.gameObject.SetActive(m_Data.m_SubOption != null);
        m_NameLabel.text = CDataManager.GetNameWithGrade(CDataManager.GetPetName(m_Data), m_Data.m_Grade);
        m_NameLabel.text += " " + m_Data.m_UpgradeCnt.ToString() + "/5" ;

        m_Icon.overrideSprite = Resources.Load<Sprite>(CDataManager.GetpPetCostumeName(m_Data.m_Idx));

        m_MaxBtnObj.SetActive(m_Data.m_bIsEquiped);
        m_EquipBntAnchor.SetActive(!m_Data.m_bIsEquiped);
        m_SelectedObj.SetActive(m_Data.m_bIsEquiped);
        m_LockBtn.isOn = m_Data.m_bIsLocked;
        m_BreakBtn.interactable = !m_Data.m_bIsLocked;

        // Upgrading costs 50 gems per grade value, so a grade whose value is 3 costs 150.
        int cost = (int)m_Data.m_Grade * 50;
        m_PriceLabel.text = cost.ToString();

        // Each option gets one label, and labels beyond the option count are hidden.
        for (int i = 0; i < m_LeftLabel.Length; i++)
        {
            m_LeftLabel[i].gameObject.SetActive(i < m_Data.m_Options.Count);
            if (i < m_Data.m_Options.Count)
                m_LeftLabel[i].text = m_Data.m_Options[i].ToString(m_Data.m_UpgradeCnt);
        }
    }
    public void CalPrice()
    {
        if (m_Data == null)
            return;
        int cost = (int)m_Data.m_Grade * 50;
        if (CGameInfo.Instance[CGameInfo.eGoodsType.GEM] < cost)
        {
            m_UpgradeLabel.color = new Color(255, 0, 0);
            m_PriceLabel.color = new Color(255, 0, 0);
            m_UpgradBtn.interactable = false;
        }
        else
        {
            m_PriceLabel.color = new Color(255, 255, 255);
            m_UpgradeLabel.color = new Color(255, 255, 255);
            m_UpgradBtn.interactable = true;
        }
        // Evolution has its own fixed price of 50 gems, the amount OnEvolutionBtnClick deducts.
        SetEvolution(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] >= 50);
    }


    public void Clear()
    {
        this.gameObject.SetActive(false);
        m_Data = null;
    }

    public void OnEquipBtnClick()
    {
        CGameInfo.Instance.EquipPet(m_Data);
        CPetPage.Instance.Invalidate();
        CGameInfo.Instance.SetHeroStat();
    }

    public void OnSellOkCallback()
    {
        // Selling refunds 10 gems, and the page redraw then rebinds the remaining pets to rows.
        CGameInfo.Instance.m_PetList.Remove(m_Data);
        CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += 10;
        Invalidate();
        CalPrice();
        CSpecialPage.Instance.Invalidate();
    }

    public void OnBreakBtnClick()
    {
        if (!m_BreakBtn.interactable)
            return;
        // EPIC and higher grades ask for confirmation first; lower grades are sold at once.
        if (m_Data.m_Grade >= CGameInfo.eGrade.EPIC)
        {
            CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["sellpetcaution"],
                CDataManager.GetNameWithGrade(CDataManager.GetPetName(m_Data), m_Data.m_Grade)), OnSellOkCallback);
        }
        else
        {
            OnSellOkCallback();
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
        m_EvolutionBtn.gameObject.SetActive(!m_Data.m_bIsLocked && (m_Data.m_UpgradeCnt == CConstValues.MaxPetUpgradeNum) && m_Data.m_Grade == CGameInfo.eGrade.UNIQUE);
    }

    public void OnUpgradeBtnClick()
    {
        // The cost comes from the grade before the count rises, and the balance is reduced without
        // a check here.
        int cost = (int)m_Data.m_Grade * 50;
        m_Data.m_UpgradeCnt++;
        CGameInfo.Instance[CGameInfo.eGoodsType.GEM] -= cost;
        Invalidate();
        CEquipPage.Instance.CalPrice();
        CGameInfo.Instance.SetHeroStat();
        CFireBaseManager.Instance.SendLog("pet_upgrade", CGoogleManager.Instance.GetID(), m_Data.m_Grade.ToString());
        CFireBaseManager.Instance.SendLog("pet_upgrade_gem", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.GEM].ToString());

    }


    public void OnEvolutionBtnClick()
    {
        if (!m_EvolutionBtn.interactable)
            return;
        CGameInfo.Instance[CGameInfo.eGoodsType.GEM] -= 50;
        m_Data.SetEvolution();
        // The page CalPrice recolors every row for the new balance before this row redraws.
        CPetPage.Instance.CalPrice();
        CGameInfo.Instance.SetHeroStat();
        CFireBaseManager.Instance.SendLog("artifact_evolution");
        Invalidate();
        CGameInfo.Instance.Save();
    }

    public  void SetEvolution(bool biscanupgrade)
    {
        if (biscanupgrade)
        {
            m_EvolutionBtn.interactable = true;
            m_ECostText.color = new Color(1, 1, 1);
            m_EvolutionText.color = new Color(1, 1, 1);
        }
        else
        {
            m_EvolutionBtn.interactable = false;
            m_ECostText.color = new Color(1, 0, 0);
            m_EvolutionText.color = new Color(1, 0, 0);
        }
    }
}
