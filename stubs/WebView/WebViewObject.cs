// Stand-in for the unity-webview plugin's WebViewObject component: no browser; the calls do nothing.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	public void Init(Callback cb, bool transparent, string ua, Callback err, Callback ld, bool enableWKWebView)
	{
	}

	public void LoadURL(string url)
	{
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
	}
}
