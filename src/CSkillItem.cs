/*
 * One skill-upgrade row for m_Type: it spends MONEY to raise that skill's level in CGameInfo, then
 * redraws level, value, next gain and price. When the page's once-toggle is on, a press buys every
 * affordable level at once through Upgrade. Otherwise it buys one level and keeps buying while
 * held, with Update calling UpgradeOne. Each purchase refreshes the row, the page's affordability,
 * hero stats and the matching achievement check.
 */
using UnityEngine;

using UnityEngine.UI;
public class CSkillItem : MonoBehaviour {

	public Text m_LvLabel;
	public Text m_ValueLabel;
	public Text m_PriceLabel;
	public Text m_NextLabel;

	public Button m_ButtonObj;

	public CGameInfo.eSkillType m_Type;

	public Toggle m_Clip;

	/// <summary>
	/// The last values written to the labels. The -1 start makes the first InvalidateAlways write
	/// them all; later calls rewrite only what changed.
	/// </summary>
	int m_Level = -1;
	long m_Value = -1;
	int m_Price = -1;
	int m_Next = -1;

	/// <summary>
	/// Seconds until the next repeat purchase, and the current repeat interval.
	/// </summary>
	float m_TimeForUpgrade;
	float m_TimeForUpgradeSpeedup;
	bool m_bIsClicked = false;

