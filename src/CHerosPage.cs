/*
 * Lists the player's fellows. CHerosPage keeps a pool of CFellowItem rows under m_Content: Init
 * creates MaxPetCount rows, Invalidate adds more when the list outgrows the pool, binds rows in
 * list order and hides the rest. Each row shows one CFellowInfo and lets the player equip, lock or
 * dismiss it. Changes are written to CGameInfo before the special page redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CFellowItem : MonoBehaviour
{
    public Image m_Icon;
    public Text m_NameLabel;
    public Text m_SpeclalLabel;
    public GameObject m_EquipBntAnchor;
    public Button m_BreakBtn;
    public Toggle m_LockBtn;
    public GameObject m_SelectedObj;                 //장착중 오브젝트 
    public CFellowInfo m_Data;

    void Start()
    {

    }

    public void Invalidate()
    {
        // Cleared rows hold no data, so redraws skip them.
        if (m_Data == null)
            return;
        m_NameLabel.text = m_Data.m_Option.GetName();
        m_Icon.overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(CGearInfo.eGearType.HEAD, m_Data.m_Idx));

        m_EquipBntAnchor.SetActive(!m_Data.m_bIsEquiped);
        m_SelectedObj.SetActive(m_Data.m_bIsEquiped);
        m_LockBtn.isOn = m_Data.m_bIsLocked;
        // A locked fellow can't be dismissed, and OnLockBtnClick keeps that rule when the toggle
        // changes.
        m_BreakBtn.interactable = !m_Data.m_bIsLocked;
        m_SpeclalLabel.text = m_Data.m_Option.GetExplain();
    }
    public void SetData(CFellowInfo info)
    {
        m_Data = info;
        Invalidate();
        this.gameObject.SetActive(true);
    }
    
    public void OnEquipBtnClick()
    {
        CGameInfo.Instance.EquipFellow(m_Data);
        CSpecialPage.Instance.Invalidate();
    }

    public void OnBreakBtnClick()
    {
        if (!m_BreakBtn.interactable)
            return;
        string str = "<color=#35C4FF>" + m_Data.m_Option.GetName() + "</color>";
        str = string.Format(CResourceManager.Instance["uistring"]["firecaution"], str);
        // Dismissal happens only in the confirm callback, and the warning shows the fellow's name
        // highlighted.
        CPopupManager.Instance.ShowDebug(str, OnBreakOkCallback);
    }

    public void OnBreakOkCallback()
    {
        CGameInfo.Instance.RemoveFellow(m_Data);
        // Prices are recalculated before the redraw, so the page draws them for the shorter list.
        CSpecialPage.Instance.CalPrice();
        CSpecialPage.Instance.Invalidate();
    }

    public void Clear()
    {
        this.gameObject.SetActive(false);
        m_Data = null;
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
}

public class CHerosPage : CSpecialPageBase
{
    public GameObject m_Content;
    public GameObject m_Prefabs;
    public Text m_CountLabel;

    static CHerosPage m_Instance;
    public static CHerosPage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Found once by the GameObject name "herosPage" and then cached.
                m_Instance = GameObject.Find("herosPage").GetComponent<CHerosPage>();

            }
            return m_Instance;
        }
    }

    List<CFellowItem> m_Items = new List<CFellowItem>();
    void Start()
    {
    }
    //페이지가 선택 됐을때

    public override void Invalidate()
    {
        m_CountLabel.text = CGameInfo.Instance.m_FellowList.Count.ToString() + "/" + CGameInfo.Instance.MaxPetCount;

        // Rows are only added when needed and never destroyed; Clear hides the surplus rows.
        if(CGameInfo.Instance.m_FellowList.Count > m_Items.Count)
        {
            int x = m_Items.Count;
            for (int i = x; i < CGameInfo.Instance.m_FellowList.Count; i++)
            {
                CreateOne();
            }
        }

        for (int i = 0; i < m_Items.Count; i++)
        {
            if(i >= CGameInfo.Instance.m_FellowList.Count)
            {
                m_Items[i].Clear();
            }
            else
            {
                m_Items[i].SetData(CGameInfo.Instance.m_FellowList[i]);
            }
        }
    }

    public override void Init()
    {
        for (int i = 0; i < CGameInfo.Instance.MaxPetCount; i++)
        {
            CreateOne();
        }
        m_CountLabel.text = CGameInfo.Instance.m_FellowList.Count.ToString() + "/" + CGameInfo.Instance.MaxPetCount;
    }

    void CreateOne()
    {
        GameObject ob = GameObject.Instantiate(m_Prefabs);
        // Rows are numbered by pool size before the add, so the first is petitem_0.
        ob.name = "petitem_" + m_Items.Count;
        ob.gameObject.transform.SetParent(m_Content.transform);
        m_Items.Add(ob.GetComponent<CFellowItem>());
    }
}
