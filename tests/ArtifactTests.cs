/*
 * Tests for the artifact tab, driven through its click handlers and the confirm popup, covering
 * crafting, upgrading, evolving, selling, locking and extending the slots. Each test boots the
 * scene first, then calls ArtifactTab, so the owned artifacts are in the game info before the tab
 * is shown. The checks read the rune balance, button states and texts, the hero stats and the
 * saved game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Artifacts (job 9): craft, upgrade, evolve, sell and extend on the artifact tab, paid in runes.</summary>
public class ArtifactTests : GameTest
{
	/// <summary>
	/// Reads CGameInfo.Instance on every access, so it always points at the instance that the
	/// latest boot set up.
	/// </summary>
	static CGameInfo Info => CGameInfo.Instance;

	/// <summary>After the boot: these artifacts owned (as a save would hold them), then the artifact tab (tab 3) shown.</summary>
	static CArtifactPage ArtifactTab(params CArtifactBase[] owned)
	{
		// Added before the tab is shown, just as a loaded save would already hold them.
		foreach (CArtifactBase artifact in owned)
			Info.AddArtifact(artifact);
		CMainTap.Instance.OnSkillChecked(3);
		return CArtifactPage.Instance;
	}

	static CArtifactItem ItemOf(CArtifactPage page, CArtifactBase artifact)
	{
		// Matches by reference; Single throws when no item, or more than one, shows the artifact.
		return page.m_Items.Single(item => item.m_Data == artifact);
	}

	/// <summary>Every hero stat as SetHeroStat last left it.</summary>
	static double[] Stats()
	{
		// One value per stat index from 0 to MAX-1, so comparing two arrays tells whether any stat
		// moved.
		return Enumerable.Range(0, (int)CGameInfo.eStatType.MAX).Select(i => Info.GetStat((CGameInfo.eStatType)i)).ToArray();
	}

	[Fact]
	public void CraftingSpendsFourRunesPlusTwoPerOwnedArtifactAndAddsALevelOneArtifactToTheStats()
	{
		Scene.Boot();
		CArtifactPage page = ArtifactTab();
		double[] stats = Stats();
		// Nothing is owned yet, so the price is 4 + 2 × 0 = 4 and the balance pays it exactly.
		Info[CGameInfo.eGoodsType.RUNE] = 4;
		Assert.Equal("4", page.m_PriceText.text);
		Assert.True(page.m_CraftBtn.interactable);

		page.OnCraftClick();
		ConfirmPopup();

		CArtifactBase crafted = Assert.Single(Info.m_ArtiList);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.RUNE]);
		Assert.Equal(1, crafted.m_Level);
		Assert.Null(crafted.m_Option);
		Assert.NotEqual(stats, Stats());
		Assert.True(ItemOf(page, crafted).gameObject.activeSelf);
		// One owned: the next costs 6, which 0 runes cannot pay.
		Assert.Equal("6", page.m_PriceText.text);
		Assert.False(page.m_CraftBtn.interactable);
		// Saved() returns a separate copy, so the test compares the type rather than the
		// reference.
		Assert.Equal(crafted.m_Type, Assert.Single(Saved().m_ArtiList).m_Type);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheCraftPriceStopsAtFiftyRunesAndCraftingNeedsThePriceAndAFreeSlot()
	{
		Scene.Boot();
		Info[CGameInfo.eLevels.ARTIFACT] = 5;
		// There are 24 artifacts, with i % 12 cycling the 12 types so each appears twice. The
		// uncapped price would be 4 + 2 × 24 = 52, which the cap cuts to 50.
		CArtifactBase[] owned = Enumerable.Range(0, 24).Select(i => CItemFactory.CreateArtifact((CArtifactBase.eArtifactType)(i % 12))).ToArray();
		CArtifactPage page = ArtifactTab(owned);
		// Artifact level 5 gives 10 + 5 × 3 = 25 slots, which leaves one free.
		Assert.Equal(25, Info.MaxArtiCount);
		Info[CGameInfo.eGoodsType.RUNE] = 49;
		Assert.Equal("50", page.m_PriceText.text);
		Assert.False(page.m_CraftBtn.interactable);
		page.OnCraftClick();
		// A price the balance can't pay opens no confirm popup and crafts nothing.
		Assert.False(CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL].gameObject.activeSelf);
		Assert.Equal(24, Info.m_ArtiList.Count);

		Info[CGameInfo.eGoodsType.RUNE] = 50;
		Assert.True(page.m_CraftBtn.interactable);
		page.OnCraftClick();
		ConfirmPopup();
		Assert.Equal(25, Info.m_ArtiList.Count);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.RUNE]);

		// All 25 slots are taken: no craft, whatever the runes.
		Info[CGameInfo.eGoodsType.RUNE] = 1000;
		Assert.False(page.m_CraftBtn.interactable);
	}

	[Fact]
	public void UpgradingCostsTenRunesPerLevelStopsAtFiveAndRaisesTheArtifactsStat()
	{
		Scene.Boot();
		CArtifactBase sword = CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.SWORD, 4);
		CArtifactPage page = ArtifactTab(sword);
		// The later check expects this value plus 25, that is 5 levels × 5 %.
		double attackRate = Info.GetStat(CGameInfo.eStatType.ATTACKRATE);
		CArtifactItem item = ItemOf(page, sword);
		// Level 4 costs 4 × 10 = 40, so 39 runes are one short.
		Info[CGameInfo.eGoodsType.RUNE] = 39;
		Assert.Equal("40", item.m_CostText.text);
		Assert.False(item.m_UpgradeBtn.interactable);
		item.OnUpgradeBtnClick();
		Assert.Equal(4, sword.m_Level);

		Info[CGameInfo.eGoodsType.RUNE] = 40;
		Assert.True(item.m_UpgradeBtn.interactable && item.m_UpgradeBtn.gameObject.activeSelf);
		item.OnUpgradeBtnClick();

		Assert.Equal(5, sword.m_Level);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.RUNE]);
		// The sword gives 5 % attack per level.
		Assert.Equal(attackRate + 25, Info.GetStat(CGameInfo.eStatType.ATTACKRATE));
		// Level 5 is the top: the upgrade button goes, the evolution button comes.
		item = ItemOf(page, sword);
		Assert.False(item.m_UpgradeBtn.gameObject.activeSelf);
		Assert.True(item.m_EvolutionBtn.gameObject.activeSelf);
	}

	[Fact]
	public void EvolvingNeedsLevelFiveAndTwentyRunesAndAddsASavedSubOption()
	{
		Scene.Boot();
		CArtifactBase sword = CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.SWORD, 5);
		CArtifactBase clover = CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.CLOVER, 4);
		CArtifactPage page = ArtifactTab(sword, clover);
		Assert.False(ItemOf(page, clover).m_EvolutionBtn.gameObject.activeSelf);
		CArtifactItem item = ItemOf(page, sword);
		Info[CGameInfo.eGoodsType.RUNE] = 19;
		Assert.True(item.m_EvolutionBtn.gameObject.activeSelf);
		Assert.False(item.m_EvolutionBtn.interactable);
		item.OnEvolutionBtnClick();
		Assert.Null(sword.m_Option);

		Info[CGameInfo.eGoodsType.RUNE] = 20;
		Assert.True(item.m_EvolutionBtn.interactable);
		item.OnEvolutionBtnClick();

		Assert.NotNull(sword.m_Option);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.RUNE]);
		// The saved copy is a different object, so it is found by its type.
		CArtifactBase saved = Saved().m_ArtiList.Single(a => a.m_Type == CArtifactBase.eArtifactType.SWORD);
		Assert.Equal(sword.m_Option.m_Type, saved.m_Option.m_Type);
		Assert.Equal(sword.m_Option.m_Value, saved.m_Option.m_Value);
	}

	[Fact]
	public void SellingReturnsTwoRunesTakesTheStatsAwayAndALockedArtifactCannotBeSold()
	{
		Scene.Boot();
		CArtifactBase sword = CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.SWORD, 3);
		CArtifactBase belt = CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.BELT);
		CArtifactPage page = ArtifactTab(sword, belt);
		Info[CGameInfo.eGoodsType.RUNE] = 5;

		CArtifactItem item = ItemOf(page, sword);
		Assert.True(item.m_SellBtn.interactable);
		// The baseline taken after SetHeroStat includes the level-3 sword's 3 × 5 = 15, which the
		// sale takes away.
		Info.SetHeroStat();
		double attackRate = Info.GetStat(CGameInfo.eStatType.ATTACKRATE);
		item.OnSellBtnClick();
		ConfirmPopup();
		Assert.Equal(new[] { belt }, Info.m_ArtiList);
		// The sale adds 2 runes: 5 + 2 = 7.
		Assert.Equal(7, Info[CGameInfo.eGoodsType.RUNE]);
		// The sold sword's 5 per level leaves the hero's stats at once.
		Assert.Equal(attackRate - 15, Info.GetStat(CGameInfo.eStatType.ATTACKRATE));

		item = ItemOf(page, belt);
		// Setting isOn fires onValueChanged only when the value actually changes; OnToggleClick
		// then applies the lock.
		item.m_ToggleObj.isOn = true;
		item.OnToggleClick();
		Assert.True(belt.m_bIsLocked);
		Assert.False(item.m_SellBtn.interactable);
	}

	[Fact]
	public void ExtendingCostsAHundredRunesForThreeSlotsUpToLevelTwenty()
	{
		Scene.Boot();
		// Level 19 is one below the cap of 20, so a single extension reaches it.
		Info[CGameInfo.eLevels.ARTIFACT] = 19;
		CArtifactPage page = ArtifactTab();
		Info[CGameInfo.eGoodsType.RUNE] = 99;
		Assert.False(page.m_ExtendButton.interactable);
		Info[CGameInfo.eGoodsType.RUNE] = 100;
		Assert.True(page.m_ExtendButton.interactable && page.m_ExtendObj.activeSelf);

		page.OnExtendBtnClick();
		ConfirmPopup();

		Assert.Equal(20, Info[CGameInfo.eLevels.ARTIFACT]);
		Assert.Equal(10 + 20 * 3, Info.MaxArtiCount);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.RUNE]);
		// No artifacts are owned and there are 10 + 20 × 3 = 70 slots.
		Assert.Equal("0/70", page.m_CountText.text);
		// Level 20 is the last: the extend row is hidden.
		Assert.False(page.m_ExtendObj.activeSelf);
	}
}