	bool m_bIsReadonly = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bIsClicked)
		{
			m_TimeForUpgrade -= Time.deltaTime;
			if (m_TimeForUpgrade <= 0)
			{
				if (UpgradeOne())
				{
					// Repeat intervals run 0.3, 0.25, 0.2, 0.15 and 0.1 seconds, then stay at the
					// 0.05 floor.
					m_TimeForUpgradeSpeedup -= 0.05f;
                    if (m_TimeForUpgradeSpeedup <= 0.05f)
                    {
                        m_TimeForUpgradeSpeedup = 0.05f;
                    }
					m_TimeForUpgrade = m_TimeForUpgradeSpeedup;
				}
				else
				{
					// Repeating stops at the first failed purchase, at the level cap or when money
					// runs short.
					m_TimeForUpgrade = 0f;
					m_bIsClicked = false;
				}
			}
		}
	}

	public bool UpgradeOne()
	{
		int levelcount = CGameInfo.Instance[m_Type];
		int price = CDataManager.GetSkillMoney(m_Type, CGameInfo.Instance[m_Type] + 1);
		int max = CDataManager.GetSkillMaxLevel(m_Type);
		// A negative max level means no cap.
		if (levelcount >= max && max >= 0)
		{
			m_ButtonObj.gameObject.SetActive(false);
			return false;
		}
		if (price > CGameInfo.Instance[CGameInfo.eGoodsType.MONEY])
			return false;
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] -= price;
		CGameInfo.Instance[m_Type]++;

		Invalidate();
		CSkillPage.Instance.CalPrice();
		CGameInfo.Instance.SetHeroStat();

		if (m_Type == CGameInfo.eSkillType.ATTACK)
		{
			CAchievementManager.Instance.CheckAttackLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.AGILITY)
		{
			CAchievementManager.Instance.CheckAgilityLevel();
		}
        else if (m_Type == CGameInfo.eSkillType.BLOCK)
        {
            CAchievementManager.Instance.CheckBlock();
        }
        else if (m_Type == CGameInfo.eSkillType.CRITICAL)
		{
			CAchievementManager.Instance.CheckCriticalLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.DEFENCE)
		{
			CAchievementManager.Instance.CheckDefenceLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.SPEED)
		{
			CAchievementManager.Instance.CheckSpeedLevel();
		}

		return true;
	}
	public bool Upgrade()
	{
        long money = CGameInfo.Instance[CGameInfo.eGoodsType.MONEY];
		// Spends from a local copy of money and writes it back once. Example: with 100 money and
		// next prices 30, 40 and 50, two levels are bought, 30 is left, and the loop stops at 50.
		while (true)
		{
			int levelcount = CGameInfo.Instance[m_Type];
			int price = CDataManager.GetSkillMoney(m_Type, CGameInfo.Instance[m_Type] + 1);
			int max = CDataManager.GetSkillMaxLevel(m_Type);
			if (levelcount >= max && max >= 0)
			{
				m_ButtonObj.gameObject.SetActive(false);
				break;
			}
			if (price > money)
				break;
			money -= price;
			CGameInfo.Instance[m_Type]++;
		}
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] = money;

		// The achievement check runs once after the loop, not once per level bought.
		if (m_Type == CGameInfo.eSkillType.ATTACK)
		{
			CAchievementManager.Instance.CheckAttackLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.AGILITY)
		{
			CAchievementManager.Instance.CheckAgilityLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.BLOCK)
		{
			CAchievementManager.Instance.CheckBlock();
		}
		else if (m_Type == CGameInfo.eSkillType.CRITICAL)
		{
			CAchievementManager.Instance.CheckCriticalLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.DEFENCE)
		{
			CAchievementManager.Instance.CheckDefenceLevel();
		}
		else if (m_Type == CGameInfo.eSkillType.SPEED)
		{
			CAchievementManager.Instance.CheckSpeedLevel();
		}

		Invalidate();
		CSkillPage.Instance.CalPrice();
		CGameInfo.Instance.SetHeroStat();
		return true;
	}

	public void OnBtnClick()
	{
		if (m_ButtonObj.interactable == false)
		{
			return;
		}
		if (CSkillPage.Instance.m_SkillupOnceToggle.isOn)
		{
			Upgrade();
		}
		else
		{
			// The first level is bought at once; Update repeats after 0.3 seconds while
			// m_bIsClicked stays set.
			m_bIsClicked = true;
			UpgradeOne();
			m_TimeForUpgradeSpeedup = 0.3f;
			m_TimeForUpgrade = m_TimeForUpgradeSpeedup;
			Debug.Log("OnBtnClick");
		}
	}
	public void OnBtnRelease()
	{
		// If the button was disabled during a hold, this returns early; the repeat loop then ends
		// on the next failed UpgradeOne.
		if (m_ButtonObj.interactable == false)
		{
			return;
		}
		m_bIsClicked = false;
		m_TimeForUpgrade = 0f;
		Debug.Log("OnBtnRelease");
	}
	public void InvalidateAlways()
	{
		int levelcount = CGameInfo.Instance[m_Type];
		int max = CDataManager.GetSkillMaxLevel(m_Type);
		if (levelcount >= max && max >= 0)
		{
			// At the cap, a clip selection on this skill resets to 0, and the clip toggle is
			// hidden.
			if (CGameInfo.Instance.m_SelectedClipIdx == (int)m_Type)
			{
				CUIManager.Instance.SetClipSelect(0);
			}
			if (CGameInfo.Instance.m_bIsHaveClip)
			{
				m_Clip.gameObject.SetActive(false);
			}
			m_ButtonObj.gameObject.SetActive(false);
		}
		else
		{
			m_ButtonObj.gameObject.SetActive(true);
			// Below the cap, the clip toggle shows only if the player has a clip.
			m_Clip.gameObject.SetActive(CGameInfo.Instance.m_bIsHaveClip);
		}
		long value = CDataManager.GetSkillAmount(m_Type, levelcount);
		int price = CDataManager.GetSkillMoney(m_Type, CGameInfo.Instance[m_Type] + 1);
		int next = CDataManager.GetSkillNextAmount(m_Type, levelcount);

		if (m_Level != levelcount)
		{
			m_LvLabel.text = levelcount.ToString();
			m_Level = levelcount;
		}
		if (m_Value != value)
		{
			m_ValueLabel.text = value.ToString();
			m_Value = value;
			// These types show their value and next gain with a "%" suffix.
			if (m_Type == CGameInfo.eSkillType.AGILITY || m_Type == CGameInfo.eSkillType.CRITICAL
				|| m_Type == CGameInfo.eSkillType.TIME 
				|| m_Type == CGameInfo.eSkillType.STRONG
				|| m_Type == CGameInfo.eSkillType.CRIDAMAGE
				|| m_Type == CGameInfo.eSkillType.BLOCK)
				m_ValueLabel.text += "%";
		}
		if(m_Price != price)
		{
			// Formatted with thousands separators.
			m_PriceLabel.text = CUtile.GetCommaNumber<int>(price);
			m_Price = price;
		}
		if (m_Next != next)
		{
			m_NextLabel.text = "+ " + next.ToString();
			m_Next = next;
			if (m_Type == CGameInfo.eSkillType.AGILITY || m_Type == CGameInfo.eSkillType.CRITICAL
																				  || m_Type == CGameInfo.eSkillType.TIME
																				 || m_Type == CGameInfo.eSkillType.STRONG
																				 || m_Type == CGameInfo.eSkillType.CRIDAMAGE
																				 || m_Type == CGameInfo.eSkillType.BLOCK)
				m_NextLabel.text += "%";
		}
		CalPrice();
	}
	public void Invalidate()
	{
		int levelcount = CGameInfo.Instance[m_Type];
		// Redraws only when the level changed since the last draw; InvalidateAlways recomputes
		// every time.
		if (m_Level != levelcount)
		{
			InvalidateAlways();
		}
	}
	public void CalPrice()
	{
		int price = CDataManager.GetSkillMoney(m_Type, CGameInfo.Instance[m_Type] + 1);
		// Labels turn red and the button is disabled when the next level costs more than current
		// money; white and enabled otherwise. They change only when that state flips.
		if (price > CGameInfo.Instance[CGameInfo.eGoodsType.MONEY])
		{
			if (m_bIsReadonly == false)
			{
				m_NextLabel.color = new Color(255, 0, 0);
				m_PriceLabel.color = new Color(255, 0, 0);
				m_ButtonObj.interactable = false;
				m_bIsReadonly = true;
			}
		}
		else
		{
			if (m_bIsReadonly == true)
			{
				m_PriceLabel.color = new Color(255, 255, 255);
				m_NextLabel.color = new Color(255, 255, 255);
				m_ButtonObj.interactable = true;
				m_bIsReadonly = false;
			}
		}
	}
}
