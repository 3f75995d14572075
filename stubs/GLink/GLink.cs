// Stand-in for the Naver cafe SDK (GLink): no cafe; each call is logged and recorded in Calls.
using System.Collections.Generic;
using UnityEngine;

public class GLink
{
	static GLink s_Instance;

	public static GLink sharedInstance()
	{
		if (s_Instance == null)
			s_Instance = new GLink();
		return s_Instance;
	}

	public readonly List<string> Calls = new List<string>();

	public void setWidgetStartPosition(bool isLeft, int heightPercentage)
	{
		Record("setWidgetStartPosition(" + isLeft + ", " + heightPercentage + ")");
	}

	public void executeArticle(int articleId)
	{
		Record("executeArticle(" + articleId + ")");
	}

	void Record(string call)
	{
		Calls.Add(call);
		Debug.Log("GLink: " + call);
	}
}
