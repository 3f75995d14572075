/*
 * Per-session tally panel. Show zeroes m_Values, sets m_bIsShow, stops all sounds and repaints
 * every label by calling each Plus method with zero. Other code then calls the Plus methods to add
 * amounts. Each Plus method does nothing while m_bIsShow is false and writes to a fixed slot of
 * m_Labels. The Text children under m_LableAnchor must therefore be ordered as chapter, gold, gem,
 * rune, stone, the four item grades and the two boxes, eleven in all. Hiding clears the flag,
 * hides the labels and restarts the theme BGM.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDivePopup : CPopupBase
{
	public GameObject m_FreeShopBtn;
	public GameObject m_LableAnchor;

	private static CDivePopup m_Instance;

	public static CDivePopup Instance
	{
		get
		{
			// The instance is resolved lazily by finding the GameObject named "divePopup" and
			// cached in a static field.
			if (m_Instance == null)
			{
				m_Instance = GameObject.Find("divePopup").GetComponent<CDivePopup>();
			}

			return m_Instance;
		}
	}

	private Text[] m_Labels;
	private long[] m_Values;

	/// <summary>
	/// The flag is static, so one flag covers every instance.
	/// </summary>
	public static bool m_bIsShow = false;

	public void Init()
	{
		// GetComponentsInChildren returns Texts in hierarchy order and by default skips inactive
		// ones. m_Values is sized to match, so the slots align with the labels.
		m_Labels = m_LableAnchor.GetComponentsInChildren<Text>();
		m_Values = new long[m_Labels.Length];
		Debug.Log("count = " + m_Labels.Length);
	}

	void Awake()
	{
		// Init runs on the Instance object, so the labels are collected before any Show.
		Instance.Init();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public override void Show()
	{
		// Totals restart at zero on every Show.
		for (int i = 0; i < m_Values.Length; i++)
			m_Values[i] = 0;

		// The flag must be set before the Plus calls below, or they would return without drawing.
		m_bIsShow = true;
		base.Show();
		m_LableAnchor.SetActive(true);
		m_FreeShopBtn.SetActive(false);
		SetChapter();
		PlusMoney(0);
		PlusGem(0);
		PlusRune(0);
		PlusStone(0);
		PlusUniqueItem();
		PlusEpicitem();
		PlusRareItem();
		PlusNormalitem();
		PlusUniqueBox();
		PlusNormalBox();
        CSoundManager.Instance.StopAll();
	}

	public override void HideEvent()
	{
		m_bIsShow = false;
		base.HideEvent();
		m_LableAnchor.SetActive(false);
		CSoundManager.Instance.PlayBGM(CGameInfo.Instance.CurTheme);
	}

	public override void Hide()
	{
		// The flag is also cleared by HideEvent, which Hide calls directly after base.Hide.
		m_bIsShow = false;
		base.Hide();
		HideEvent();
	}

	public void SetChapter()
	{
		if (m_bIsShow == false)
			return;

		int idx = 0;
        m_Labels[idx].text = "chapter " + (CGameInfo.Instance.CurMapIdx + 1);
	}

	public void PlusMoney(int money)
	{
		if (m_bIsShow == false)
			return;

		int idx = 1;
		// Totals are longs. For example, PlusMoney(120) twice after Show displays "gold : 240".
		m_Values[idx] += money;
		m_Labels[idx].text = "gold : " + m_Values[idx];
	}

	public void PlusGem(int gem)
	{
		if (m_bIsShow == false)
			return;

		int idx = 2;
		m_Values[idx] += gem;
		m_Labels[idx].text = "gem : " + m_Values[idx];
	}

	public void PlusRune(int rune)
	{
		if (m_bIsShow == false)
			return;

		int idx = 3;
		m_Values[idx] += rune;
		m_Labels[idx].text = "rune : " + m_Values[idx];
	}

	public void PlusStone(int stone)
	{
		if (m_bIsShow == false)
			return;

		int idx = 4;
		m_Values[idx] += stone;
		m_Labels[idx].text = "stone : " + m_Values[idx];
	}

	public void PlusUniqueItem(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 5;
		m_Values[idx] += count;
		m_Labels[idx].text = "uniqueitem : " + m_Values[idx];
	}

	public void PlusEpicitem(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 6;
		m_Values[idx] += count;
		m_Labels[idx].text = "epicitem : " + m_Values[idx];
	}

	public void PlusRareItem(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 7;
		m_Values[idx] += count;
		m_Labels[idx].text = "rareitem : " + m_Values[idx];
	}

	public void PlusNormalitem(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 8;
		m_Values[idx] += count;
		m_Labels[idx].text = "normalitem : " + m_Values[idx];
	}

	public void PlusUniqueBox(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 9;
		m_Values[idx] += count;
		m_Labels[idx].text = "gold Box : " + m_Values[idx];
	}

	public void PlusNormalBox(int count = 0)
	{
		if (m_bIsShow == false)
			return;

		int idx = 10;
		m_Values[idx] += count;
		m_Labels[idx].text = "normal Box : " + m_Values[idx];
	}
}
