// Stand-in for the CrossShock cross-promotion SDK: it promotes no apps, so the list the free shop asks
// for never comes; the other calls are logged.
using UnityEngine;

public class adItem
{
	public string Name;
	public string Introduce;
	public string AppKey;
}

public class csCrossShock
{
	static csCrossShock s_Instance;

	public static csCrossShock Instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = new csCrossShock();
			return s_Instance;
		}
	}

	public void Get_GameStart()
	{
		Debug.Log("CrossShock: game start");
	}

	public void Get_GetList()
	{
	}

	public void Get_Click(string appKey)
	{
		Debug.Log("CrossShock: click " + appKey);
	}

	public void Get_RewardCheck(int type)
	{
		Debug.Log("CrossShock: reward check " + type);
	}
}
