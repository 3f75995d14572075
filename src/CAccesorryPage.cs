/*
 * Shows the player's rings as a scrolling list of CRingItem rows. Invalidate sorts CGameInfo's
 * ring list by level, then grade. It adds rows with CreateOne until there is one per ring, fills
 * or clears each row, and then refreshes the count label and prices. Rows are never destroyed, so
 * the pool only grows and surplus rows are cleared instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CAccesorryPage : CEquipPageBase
{
    /// <summary>
    /// Row components in creation order; row i shows the ring at index i of the sorted list built
    /// in Invalidate.
    /// </summary>
    protected List<CRingItem> m_RingItems = new List<CRingItem>();
    // Use this for initialization
    void Start()
    {
        m_Type = CGearInfo.eGearType.RING;
    }

    public override void Invalidate()
    {
        List<CRingInfo> newRingList = CGameInfo.Instance.m_RingList;

        List<CRingInfo> sortedList = new List<CRingInfo>();


        // Insertion sort, highest level first. A new ring goes in front of the first placed
        // unequipped ring that it outranks, or ties on level while matching or beating its grade.
        // Placed equipped rings are never the insertion point. Example: placed levels [3 equipped,
        // 2] and a new level 5 ring. Index 0 is skipped, 5 > 2 at index 1, so the result is [3, 5,
        // 2].
        for (int i = 0; i < newRingList.Count; i++)
        {
            bool ret = false;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (sortedList[j].m_bIsEquiped)
                    continue;

                if (newRingList[i].m_Level > sortedList[j].m_Level)
                {
                    ret = true;
                    sortedList.Insert(j, newRingList[i]);
                    break;
                }
                else if (newRingList[i].m_Level == sortedList[j].m_Level)
                {
                    // Equal level and equal grade also inserts ahead, so among exact ties a later
                    // ring lands before an earlier one.
                    if (newRingList[i].m_Grade >= sortedList[j].m_Grade)
                    {
                        ret = true;
                        sortedList.Insert(j, newRingList[i]);
                        break;
                    }
                }
            }

            // Nothing was outranked, or the list was still empty, so the ring goes to the end.
            if(!ret)
            {
                sortedList.Add(newRingList[i]);
            }

        }



         if (sortedList.Count> m_RingItems.Count)
        {
            for (int i = m_RingItems.Count; i < sortedList.Count;i++)
            {
                CreateOne();
            }
        }

        // Rows beyond the ring count are cleared rather than removed, so they can be reused by a
        // later call.
        for(int i = 0;i < m_RingItems.Count; i++)
        {
            if(i >= sortedList.Count)
            {
                m_RingItems[i].Clear();
            }
            else
            {
                m_RingItems[i].SetData(sortedList[i]);
            }
        }


        SetCountLabel();
        CalPrice();
    }


    public override void CreateOne()
    {
        GameObject obj = GameObject.Instantiate(m_Prefabs);
        m_RingItems.Add(obj.GetComponent<CRingItem>());
        // The name is taken after the row is added, so the first row becomes item_1.
        obj.name = "item_" + m_RingItems.Count;
        obj.transform.SetParent(m_Content.transform);
    }

    public override void CalPrice()
    {

    }

    public override void SetCountLabel()
    {
        List<CRingInfo> items = CGameInfo.Instance.m_RingList;

        m_CountText.text = items.Count.ToString() + "/20";
    }
}
