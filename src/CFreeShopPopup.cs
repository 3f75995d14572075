/*
 * List of adItem rows. Each row is instantiated from m_Prefabs under m_Content and kept in m_Items
 * for reuse. Show() alone hides every row. Show(data) calls SetData, which first grows the pool to
 * data.Count and then activates and fills the first data.Count rows, hiding the rest. For example,
 * 3 rows and 5 items create 2 rows; a later list of 2 items hides rows 2-4.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFreeShopPopup : CPopupBase
{
	public GameObject m_Content;
	public GameObject m_Prefabs;

	private static CFreeShopPopup m_Instance;
	public static CFreeShopPopup Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = GameObject.Find("freeShopPopup").GetComponent<CFreeShopPopup>();

			return m_Instance;
		}
	}

	List<CFreeShopItem> m_Items = new List<CFreeShopItem>();

	void Awake()
	{
		// Reading Instance caches the singleton when this object wakes.
		CFreeShopPopup instance = Instance;
	}

	// Use this for initialization
	void Start()
	{

	}

	public override void Show()
	{
		base.Show();
		for(int i =0;i<m_Items.Count;i++)
			m_Items[i].gameObject.SetActive(false);
	}

	public void SetData(List<adItem> data)
	{
		if (data.Count > m_Items.Count)
		{
			for (int i = m_Items.Count; i < data.Count; i++)
			{
				CreateOne();
			}
		}

		for (int i = 0; i < m_Items.Count; i++)
		{
			if (i < data.Count)
			{
				m_Items[i].gameObject.SetActive(true);
				m_Items[i].SetData(data[i]);
			}
			else
			{
				m_Items[i].gameObject.SetActive(false);
			}
		}
	}

	public override void Show(List<adItem> data)
	{
		base.Show();
		SetData(data);
	}

	public void CreateOne()
	{
		// The prefab must carry a CFreeShopItem component, or a null entry is added to m_Items.
		GameObject go = GameObject.Instantiate(m_Prefabs);
		go.transform.SetParent(m_Content.transform);
		m_Items.Add(go.GetComponent<CFreeShopItem>());
    }
}
