using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Achievements (job 17): checks move a slot START -> REWARD, a claim pays from the "achievement" sheet.</summary>
public class AchievementTests : GameTest
{
	/// <summary>
	/// The first chapter clear (the leader's fade-out end) reaches chapter 1: STAGE1_REACH turns
	/// REWARD with a notice on screen; claimed from the achievement popup it pays 10 gems (sheet
	/// row 0: count 10, type 0) and turns CLEAR.
	/// </summary>
	[Fact]
	public void AChapterClearOpensTheFirstAchievementAndItsClaimPaysGems()
	{
		Scene.Boot();
		int slot = (int)CGameInfo.eAchievement.STAGE1_REACH;
		Assert.Equal((int)CGameInfo.eAchievement.START, CGameInfo.Instance.m_Achievement[slot]);

		CPartyManager.Instance.GetLeader().FadeOutEndCallback();

		Assert.Equal(1, CGameInfo.Instance.MaxOpendMapIdx);
		Assert.Equal((int)CGameInfo.eAchievement.REWARD, CGameInfo.Instance.m_Achievement[slot]);
		CDataExcel texts = CResourceManager.Instance["uistring"];
		Assert.Equal(string.Format(texts["chearAchievemant"], texts["achievement0label"]), CNotiManager.Instance.m_Text.text);

		CAchievementItem item = OpenAchievements()[slot];
		Assert.True(Clickable(item.m_Button));
		long gems = CGameInfo.Instance[CGameInfo.eGoodsType.GEM];
		item.OnClick();
		Assert.Equal(gems + 10, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal((int)CGameInfo.eAchievement.CLEAR, CGameInfo.Instance.m_Achievement[slot]);
	}

	/// <summary>
	/// Attack skill level 10 reaches ATTACK_RAISE1 (threshold 10) but not ATTACK_RAISE2 (100),
	/// whose button stays locked. The claim pays 5 runes (sheet row 12: count 5, type 1); the
	/// claimed slot hides its button, and later checks or a reopened popup do not offer it again.
	/// </summary>
	[Fact]
	public void ARuneAchievementIsClaimedOnceAndOneBelowItsThresholdStaysLocked()
	{
		Scene.Boot();
		int reached = (int)CGameInfo.eAchievement.ATTACK_RAISE1, next = (int)CGameInfo.eAchievement.ATTACK_RAISE2;
		CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] = 10;
		CAchievementManager.Instance.CheckAttackLevel();
		Assert.Equal((int)CGameInfo.eAchievement.REWARD, CGameInfo.Instance.m_Achievement[reached]);
		Assert.Equal((int)CGameInfo.eAchievement.START, CGameInfo.Instance.m_Achievement[next]);

		CAchievementItem[] items = OpenAchievements();
		Assert.False(Clickable(items[next].m_Button));
		Assert.True(Clickable(items[reached].m_Button));
		long runes = CGameInfo.Instance[CGameInfo.eGoodsType.RUNE];
		items[reached].OnClick();
		Assert.Equal(runes + 5, CGameInfo.Instance[CGameInfo.eGoodsType.RUNE]);
		Assert.False(Clickable(items[reached].m_Button));

		CAchievementManager.Instance.Init();
		Assert.Equal((int)CGameInfo.eAchievement.CLEAR, CGameInfo.Instance.m_Achievement[reached]);
		items = OpenAchievements();
		Assert.False(Clickable(items[reached].m_Button));
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>
	/// A Unity button takes a click only when it is shown and interactable.
	/// </summary>
	static bool Clickable(Selectable button)
	{
		return button.gameObject.activeInHierarchy && button.interactable;
	}

	/// <summary>The home page's achievement button; the popup's items by achievement index.</summary>
	static CAchievementItem[] OpenAchievements()
	{
		((CHomePage)CMainTap.Instance.m_TapPages[0]).OnAchievementBntClick();
		return GameObject.Find("achievementPopup").GetComponentsInChildren<CAchievementItem>().OrderBy(i => int.Parse(i.name)).ToArray();
	}
}
