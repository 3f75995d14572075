// Stand-in for the Naver cafe SDK (GLink): no cafe; each call is logged.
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

	public void setWidgetStartPosition(bool isLeft, int heightPercentage)
	{
		Debug.Log("GLink: setWidgetStartPosition(" + isLeft + ", " + heightPercentage + ")");
	}

	public void executeArticle(int articleId)
	{
		Debug.Log("GLink: executeArticle(" + articleId + ")");
	}
}
