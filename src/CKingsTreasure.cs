/*
 * Random reward offer. Show picks one of the four etype values, stores an amount in m_Cnt and
 * shows the matching description. OnOk hides the popup and plays a video ad. When the ad ends,
 * OnAdsEndCallback grants the stored type and amount, or rolls an item, and shows a message. The
 * static OnMakeItemAutoSpider grants a smaller reward at once with its own rolls and no ad. Grades
 * come from one roll of 0..9999 checked against the unique, epic and rare thresholds in that
 * order, with NORMAL as the fallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CKingsTreasure : CPopupBase
{
	private enum etype
	{
		GOLD,
		ITEM,
		GEM,
		RUNE,
	}

	/// <summary>
	/// m_Type and m_Cnt carry the offer from Show to OnAdsEndCallback.
	/// </summary>
	private etype m_Type;
	private int m_Cnt;

	public Text m_MiddleText;

	// Use this for initialization
	void Start()
	{

	}

	public override void Show()
	{
		base.Show();

		// Random.Range(0, 4) gives 0..3, covering all four enum values.
		m_Type = (etype)Random.Range(0, 4);

		Debug.Log(m_Type.ToString());

		string text = string.Empty;
		switch (m_Type)
		{
			case etype.GOLD:
				// The cast truncates the boosted coin value before multiplying by 50. For example,
				// 100 coins with GOLDCHANCE 20 gives 120, so m_Cnt is 6000.
				m_Cnt = (int)(CEnemyBase.GetHaveCoin() + CEnemyBase.GetHaveCoin() * CGameInfo.Instance.GetStat(CGameInfo.eStatType.GOLDCHANCE) / 100.0) * 50;
                text = string.Format(CResourceManager.Instance["uistring"]["kingstreasuremiddlelabel0"], m_Cnt.ToString());
				break;
			case etype.GEM:
				// Random.Range(2, 6) gives 2..5, so the gem amount is 4, 6, 8 or 10.
				m_Cnt = Random.Range(2, 6) * 2;
				text = string.Format(CResourceManager.Instance["uistring"]["kingstreasuremiddlelabel2"], m_Cnt.ToString());
				break;
			case etype.RUNE:
				// Random.Range(1, 5) gives 1..4, so the rune amount is 2, 4, 6 or 8.
				m_Cnt = Random.Range(1, 5) * 2;
				text = string.Format(CResourceManager.Instance["uistring"]["kingstreasuremiddlelabel3"], m_Cnt.ToString());
				break;
			case etype.ITEM:
				// ITEM leaves m_Cnt unchanged. The item itself is rolled only when the reward is
				// granted.
				text = CResourceManager.Instance["uistring"]["kingstreasuremiddlelabel1"];
				break;
		}

		m_MiddleText.text = text;
	}

	public void OnOk()
	{
		Hide();
		// The reward is granted only if the ad manager invokes OnAdsEndCallback.
		CVidioAdsManager.Instance.Show(OnAdsEndCallback);
	}

	public static void OnMakeItemAutoSpider()
	{
		etype type = (etype)Random.Range(0, 4);

		string text = string.Empty;
		int count = 0;
		CGameInfo.eGrade grade = CGameInfo.eGrade.NORMAL;

		int randomValue = Random.Range(0, 10000);

		// The checks use one shared roll. For example, with thresholds 50, 500 and 2000, a roll of
		// 300 gives EPIC and 1500 gives RARE.
		if (randomValue < CConstValues.UniqueChance)
		{
			// The device vibrates unless the VIB option entry is true.
			if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.VIB])
				Handheld.Vibrate();
			grade = CGameInfo.eGrade.UNIQUE;
        }
		else if (randomValue < CConstValues.EpicChance)
		{
			if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.VIB])
				Handheld.Vibrate();
			grade = CGameInfo.eGrade.EPIC;
        }
		else if (randomValue < CConstValues.RareChance)
		{
			grade = CGameInfo.eGrade.RARE;
		}

		switch (type)
		{
			case etype.GOLD:
				// Gold scales with the opened map and GOLDCHANCE. For example, OpenedMapIdx 9, a
				// roll of 60 (from 50..99) and GOLDCHANCE 100 give 10 * 60 * 100 / 100 = 600.
				// GOLDCHANCE 0 gives 0.
				count = (int)((CGameInfo.Instance.OpenedMapIdx + 1) * Random.Range(50, 100) * CGameInfo.Instance.GetStat(CGameInfo.eStatType.GOLDCHANCE) / 100.0);
				CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] += count;
				break;
			case etype.GEM:
				count = 2;
				CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += count;
				break;
			case etype.RUNE:
				count = 1;
				CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
				break;
			case etype.ITEM:
				// Values 0-3 are used as a gear type and 4 yields a ring, so a ring comes up one
				// time in five.
				int rand = Random.Range(0, 5);

				if (rand < 4)
				{
					CGearInfo gear = CItemFactory.CreateItem((CGearInfo.eGearType)rand, grade, CGameInfo.Instance.MaxOpendMapIdx + 1);
					text = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(gear), gear.m_Grade));
                    Debug.Log(text);
					// Passes false to AddGear, whereas OnAdsEndCallback passes true. This path
					// also opens the get-item popup.
					CGameInfo.Instance.AddGear(gear, false);
					CPopupManager.Instance.ShowGetItem(gear);
					CEquipPage.Instance.Invalidate();
				}
				else
				{
					// The ring does not use the grade rolled above.
					CRingInfo ring = CItemFactory.CreateRing();
					text = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetRingName(ring.m_Idx), ring.m_Grade));
					Debug.Log(text);
					CGameInfo.Instance.AddRing(ring, false);
					CPopupManager.Instance.ShowGetRingPopup(ring);
					CEquipPage.Instance.Invalidate();
				}

				break;
		}
	}

	public void OnAdsEndCallback()
	{
		string text = string.Empty;
		CGameInfo.eGrade grade = CGameInfo.eGrade.NORMAL;

		int randomValue = UnityEngine.Random.Range(0, 10000);

		// In this method the UNIQUE branch does not vibrate; only EPIC does.
		if (randomValue < CConstValues.UniqueChance)
		{
            grade = CGameInfo.eGrade.UNIQUE;
		}
		else if (randomValue < CConstValues.EpicChance)
		{
			if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.VIB])
                Handheld.Vibrate();
            grade = CGameInfo.eGrade.EPIC;
		}
		else if (randomValue < CConstValues.RareChance)
		{
			grade = CGameInfo.eGrade.RARE;
		}

		// Amounts here come from Show, not from new rolls, except for ITEM.
		switch (m_Type)
		{
			case etype.GOLD:
				text = string.Format(CResourceManager.Instance["uistring"]["goldreawrd"], m_Cnt.ToString());
				CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] += m_Cnt;
				break;
			case etype.GEM:
				text = string.Format(CResourceManager.Instance["uistring"]["gemreward"], m_Cnt.ToString());
				CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += m_Cnt;
				break;
			case etype.RUNE:
				text = string.Format(CResourceManager.Instance["uistring"]["runereward"], m_Cnt.ToString());
				CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += m_Cnt;
				break;
			case etype.ITEM:
				int rand = Random.Range(0, 5);

				if (rand < 4)
				{
					CGearInfo gear = CItemFactory.CreateItem((CGearInfo.eGearType)rand, grade, CGameInfo.Instance.MaxOpendMapIdx + 1);
					text = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(gear), gear.m_Grade));
					CGameInfo.Instance.AddGear(gear, true);
					CEquipPage.Instance.Invalidate();
				}
				else
				{
					CRingInfo ring = CItemFactory.CreateRing();
					text = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(ring), ring.m_Grade));
					CGameInfo.Instance.AddRing(ring, true);
					CEquipPage.Instance.Invalidate();
				}

				break;
		}
		CPopupManager.Instance.ShowDebug(text, null);
	}
}
