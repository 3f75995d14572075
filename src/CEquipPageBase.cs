/*
 * Shows one gear type as a pool of CEquipItem rows. Init prebuilds 20 rows. Invalidate sorts the
 * player's gear of m_Type, grows the pool if needed, binds rows in sorted order and hides the
 * rest. Subclasses choose m_Type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CEquipPageBase : MonoBehaviour {

	public GraphicRaycaster m_Controller;
	public GameObject m_Prefabs;
	public GameObject m_Content;
	
	protected CGearInfo.eGearType m_Type;
	public Text m_CountText;

	protected List<CEquipItem> m_Items = new List<CEquipItem>();
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetVisible(bool bisvisible)
	{
		// A hidden page stays active but moves to x = -10000 and stops taking raycasts; showing it
		// moves it back and redraws it.
		m_Controller.enabled = bisvisible;
		if (bisvisible)
		{
			gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y);
			Invalidate();
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(-10000, gameObject.transform.localPosition.y);
		}
	}
	
	public virtual void Invalidate()
	{
		List<CGearInfo> src = CGameInfo.Instance.m_GearList[(int)m_Type];
		List<CGearInfo> sortData = new List<CGearInfo>();

		// An insertion sort: highest grade first, then level, then upgrade count, with ties placed
		// in front. Entries already marked equipped are never the insertion point, so an item goes
		// before the first unequipped entry it outranks, or else at the end. Example: grades 1
		// then 3 put the 3 at index 0.
		for (int i = 0; i < src.Count; i++)
		{
			bool bisadded = false;
			for (int j = 0; j < sortData.Count; j++)
			{
				if (sortData[j].m_bIsEquiped)
				{
					continue;
				}
				else if (src[i].m_Grade > sortData[j].m_Grade)
				{
					bisadded = true;
					sortData.Insert(j, src[i]);
					break;
				}
				else if (src[i].m_Grade == sortData[j].m_Grade)
				{
					if (src[i].m_Level > sortData[j].m_Level)
					{
						bisadded = true;
						sortData.Insert(j, src[i]);
						break;
					}
					else if (src[i].m_Level == sortData[j].m_Level && src[i].m_UpgradeCnt >= sortData[j].m_UpgradeCnt)
					{
						bisadded = true;
						sortData.Insert(j, src[i]);
						break;
					}
				}
			}
			if (bisadded == false)
			{
				sortData.Add(src[i]);
			}
		}

		// The pool only grows; surplus rows are cleared and hidden, not destroyed.
		if (sortData.Count > m_Items.Count)
		{
			for (int i = m_Items.Count; i < sortData.Count; i++)
			{
				CreateOne();
			}
		}

		for (int i = 0; i < m_Items.Count; i++)
		{
			if (i >= sortData.Count)
			{
				m_Items[i].Clear();
			}
			else
			{
				m_Items[i].SetData(sortData[i]);
			}
		}

		SetCountLabel();
		CalPrice();
	}

	public virtual void CalPrice()
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].CalPrice();
		}
	}

	public virtual void CreateOne()
	{
		GameObject obj = GameObject.Instantiate(m_Prefabs);
		m_Items.Add(obj.GetComponent<CEquipItem>());
		obj.name = "item_" + m_Items.Count;
		obj.transform.SetParent(m_Content.transform);
	}

	public virtual void SetCountLabel()
	{
		List<CGearInfo> src = CGameInfo.Instance.m_GearList[(int)m_Type];

		// The "/20" matches the 20 rows Init creates.
		m_CountText.text = src.Count.ToString() + "/20";
	}
	public virtual void Init()
	{
		for (int i = 0; i < 20; i++)
		{
			CreateOne();
		}
	}

	public virtual void Tick() { }
}
