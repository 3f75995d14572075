/*
 * Drives the artifact tab. It builds a pool of item widgets, sorts the player's artifact list into
 * a display order, fills the widgets, and enables or disables the craft and extend buttons by rune
 * balance. Craft and extend clicks open a confirmation popup; the OK callback spends runes,
 * changes the game state, calls Invalidate to redraw and sends log events. Invalidate reuses the
 * cached sorted list while its count matches the live artifact list, and otherwise rebuilds it
 * through InvalidateAlways. Both paths end in CalPrice, which recolors the buttons and sets their
 * enabled state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CArtifactPage : CMainPageBase
{
    private static CArtifactPage m_Instance;

    public Toggle m_SortByEnchant;
    public Toggle m_SortByType;
    public Text m_PriceText;
    public Text m_CountText;
    public Button m_CraftBtn;
    public Text m_CraftText;
    public Text m_ExtendLevelText;
    public GameObject m_Content;

    public GameObject m_ExtendObj;
    /// <summary>
    /// Holds the artifacts from the game state in display order. Invalidate compares its Count with
    /// the live list to decide whether to re-sort, so a change that keeps the count, such as a
    /// level change, keeps the old order.
    /// </summary>
    List<CArtifactBase> m_ItemInfoList = new List<CArtifactBase>();

    /// <summary>
    /// Widget pool with one widget per displayed slot. It only grows through CreateOne, and slots
    /// past the artifact count are cleared rather than destroyed.
    /// </summary>
    public List<CArtifactItem> m_Items;
    public GameObject m_Prefabs;


    public Button m_ExtendButton;
    public Text m_ExtendPriceText;
    /// <summary>
    /// On first use this finds the scene object named "artifacttap" and caches its component, so
    /// that object must exist by the first access.
    /// </summary>
    public static CArtifactPage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("artifacttap").GetComponent<CArtifactPage>();
            }
            return m_Instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
		
	}

    public void OnCraftClick()
    {
        // Returns early when SetCraft has disabled the button. The popup therefore opens only when
        // runes cover the price and the list is below MaxArtiCount.
        if(!m_CraftBtn.IsInteractable())
        {
            return;
        }
        CPopupManager.Instance.ShowNormal("artifactcraftcaution", OnCraftOkCallback);
    }


    public void OnCraftOkCallback()
    {
        // Random.Range with int arguments excludes the max, so +1 makes TIMER possible. The
        // range starts at type 0.
        CArtifactBase info = CItemFactory.CreateArtifact((CArtifactBase.eArtifactType)UnityEngine.Random.Range(0,(int)CArtifactBase.eArtifactType.TIMER+1));
        // Craft cost grows by 2 per owned artifact and is capped at 50. With 10 artifacts it is
        // 4+20=24; from 23 artifacts on it is 4+46=50 and stays at 50. CalPrice uses the same
        // formula, and the count is read before AddArtifact, so the charge matches the price that
        // was shown.
        int price = 4 + CGameInfo.Instance.m_ArtiList.Count * 2;
        if(price>=50)
        {
            price = 50;
        }
        // The artifact is added before Invalidate runs, so the count no longer matches the cached
        // list and the list is re-sorted with the new item.
        CGameInfo.Instance.AddArtifact(info);
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] -= price;
        Invalidate();
        string itemName = "<color=#FFD30B>"+info.GetName()+"</color>";
        CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["artifactgain"],itemName));
        CGameInfo.Instance.SetHeroStat();

        CAchievementManager.Instance.CheckArtiFact();

        // The save comes after the rune charge, the hero stat update and the achievement check.
        CGameInfo.Instance.Save();
        CFireBaseManager.Instance.SendLog("craft_arti", CGoogleManager.Instance.GetID(), info.m_Type.ToString());
        // Logs the rune balance after the charge.
        CFireBaseManager.Instance.SendLog("craft_arti_rune", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.RUNE].ToString());
    }

    public void OnExtendBtnClick()
    {
        CPopupManager.Instance.ShowNormal("artifactextendcaution", OnExtendOkCallback);
    }

    public void OnExtendOkCallback()
    {
        // Extend raises the artifact level by one for a fixed 100 runes, the same threshold
        // SetExtend is given in CalPrice.
        CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] ++;
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] -= 100;
        Invalidate();

        CAchievementManager.Instance.CheckArtiFact();

        CPopupManager.Instance.ShowNormal("artifactextendgain");

        CFireBaseManager.Instance.SendLog("extend_arti", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT].ToString());
        CFireBaseManager.Instance.SendLog("extend_arti_rune", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.RUNE].ToString());
    }

    public override void Init()
    {
        // At least 20 widgets are prebuilt, or one per owned artifact when there are more, so the
        // first fill needs no CreateOne. InvalidateAlways still adds widgets if the list grows
        // later.
        int count = 20;
        if(CGameInfo.Instance.m_ArtiList.Count> count)
        {
            count = CGameInfo.Instance.m_ArtiList.Count;
        }
        for (int i = 0; i < count; ++i)
        {
            CreateOne();
        }

        

    }

    public void CreateOne()
    {
        GameObject item = GameObject.Instantiate(m_Prefabs);
        m_Items.Add(item.GetComponent<CArtifactItem>());
        // Names are 1-based from the pool size after the add, so the first widget is item_1.
        item.name = "item_" + m_Items.Count;
        item.transform.SetParent(m_Content.transform);
    }

    public void SetExtend(bool bisextednok)
    {
        // An affordable state shows white price text and an interactable button; otherwise the
        // text is red and the button is not interactable.
        if (bisextednok)
        {
            m_ExtendPriceText.color = new Color(1f, 1f, 1f);
            m_ExtendButton.interactable = true;
        }
        else
        {
            m_ExtendPriceText.color = new Color(1, 0, 0);
            m_ExtendButton.interactable = false;
        }
    }
    public void SetCraft(bool biscraftok)
    {
        if (biscraftok)
        {
            m_PriceText.color = new Color(1f, 1f, 1f);
            m_CountText.color = new Color(1f, 1f, 1f);
            m_CraftText.color = new Color(1f, 1f, 1f);
            m_CraftBtn.interactable = true;
        }
        else
        {
            m_PriceText.color = new Color(1, 0, 0);
            m_CountText.color = new Color(1, 0, 0);
            m_CraftText.color = new Color(1, 0, 0);
            m_CraftBtn.interactable = false;
        }
    }

    public override void CalPrice()
    {
        int price = 4 + CGameInfo.Instance.m_ArtiList.Count * 2;
        if (price >= 50)
        {
            price = 50;
        }
        m_PriceText.text = price.ToString();

        // Extend needs 100 runes. Craft needs the current price and a free slot below
        // MaxArtiCount. Each item widget then updates its own price state.
        SetExtend(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= 100);
        SetCraft(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= price && CGameInfo.Instance.m_ArtiList.Count< CGameInfo.Instance.MaxArtiCount);
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].CalPrice();
        }
    }

    public override void Invalidate()
    {
        // A count mismatch means an artifact was added or removed since the last sort, so the full
        // rebuild runs and the method returns; the rebuild ends in CalPrice itself.
        if (m_ItemInfoList.Count != CGameInfo.Instance.m_ArtiList.Count)
        {
            InvalidateAlways();
            return;
        }

        // The counts match, so the cached order is reused; widgets past the end of the list are
        // cleared.
        for (int i = 0; i < m_Items.Count; ++i)
        {
            if (i >= m_ItemInfoList.Count)
            {
                m_Items[i].Clear();
            }
            else
            {
                m_Items[i].SetData(m_ItemInfoList[i]);
            }
        }

        m_ExtendLevelText.text = CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] +"/" + CConstValues.ArtiMaxLevel;
        m_CountText.text = CGameInfo.Instance.m_ArtiList.Count + "/" + CGameInfo.Instance.MaxArtiCount;
        // Once the level reaches ArtiMaxLevel the extend section is hidden.
        if (CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] >= CConstValues.ArtiMaxLevel)
        {
            m_ExtendObj.SetActive(false);
        }

        CalPrice();
    }

    public void InvalidateAlways()
    {
        // Insertion by linear scan: each artifact goes in before the first entry it should
        // precede, or is appended if there is none. With enchant sorting the order is level
        // ascending, then type descending at equal level. Otherwise it is type descending, then
        // level ascending at equal type. Entries equal on both keys keep source order. Example by
        // type: types 2,5,2 give 5,2,2.
        m_ItemInfoList.Clear();
        for (int i = 0; i < CGameInfo.Instance.m_ArtiList.Count; ++i)
        {
            bool isadded = false;

            for (int j = 0; j < m_ItemInfoList.Count; ++j)
            {
                if(m_SortByEnchant.isOn)
                {
                    if(m_ItemInfoList[j].m_Level > CGameInfo.Instance.m_ArtiList[i].m_Level)
                    {
                        isadded = true;
                        m_ItemInfoList.Insert(j, CGameInfo.Instance.m_ArtiList[i]);
                        break;
                    }
                    if(m_ItemInfoList[j].m_Level == CGameInfo.Instance.m_ArtiList[i].m_Level)
                    {
                        if(m_ItemInfoList[j].m_Type < CGameInfo.Instance.m_ArtiList[i].m_Type)
                        {
                            isadded = true;
                            m_ItemInfoList.Insert(j, CGameInfo.Instance.m_ArtiList[i]);
                            break;
                        }
                    }
                }
                else
                {
                    if (m_ItemInfoList[j].m_Type < CGameInfo.Instance.m_ArtiList[i].m_Type)
                    {
                        isadded = true;
                        m_ItemInfoList.Insert(j, CGameInfo.Instance.m_ArtiList[i]);
                        break;
                    }

                    if(m_ItemInfoList[j].m_Type == CGameInfo.Instance.m_ArtiList[i].m_Type)
                    {
                        if (m_ItemInfoList[j].m_Level > CGameInfo.Instance.m_ArtiList[i].m_Level)
                        {
                            isadded = true;
                            m_ItemInfoList.Insert(j, CGameInfo.Instance.m_ArtiList[i]);
                            break;
                        }
                    }
                }             
            }
            if (!isadded)
            {
                m_ItemInfoList.Add(CGameInfo.Instance.m_ArtiList[i]);
            }
        }



        // Grows the pool so every sorted entry has a widget; the pool is never shrunk.
        if (m_Items.Count < m_ItemInfoList.Count)
        {
            for (int i = m_Items.Count; i < m_ItemInfoList.Count; ++i)
            {
                CreateOne();
            }
        }

        for (int i = 0; i < m_Items.Count; ++i)
        {
            if (i >= m_ItemInfoList.Count)
            {
                m_Items[i].Clear();
            }
            else
            {
                m_Items[i].SetData(m_ItemInfoList[i]);
            }
        }

        m_ExtendLevelText.text = CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] + "/" + CConstValues.ArtiMaxLevel;
        m_CountText.text = CGameInfo.Instance.m_ArtiList.Count + "/" + CGameInfo.Instance.MaxArtiCount;
        if (CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] >= CConstValues.ArtiMaxLevel)
        {
            m_ExtendObj.SetActive(false);
        }

        CalPrice();
    }

    /// <summary>
    /// Bound to the sort toggles. A sort change keeps the count, so Invalidate would reuse the old
    /// order; the rebuild is therefore called directly.
    /// </summary>
    public void OnToggleChange()
    {
        InvalidateAlways();
    }


}
