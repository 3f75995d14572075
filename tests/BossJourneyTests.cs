using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The boss journey (job 5): opening, the fight from the boss page, its reward, cooldown and upgrade.</summary>
public class BossJourneyTests : GameTest
{
	[Fact]
	public void ABossOpensOnceItsChapterIsReached()
	{
		CGameInfo.Instance.Init();
		CGameInfo.Instance.MaxOpendMapIdx = 19;
		CBossJournyManager.Instance.Init();
		Assert.True(CGameInfo.Instance.m_BossJourneyList[0].m_bIsOpened);
		Assert.False(CGameInfo.Instance.m_BossJourneyList[1].m_bIsOpened);

		CGameInfo.Instance.MaxOpendMapIdx = 20;
		CBossJournyManager.Instance.CheckOpenBossJourney();
		Assert.True(CGameInfo.Instance.m_BossJourneyList[1].m_bIsOpened);
		Assert.False(CGameInfo.Instance.m_BossJourneyList[2].m_bIsOpened);
	}

	/// <summary>
	/// Boss 0 (boss sheet: openchapter 10, cooltime 4 h, special 0 = 10 gems, rewardtype 5 = a
	/// weapon) fought from its combat button: the party leaves for the boss map, kills the boss
	/// (left at 1 HP by an earlier fight), and the kill stamps server time, pays, saves and starts
	/// the 4 h countdown on the boss page.
	/// </summary>
	[Fact]
	public void ABossFoughtToItsEndPaysItsSheetRewardAndStartsItsCooldown()
	{
		StartServer();
		Scene.Boot();
		CBossJourneyInfo info = CGameInfo.Instance.m_BossJourneyList[0];
		CBossItem item = ReachBoss(10, info);
		CSuperBoss boss = GameObject.Find("boss").GetComponent<CSuperBoss>();
		long gems = CGameInfo.Instance[CGameInfo.eGoodsType.GEM];
		int weapons = CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count;
		long before = CWebCallManager.Instance.GetTickCount();

		Assert.True(Scene.RunUntil(() => info.m_Time != 0, 300), "the boss was not killed");

		Assert.InRange(info.m_Time, before, CWebCallManager.Instance.GetTickCount());
		Assert.True(boss.xPos < 0);
		Assert.Equal(gems + 10, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(weapons + 1, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count);
		// The item level is one past the highest chapter reached.
		Assert.Equal(11, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Last().m_Level);
		// The next fight starts at full HP again.
		Assert.Equal(CDataManager.GetBossHp(10), info.m_CurHp);
		Frames(1);
		Assert.False(item.m_CombatBtn.gameObject.activeSelf);
		Assert.True(item.m_RemainTimeLabel.gameObject.activeSelf);
		Assert.Matches("^(4 : 00 : 00|3 : 59 : 5[0-9])$", item.m_RemainTimeLabel.text);
		CGameInfo saved = Saved();
		Assert.Equal(info.m_Time, saved.m_BossJourneyList[0].m_Time);
		// A local notification calls the player back when the 4 h cooldown ends.
		Assert.Equal(4 * 3600 * 1000L, Area730.Notifications.AndroidNotifications.Scheduled[10000].Delay);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// The network is lost during the fight (the game asks for server time again on resume and gets
	/// none): the kill is refused, the boss keeps 1 HP, no cooldown, no reward, a caution shows.
	/// </summary>
	[Fact]
	public void ABossKilledWithoutServerTimeKeepsOneHpAndGivesNoReward()
	{
		StartServer();
		Scene.Boot();
		CBossJourneyInfo info = CGameInfo.Instance.m_BossJourneyList[0];
		ReachBoss(10, info);
		CSuperBoss boss = GameObject.Find("boss").GetComponent<CSuperBoss>();
		long gems = CGameInfo.Instance[CGameInfo.eGoodsType.GEM];
		int weapons = CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count;
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		Engine.SetApplicationPaused(true);
		Engine.SetApplicationPaused(false);
		Assert.False(CWebCallManager.Instance.bIsConnected);

		Assert.True(Scene.RunUntil(() => boss.xPos < 0, 300), "the boss was not killed");

		Assert.Equal(1, info.m_CurHp);
		Assert.Equal(0, info.m_Time);
		Assert.Equal(gems, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(weapons, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count);
		Assert.Empty(Area730.Notifications.AndroidNotifications.Scheduled);
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.Equal(CResourceManager.Instance["uistring"]["bossnotclearcaution"], popup.m_Text.text);
	}

	/// <summary>
	/// The other reward kinds of the boss sheet, each boss killed through the game's damage path on
	/// its own boss map: 15 = 160 gems + a shield, 16 = 170 runes + a ring, 17 = 180 stones + a
	/// pet; rewardgrade 2 means at least EPIC for the shield and the pet.
	/// </summary>
	[Fact]
	public void EachBossPaysTheGoodsAndItemKindOfItsSheetRow()
	{
		StartServer();
		Scene.Boot();
		CGameInfo.Instance.MaxOpendMapIdx = 200;
		CBossJournyManager.Instance.CheckOpenBossJourney();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGameInfo gi = CGameInfo.Instance;
		long gems = gi[CGameInfo.eGoodsType.GEM], runes = gi[CGameInfo.eGoodsType.RUNE], stones = gi[CGameInfo.eGoodsType.ENHANCESTONE];

		Kill(15);
		Assert.Equal(gems + 160, gi[CGameInfo.eGoodsType.GEM]);
		CGearInfo shield = Assert.Single(gi.m_GearList[(int)CGearInfo.eGearType.SHIELD]);
		Assert.True(shield.m_Grade >= CGameInfo.eGrade.EPIC);
		Assert.Equal(201, shield.m_Level);

		Kill(16);
		Assert.Equal(runes + 170, gi[CGameInfo.eGoodsType.RUNE]);
		Assert.Single(gi.m_RingList);

		Kill(17);
		Assert.Equal(stones + 180, gi[CGameInfo.eGoodsType.ENHANCESTONE]);
		Assert.True(Assert.Single(gi.m_PetList).m_Grade >= CGameInfo.eGrade.EPIC);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// Boss 5 (rewardtype 3 = a pet, rewardgrade 0 = at least RARE) rolls the pet's grade against
	/// the grade chances: with the UNIQUE chance made certain, every pet it gives is UNIQUE.
	/// </summary>
	[Fact]
	public void ABossPetRewardRollsTheGradeChances()
	{
		StartServer();
		Scene.Boot();
		CGameInfo.Instance.MaxOpendMapIdx = 60;
		CBossJournyManager.Instance.CheckOpenBossJourney();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		int chance = CConstValues.UniqueChance;
		CConstValues.UniqueChance = 10000;
		try
		{
			for (int i = 0; i < 4; ++i)
			{
				CGameInfo.Instance.m_BossJourneyList[5].m_Time = 0;
				Kill(5);
			}
		}
		finally
		{
			CConstValues.UniqueChance = chance;
		}
		Assert.Equal(4, CGameInfo.Instance.m_PetList.Count);
		Assert.All(CGameInfo.Instance.m_PetList, pet => Assert.Equal(CGameInfo.eGrade.UNIQUE, pet.m_Grade));
	}

	/// <summary>
	/// Upgrades are offered while a cooldown runs. Boss 0 costs 10 gems (upgradetype 0): level 1
	/// cuts its 4 h cooldown by 3 % to 3 h 52 min 48 s, and 5 gems left lock the button. Boss 1
	/// costs 15 runes (upgradetype 1): from level 19 it reaches the cap 20 and the button goes.
	/// </summary>
	[Fact]
	public void ABossUpgradeSpendsGemsOrRunesRaisesTheLevelAndCutsTheCooldown()
	{
		StartServer();
		Scene.Boot();
		CGameInfo gi = CGameInfo.Instance;
		gi.MaxOpendMapIdx = 20;
		CBossJournyManager.Instance.CheckOpenBossJourney();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CBossItem[] items = OpenBossPage();
		// Both were fought a second ago: their cooldowns run.
		gi.m_BossJourneyList[0].m_Time = gi.m_BossJourneyList[1].m_Time = CWebCallManager.Instance.GetTickCount() - 1000;
		gi.m_BossJourneyList[1].m_Level = 19;
		gi[CGameInfo.eGoodsType.GEM] = 15;
		gi[CGameInfo.eGoodsType.RUNE] = 15;
		Frames(1);

		CBossItem gemBoss = items[0];
		Assert.StartsWith("3 : 59 :", gemBoss.m_RemainTimeLabel.text);
		Assert.True(Clickable(gemBoss.m_UpgradeBtn));
		gemBoss.OnUpgradeBtnClick();
		Assert.Equal(5, gi[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(1, gi.m_BossJourneyList[0].m_Level);
		Assert.StartsWith("3 : 52 : 4", gemBoss.m_RemainTimeLabel.text);
		Assert.False(Clickable(gemBoss.m_UpgradeBtn));
		// When the cooldown ends, the fight is offered again and the upgrade no longer.
		gi.m_BossJourneyList[0].m_Time -= 4 * 3600 * 1000L;
		Frames(1);
		Assert.True(gemBoss.m_CombatBtn.gameObject.activeSelf);
		Assert.False(gemBoss.m_UpgradeBtn.gameObject.activeSelf);

		CBossItem runeBoss = items[1];
		Assert.True(Clickable(runeBoss.m_UpgradeBtn));
		runeBoss.OnUpgradeBtnClick();
		Assert.Equal(0, gi[CGameInfo.eGoodsType.RUNE]);
		Assert.Equal(20, gi.m_BossJourneyList[1].m_Level);
		Frames(1);
		Assert.False(runeBoss.m_UpgradeBtn.gameObject.activeSelf);
	}

	// ---------------------------------------------------------------- helpers

	static bool Clickable(Selectable button)
	{
		return button.gameObject.activeInHierarchy && button.interactable;
	}

	/// <summary>The special tab, then its boss sub-page; the items by boss index.</summary>
	static CBossItem[] OpenBossPage()
	{
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(3);
		return GameObject.Find("bosspage").GetComponentsInChildren<CBossItem>().OrderBy(i => int.Parse(i.name)).ToArray();
	}

	/// <summary>
	/// Opens the bosses up to the chapter, waits for server time and the party's first fight, then
	/// clicks the boss's combat button (the boss left at 1 HP) and runs until the party fights on
	/// the boss map.
	/// </summary>
	static CBossItem ReachBoss(int chapter, CBossJourneyInfo info)
	{
		CGameInfo.Instance.MaxOpendMapIdx = chapter;
		CBossJournyManager.Instance.CheckOpenBossJourney();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CBossItem item = OpenBossPage()[info.m_Idx];
		CHero leader = CPartyManager.Instance.GetLeader();
		// Walks and fades run at 10 frames a second to keep the test short; the fight runs at 30.
		Assert.True(Scene.RunUntil(() => leader.m_Status == CHero.eStatus.ONGAME, 200, 0.1f));
		Assert.False(item.m_BlackAnchor.activeSelf);
		Assert.True(Clickable(item.m_CombatBtn));
		info.m_CurHp = 1;
		item.OnCombatBtnClick();
		Assert.True(Scene.RunUntil(() => CMapBuilder.Instance.bIsBossMap && leader.m_Status == CHero.eStatus.ONGAME, 200, 0.1f), "the party never fought on the boss map");
		return item;
	}

	/// <summary>
	/// Begins the boss map as CMapBuilder.GoToBossNextStep does (the boss at 1 HP), hits the boss
	/// through CEnemyBase.SetDamage and runs until it has landed and died.
	/// </summary>
	static void Kill(int idx)
	{
		CBossJourneyInfo info = CGameInfo.Instance.m_BossJourneyList[idx];
		info.m_CurHp = 1;
		CGameManager.Instance.NewGame(info);
		Frames(1);
		CSuperBoss boss = GameObject.Find("boss").GetComponent<CSuperBoss>();
		boss.SetDamage(boss.MaxHP, false, 100f);
		Assert.True(Scene.RunUntil(() => info.m_Time != 0, 100), "boss " + idx + " was not killed");
	}
}
