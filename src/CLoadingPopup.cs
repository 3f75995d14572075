using UnityEngine;
using UnityEngine.UI;

public class CLoadingPopup : MonoBehaviour
{
	public Text m_Text;

	// Use this for initialization
	void Start()
	{
		// Centres the panel in its parent when it first starts.
		transform.localPosition = Vector3.zero;
	}

	private static CLoadingPopup m_Instance;

	public static CLoadingPopup Instance
	{
		get
		{
			if (m_Instance == null)
			{
				// Resolved by finding the GameObject named "loadingPopup". Awake then hides it, so
				// it starts hidden.
				m_Instance = GameObject.Find("loadingPopup").GetComponent<CLoadingPopup>();
            }
			return m_Instance;
		}
	}

	void Awake()
	{
		Instance.Hide();
    }

	/// <summary>
	/// Seconds left before the panel hides itself. Zero means idle.
	/// </summary>
	float m_Time;

	// Update is called once per frame
	void Update()
	{
		if (m_Time != 0)
		{
			string str = "WAITING...!!";
			m_Time -= Time.deltaTime;
			if (m_Time <= 0)
			{
				m_Time = 0;
				Hide();
			}

			// The text loses one character per 0.3 s and wraps at the string length. For example,
			// 4.5 s gives 15 % 12 = 3, so "WAITING.." is shown. trimCount stays below the length,
			// so at least one character remains.
			int trimCount = (int)(m_Time / 0.3f) % (str.Length);
			m_Text.text = str.Remove(str.Length - trimCount);
		}
	}

	public void Show()
	{
		// Each Show restarts the 5-second timeout.
		m_Time = 5;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
