/*
 * Lists ad entries that come from csCrossShock in a content area, growing a pool of prefab rows to
 * match. Init asks csCrossShock for the list, and the data comes back through SetData, which
 * replaces the list and redraws. Instance finds the page by the "freeadstab" object name on first
 * use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFreeShopPage : CShopPageBase
{
    static CFreeShopPage m_Instance;

    public GameObject m_Content;
    public GameObject m_Prefabs;

    List<CFreeShopItem> m_Items = new List<CFreeShopItem>();
    List<adItem> m_AdItemList = new List<adItem>();


    public static CFreeShopPage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("freeadstab").GetComponent<CFreeShopPage>();
            }
            return m_Instance;
        }
    }

    void Start()
    {
    }
    public override void Init()
    {
		csCrossShock.Instance.Get_GetList();
    }
    public override void Invalidate()
    {

        // An empty list starts another request instead of drawing, so the rows stay as they were
        // until data arrives.
        if(m_AdItemList.Count == 0)
        {
		    csCrossShock.Instance.Get_GetList();
        }
        else
        {
            // Rows are added but never destroyed: with 3 entries and 1 row, two are created; if
            // the list later shrinks to 2, the third row is hidden.
            if (m_AdItemList.Count > m_Items.Count)
            {
                for (int i = m_Items.Count; i < m_AdItemList.Count; i++)
                {
                    CreateOne();
                }
            }
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (i < m_AdItemList.Count)
                {
                    m_Items[i].gameObject.SetActive(true);
                    m_Items[i].SetData(m_AdItemList[i]);

                }
                else
                {
                    m_Items[i].gameObject.SetActive(false);
                }
            }
        }
    }
    public void SetData(List<adItem> data)
    {
        m_AdItemList = data;
        Invalidate();
    }
    public void CreateOne()
    {
        GameObject obj = GameObject.Instantiate(m_Prefabs);
        obj.transform.SetParent(m_Content.transform);
        m_Items.Add(obj.GetComponent<CFreeShopItem>());
    }
}
