// Stand-in for the CrossShock cross-promotion SDK: holds a list of promoted apps (empty unless a test
// fills Ads) and, one frame after Get_GetList, hands a copy to the game's free-shop page and popup by
// SendMessage("SetData", list). An empty list is not sent (the free shop re-asks whenever its list is
// empty, which would loop every frame). The other calls are logged and recorded.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class adItem
{
	public string Name;
	public string Introduce;
	public string AppKey;
}

public class csCrossShock : MonoBehaviour
{
	static csCrossShock s_Instance;

	/// <summary>Made on first use on its own GameObject "CrossShock", kept across scene loads.</summary>
	public static csCrossShock Instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("CrossShock");
				s_Instance = go.AddComponent<csCrossShock>();
			}
			return s_Instance;
		}
	}

	/// <summary>Names of the game objects whose SetData(List&lt;adItem&gt;) receives the list.</summary>
	public static readonly string[] Receivers = { "freeadstab", "freeShopPopup" };

	public List<adItem> Ads = new List<adItem>();
	public int GameStarts;
	public int ListRequests;
	public int ListsDelivered;
	public List<string> Clicks = new List<string>();
	public List<int> RewardChecks = new List<int>();
	bool m_bDeliveryPending;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Get_GameStart()
	{
		GameStarts++;
		Debug.Log("CrossShock: game start");
	}

	public void Get_GetList()
	{
		ListRequests++;
		if (m_bDeliveryPending)
			return;
		m_bDeliveryPending = true;
		StartCoroutine(DeliverList());
	}

	IEnumerator DeliverList()
	{
		yield return null;
		m_bDeliveryPending = false;
		if (Ads.Count == 0)
			yield break;
		ListsDelivered++;
		for (int i = 0; i < Receivers.Length; i++)
		{
			GameObject go = GameObject.Find(Receivers[i]);
			if (go != null)
				go.SendMessage("SetData", new List<adItem>(Ads));
		}
	}

	public void Get_Click(string appKey)
	{
		Clicks.Add(appKey);
		Debug.Log("CrossShock: click " + appKey);
	}

	public void Get_RewardCheck(int type)
	{
		RewardChecks.Add(type);
		Debug.Log("CrossShock: reward check " + type);
	}
}
