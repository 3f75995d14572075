/*
 * Runs the pet page: hatching a random pet for a fixed gem price and drawing the player's pets
 * into a pool of CPetItem rows. Invalidate builds a sorted copy of the pet list, grows the pool if
 * needed, binds each row, and then calls CalPrice. CalPrice sets the hatch button and every row's
 * buttons from the gem balance. Init creates the first MaxPetCount rows up front.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CPetPage : CSpecialPageBase
{
    private static CPetPage m_Instance;
    public Button m_HatchBtn;
    public Text m_PrictText;
    public Text m_HatchText;
    public GameObject m_Content;
    public GameObject m_Prefabs;

    public Text m_CountLabel;

    /// <summary>
    /// Gem cost of one hatch, used for both the affordability check and the deduction.
    /// </summary>
    private int hatchprice =100;

    private List<CPetItem> m_Items = new List<CPetItem>();
    public static CPetPage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Found once by the GameObject name "petPage" and then cached.
                m_Instance = GameObject.Find("petPage").GetComponent<CPetPage>();
            }
            return m_Instance;
        }
    }

	// Use this for initialization
	void Start ()
    {	
	}

    public void OnHatchOkCallback()
    {
        CPetInfo info = CItemFactory.CreatePet();
        CGameInfo.Instance.AddPet(info);

        CGameInfo.Instance[CGameInfo.eGoodsType.GEM] -= hatchprice;
        // Only a RARE or higher hatch gets a popup naming the new pet.
        if (info.m_Grade >= CGameInfo.eGrade.RARE)
        {

            CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["petreward"], CDataManager.GetNameWithGrade(CDataManager.GetPetName(info), info.m_Grade)));
        }
        CAchievementManager.Instance.CheckPet();
        CGameInfo.Instance.Save();
        CFireBaseManager.Instance.SendLog("hatch_pet_gem", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.GEM].ToString());
    }
    public void OnHatchBtnClick()
    {
        if (!m_HatchBtn.interactable)
        {
            return;
        }
        
        // The hatch itself happens in OnHatchOkCallback, after the player confirms.
        CPopupManager.Instance.ShowNormal("hatchcaution", OnHatchOkCallback);
        
    }

    public override void Invalidate()
    {
        m_CountLabel.text = CGameInfo.Instance.m_PetList.Count + "/" + CGameInfo.Instance.MaxPetCount;
        List<CPetInfo> originList = CGameInfo.Instance.m_PetList;
        List<CPetInfo> sortedList = new List<CPetInfo>();

        // Insertion sort by grade, then by upgrade count, both descending. Each pet goes before
        // the first non-equipped entry it outranks on grade, or ties on grade with an equal or
        // lower count. Equipped entries are never used as insertion points. A higher-grade pet
        // that comes after a lower one therefore lands in front of it.
        for (int i = 0; i < originList.Count; ++i)
        {
            bool isadded = false;
            for(int j = 0; j< sortedList.Count;++j)
            {
                if(sortedList[j].m_bIsEquiped)
                {
                    continue;
                }
                if(originList[i].m_Grade > sortedList[j].m_Grade)
                {
                    isadded = true;
                    sortedList.Insert(j, originList[i]);
                    break;
                }
                else
                {
                    if(originList[i].m_Grade == sortedList[j].m_Grade)
                    {
                        if(originList[i].m_UpgradeCnt >= sortedList[j].m_UpgradeCnt)
                        {
                            isadded = true;
                            sortedList.Insert(j, originList[i]);
                            break;
                        }
                    }
                }
            }
            // A pet that outranks no entry is appended at the end.
            if(!isadded)
            {
                sortedList.Add(originList[i]);
            }
        }

        if (CGameInfo.Instance.m_PetList.Count > m_Items.Count)
        {
            int count = m_Items.Count;
            for (int i = count; i < CGameInfo.Instance.m_PetList.Count; ++i)
            {
                CreateOne();
            }
        }
        for (int i = 0; i < m_Items.Count; ++i)
        {
            if (i >= CGameInfo.Instance.m_PetList.Count)
            {
                m_Items[i].Clear();
            }
            else
            {
                // Rows are bound from the sorted copy, so row order can differ from m_PetList.
                m_Items[i].SetData(sortedList[i]);
            }
        }

        CalPrice();
    }

    public void SetHatch(bool bisHatch)
    {
        if (bisHatch)
        {
            m_PrictText.color = new Color(1f, 1f, 1f);
            m_HatchText.color = new Color(1f, 1f, 1f);
            m_HatchBtn.interactable = true;
        }
        else
        {
            m_PrictText.color = new Color(1f, 0f, 0f);
            m_HatchText.color = new Color(1f, 0f, 0f);
            m_HatchBtn.interactable = false;
        }
    }

    public override void CalPrice()
    {
        SetHatch(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] >= hatchprice);
        // The hatch button is hidden once the pet count reaches MaxPetCount.
        m_HatchBtn.gameObject.SetActive(CGameInfo.Instance.m_PetList.Count< CGameInfo.Instance.MaxPetCount); 


        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].CalPrice();
        }
    }

    public void CreateOne()
    {
        GameObject item = GameObject.Instantiate(m_Prefabs);
        item.name = "petitem_" + m_Items.Count;
        item.gameObject.transform.SetParent(m_Content.transform);
        m_Items.Add(item.GetComponent<CPetItem>());
    }

    public override void Init()
    {
        for (int i = 0; i < CGameInfo.Instance.MaxPetCount; ++i)
        {
            CreateOne();
        }
       

        m_CountLabel.text = CGameInfo.Instance.m_PetList.Count + "/" + CGameInfo.Instance.MaxPetCount;

    }
}
