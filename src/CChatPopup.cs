/*
 * Chat popup built on a WebViewObject on the same GameObject. Awake fetches the component, Start
 * initialises it, loads the page and sets margins, and Show/Hide toggle its visibility together
 * with the close button. Hide checks the component for null; Show does not.
 */
using UnityEngine;
using System;

public class CChatPopup : CPopupBase
{
	public GameObject m_CloseBtn;

	WebViewObject webViewObject;

	void Awake()
	{
		webViewObject = gameObject.GetComponent<WebViewObject>();
	}

	// Use this for initialization
	void Start()
	{
		StartWebView();

		string url = "http://www.game.example:9000/";

		webViewObject.LoadURL(url);

		webViewObject.SetMargins(30, 120, 30, 50);
		webViewObject.SetVisibility(true);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public override void Show()
	{
		base.Show();
		m_CloseBtn.SetActive(true);

		webViewObject.SetVisibility(true);
	}

	public override void Hide()
	{
		base.Hide();
		if (webViewObject != null)
		{
			webViewObject.SetVisibility(false);
		}
		m_CloseBtn.SetActive(false);
	}
	/// <summary>
	/// The callback only logs messages sent from the page's JavaScript. A fixed mobile Safari user
	/// agent string is passed along with it.
	/// </summary>
	public void StartWebView()
	{
		webViewObject.Init((msg) =>
		{
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		},
		false,
		"Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
		null, null, false);
	}
}
