// Stand-in for the unity-webview plugin's WebViewObject component: no browser; it keeps what it was
// given (callbacks, user agent, URL, margins, visibility).
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	public Callback OnMessage;
	public Callback OnError;
	public Callback OnLoaded;
	public bool Transparent;
	public string UserAgent;
	public bool EnableWKWebView;
	public bool Initialized;
	public string Url;
	public int MarginLeft, MarginTop, MarginRight, MarginBottom;
	public bool Visible;

	public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback ld = null, bool enableWKWebView = false)
	{
		OnMessage = cb;
		Transparent = transparent;
		UserAgent = ua;
		OnError = err;
		OnLoaded = ld;
		EnableWKWebView = enableWKWebView;
		Initialized = true;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		MarginLeft = left;
		MarginTop = top;
		MarginRight = right;
		MarginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}
}
