/*
 * Each test boots the scene, writes levels, chapters and goods straight into the CGameInfo
 * singleton, opens the rebirth page through RebirthPage and then calls its handlers directly.
 * After changing values, tests call RebirthPage again before checking buttons; results are checked
 * on the page's labels and buttons and on the Saved() copy.
 */
using UnityEngine;
using Xunit;

/// <summary>Rebirth (job 12): the rebirth itself and the rebirth skills on the rebirth page of the special tab.</summary>
public class RebirthTests : GameTest
{
	static CGameInfo Info => CGameInfo.Instance;

	/// <summary>The special tab (4) on its rebirth page (2).</summary>
	static CRevivePage RebirthPage()
	{
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(2);
		return CRevivePage.Instance;
	}

	static CNormalPopup NormalPopup => (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];

	[Fact]
	public void ARebirthPaysPointsForTheChapterResetsTheRunAndAddsAFellow()
	{
		Scene.Boot();
		Info.OpenedMapIdx = 1500;
		Info.CurMapIdx = 1500;
		Info[CGameInfo.eGoodsType.MONEY] = 12345;
		// 7 points held beforehand, so the total after the rebirth is 7 + 2000 = 2007.
		Info[CGameInfo.eGoodsType.REBIRTHPOINT] = 7;
		// Nonzero skill levels, so the reset to 0 checked below is visible.
		Info[CGameInfo.eSkillType.ATTACK] = 30;
		Info[CGameInfo.eSkillType.TIME] = 4;
		CRevivePage page = RebirthPage();
		// 1 point per chapter up to 1000, 2 per chapter in the second thousand: 1000 + 2 * 500.
		Assert.Equal("2000", page.m_PriceText.text);
		Assert.True(page.m_RebirthBtn.interactable);

		page.OnRebirthBtnClick();
		ConfirmPopup();

		Assert.Equal(2007, Info[CGameInfo.eGoodsType.REBIRTHPOINT]);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.MONEY]);
		Assert.Equal(0, Info.CurMapIdx);
		Assert.Equal(0, Info.OpenedMapIdx);
		for (int i = 0; i < (int)CGameInfo.eSkillType.MAX; ++i)
			Assert.Equal(0, Info[(CGameInfo.eSkillType)i]);
		Assert.Single(Info.m_FellowList);
		Assert.Equal(1, Info[CGameInfo.eLevels.REBIRTH]);
		// The label is one above eLevels.REBIRTH, which is 1 here.
		Assert.Equal("LV.2", page.m_LevelText.text);
		// OpenedMapIdx is back to 0, below the 100 a rebirth needs.
		Assert.False(page.m_RebirthBtn.interactable);
		CGameInfo saved = Saved();
		Assert.Equal(2007, saved[CGameInfo.eGoodsType.REBIRTHPOINT]);
		Assert.Equal(0, saved.OpenedMapIdx);
		Assert.Single(saved.m_FellowList);
		Assert.Equal(1, saved[CGameInfo.eLevels.REBIRTH]);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void RebirthIsRefusedBelowChapterHundred()
	{
		Scene.Boot();
		// One chapter short of 100: no popup opens, and nothing changes.
		Info.OpenedMapIdx = 99;
		Info[CGameInfo.eGoodsType.MONEY] = 500;
		CRevivePage page = RebirthPage();
		Assert.False(page.m_RebirthBtn.interactable);
		page.OnRebirthBtnClick();
		Assert.False(NormalPopup.gameObject.activeSelf);
		Assert.Equal(99, Info.OpenedMapIdx);
		Assert.Equal(500, Info[CGameInfo.eGoodsType.MONEY]);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.REBIRTHPOINT]);

		Info.OpenedMapIdx = 100;
		page = RebirthPage();
		Assert.True(page.m_RebirthBtn.interactable);
	}

	[Fact]
	public void ARebirthSkillCostsItsPointsRaisesItsStatAndStopsAtTwenty()
	{
		Scene.Boot();
		// Level 19 is one short of the cap of 20, and 99 points one short of the price of 100.
		Info[CGameInfo.eRebirthSkillType.MAXSPEED] = 19;
		Info[CGameInfo.eGoodsType.REBIRTHPOINT] = 99;
		CRebirthItem item = RebirthPage().m_Items[(int)CGameInfo.eRebirthSkillType.MAXSPEED];
		Assert.Equal("100", item.m_PriceText.text);
		Assert.False(item.m_UpgradeBtn.interactable);
		item.OnUpgradeBtnClick();
		Assert.Equal(19, Info[CGameInfo.eRebirthSkillType.MAXSPEED]);

		Info[CGameInfo.eGoodsType.REBIRTHPOINT] = 100;
		// Opened again so the row reflects the new balance.
		item = RebirthPage().m_Items[(int)CGameInfo.eRebirthSkillType.MAXSPEED];
		Assert.True(item.m_UpgradeBtn.interactable && item.m_UpgradeBtn.gameObject.activeSelf);
		item.OnUpgradeBtnClick();

		Assert.Equal(20, Info[CGameInfo.eRebirthSkillType.MAXSPEED]);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.REBIRTHPOINT]);
		// Max speed: 800 base, +10 per level.
		Assert.Equal(800 + 20 * 10, Info.GetStat(CGameInfo.eStatType.SPEEDMAX));
		// 20 levels at +10 each.
		Assert.Equal("200", item.m_CurText.text);
		// Level 20 is the cap: the button is gone.
		Assert.False(item.m_UpgradeBtn.gameObject.activeSelf);
	}
}
