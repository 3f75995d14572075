/*
 * Message popup. Text comes from a "uistring" key or a raw string. Without a callback it shows
 * only OK and hides itself after 4 seconds. With a callback it shows OK/Cancel, has no timer and
 * runs the callback from OnOkCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNormalPopup : CPopupBase
{
	/// <summary>
	/// Set by the overloads that take a callback. Run only from OnOkCallback.
	/// </summary>
	private System.Action m_Callback;

	public Text m_Text;
	public GameObject m_OnlyOk;
	public GameObject m_OkCancel;

	/// <summary>
	/// Seconds until the popup hides itself. Zero disables the timer.
	/// </summary>
	float m_Time;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
        if (m_Time != 0)
		{
			m_Time -= Time.deltaTime;
			if (m_Time <= 0)
			{
				m_Time = 0;
				Hide();
			}
		}
    }

	public override void Show(string key)
	{
		m_Text.text = CResourceManager.Instance["uistring"][key];
		m_Time = 4;

		m_OnlyOk.SetActive(true);
		m_OkCancel.SetActive(false);

		base.Show();
	}

	public override void Show(string key, System.Action callback)
	{
		m_Text.text = CResourceManager.Instance["uistring"][key];
		m_Callback = callback;
		// A popup waiting for a choice must not close on its own, so the timer is armed only
		// without a callback.
		if (callback == null)
			m_Time = 4;
		else
			m_Time = 0;

		m_OnlyOk.SetActive(callback == null);
		m_OkCancel.SetActive(callback != null);

		base.Show();
	}

	public override void ShowDebug(string str, System.Action callback)
	{
		m_Text.text = str;
		if (callback == null)
			m_Time = 4;
		else
			m_Time = 0;

		m_Callback = callback;

		m_OnlyOk.SetActive(callback == null);
		m_OkCancel.SetActive(callback != null);

		base.Show();
	}

	public void OnOk()
	{
		Hide();
	}

	public void OnOkCallback()
	{
		// Hiding first means a popup the callback shows, even this one again, is not closed right
		// after.
		Hide();
		if (m_Callback != null)
			m_Callback();
	}
}
