/*
 * Each test boots the scene, builds bare CPetInfo objects with Pet, adds them and opens the page
 * through PetPage, then finds rows with ItemOf and calls their handlers directly. Results are read
 * from the shared CGameInfo singleton (pet list, gems, stats, the m_NotEpicPetCount counter) and
 * from Saved(). Gems are set one short of a price and then to the exact price, so a refusal
 * changes nothing and a success ends at zero.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Pets (job 10): hatch, equip, upgrade, evolve and sell on the pet page of the special tab, paid in gems.</summary>
public class PetTests : GameTest
{
	static CGameInfo Info => CGameInfo.Instance;

	/// <summary>After the boot: these pets owned (as a save would hold them), then the special tab (4) on its pet page (0).</summary>
	static CPetPage PetPage(params CPetInfo[] owned)
	{
		// The pets are added before the tab opens, so the rows the page builds include them.
		Info.m_PetList.AddRange(owned);
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(0);
		return CPetPage.Instance;
	}

	/// <summary>
	/// Only grade and upgrade count are set; options, lock and equip state keep their defaults, and
	/// tests add options themselves.
	/// </summary>
	static CPetInfo Pet(CGameInfo.eGrade grade, int upgrades)
	{
		CPetInfo pet = new CPetInfo();
		pet.m_Grade = grade;
		pet.m_UpgradeCnt = upgrades;
		return pet;
	}

	/// <summary>
	/// Looked up once by reflection because m_Data is private; if the field were renamed, GetField
	/// would return null and ItemOf would throw.
	/// </summary>
	static readonly FieldInfo s_ItemData = typeof(CPetItem).GetField("m_Data", BindingFlags.Instance | BindingFlags.NonPublic);

	/// <summary>The shown row of this pet (the page sorts the rows).</summary>
	static CPetItem ItemOf(CPetPage page, CPetInfo pet)
	{
		// GetValue returns object, so == compares references and the row must hold this very
		// instance; Single throws when no row, or more than one, shows it.
		return page.GetComponentsInChildren<CPetItem>().Single(item => s_ItemData.GetValue(item) == pet);
	}

	static CPopupBase NormalPopup => CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];

	[Fact]
	public void HatchingSpendsAHundredGemsAndAddsAPetUntilTheListIsFull()
	{
		Scene.Boot();
		// 19 pets, so the one hatch fills the list to 20.
		CPetPage page = PetPage(Enumerable.Range(0, 19).Select(i => Pet(CGameInfo.eGrade.NORMAL, 1)).ToArray());
		Info[CGameInfo.eGoodsType.GEM] = 100;
		Assert.True(page.m_HatchBtn.interactable && page.m_HatchBtn.gameObject.activeSelf);

		page.OnHatchBtnClick();
		ConfirmPopup();

		Assert.Equal(20, Info.m_PetList.Count);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.GEM]);
		CPetInfo hatched = Info.m_PetList[19];
		// A hatch below EPIC counts toward the pity; EPIC or UNIQUE clears it.
		Assert.Equal(hatched.m_Grade < CGameInfo.eGrade.EPIC ? 1 : 0, Info.m_NotEpicPetCount);
		Assert.Equal(20, Saved().m_PetList.Count);
		Assert.Equal(20, page.GetComponentsInChildren<CPetItem>().Length);
		// 20 of 20: the hatch button is gone.
		Assert.False(page.m_HatchBtn.gameObject.activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AfterThreeHatchesBelowEpicTheNextIsAtLeastEpicAndAHatchNeedsAHundredGems()
	{
		Scene.Boot();
		CPetPage page = PetPage();
		Info.m_NotEpicPetCount = 3;
		// 99 gems, one short: the button is disabled and a click opens no confirm popup.
		Info[CGameInfo.eGoodsType.GEM] = 99;
		Assert.False(page.m_HatchBtn.interactable);
		page.OnHatchBtnClick();
		Assert.False(NormalPopup.gameObject.activeSelf);
		Assert.Empty(Info.m_PetList);

		Info[CGameInfo.eGoodsType.GEM] = 100;
		page.OnHatchBtnClick();
		ConfirmPopup();

		Assert.True(Info.m_PetList[0].m_Grade >= CGameInfo.eGrade.EPIC, "grade " + Info.m_PetList[0].m_Grade);
		Assert.Equal(0, Info.m_NotEpicPetCount);
	}

	[Fact]
	public void TheEquippedPetUpgradesForFiftyGemsPerGradeUpToFive()
	{
		Scene.Boot();
		// EPIC at 4 upgrades with the attack option: 10 % each gives ATTACKRATE 40 once equipped,
		// and one more upgrade reaches 5.
		CPetInfo pet = Pet(CGameInfo.eGrade.EPIC, 4);
		pet.m_Options.Add(new CPetAttack());
		CPetPage page = PetPage(pet);
		CPetItem item = ItemOf(page, pet);
		Assert.False(item.m_UpgradBtn.gameObject.activeSelf);

		item.OnEquipBtnClick();
		Assert.True(pet.m_bIsEquiped);
		// The attack option gives 10 % per upgrade.
		Assert.Equal(40, Info.GetStat(CGameInfo.eStatType.ATTACKRATE));
		// Fetched again after equipping, since the page sorts its rows and the earlier row may now
		// show another pet.
		item = ItemOf(page, pet);
		Info[CGameInfo.eGoodsType.GEM] = 149;
		Assert.Equal("150", item.m_PriceLabel.text);
		Assert.True(item.m_UpgradBtn.gameObject.activeSelf);
		Assert.False(item.m_UpgradBtn.interactable);

		Info[CGameInfo.eGoodsType.GEM] = 150;
		Assert.True(item.m_UpgradBtn.interactable);
		item.OnUpgradeBtnClick();

		Assert.Equal(5, pet.m_UpgradeCnt);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(50, Info.GetStat(CGameInfo.eStatType.ATTACKRATE));
		Assert.False(ItemOf(page, pet).m_UpgradBtn.gameObject.activeSelf);
	}

	/// <summary>A theme option gives 2 agility per upgrade on its own theme's map, like the agility option.</summary>
	[Fact]
	public void AThemeOptionRaisesAgilityOnItsThemesMap()
	{
		Scene.Boot();
		CPetInfo pet = Pet(CGameInfo.eGrade.EPIC, 3);
		// 3 upgrades at 2 agility each: +6 on the current theme.
		pet.m_Options.Add(new CPetTheme(Info.CurTheme));
		CPetPage page = PetPage(pet);
		double agility = Info.GetStat(CGameInfo.eStatType.AGILITY);

		ItemOf(page, pet).OnEquipBtnClick();

		Assert.Equal(agility + 6, Info.GetStat(CGameInfo.eStatType.AGILITY));
	}

	/// <summary>Swapping an EPIC pet for a RARE one of the same kind takes the EPIC effect off the pet.</summary>
	[Fact]
	public void SwappingAnEpicPetForARareOneTakesItsEffectOff()
	{
		Scene.Boot();
		CPetInfo epic = Pet(CGameInfo.eGrade.EPIC, 1);
		CPetInfo rare = Pet(CGameInfo.eGrade.RARE, 1);
		CPetPage page = PetPage(epic, rare);
		ItemOf(page, epic).OnEquipBtnClick();
		// The single CPet under the party object; while the EPIC pet is equipped it carries one
		// CHeroParticle.
		CPet shown = GameObject.Find("PartyManager").GetComponentsInChildren<CPet>().Single();
		Assert.Single(shown.GetComponentsInChildren<CHeroParticle>());

		ItemOf(page, rare).OnEquipBtnClick();

		Assert.Empty(shown.GetComponentsInChildren<CHeroParticle>());
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void OnlyAUniquePetAtFiveEvolvesForFiftyGemsAndItsSubOptionIsSaved()
	{
		Scene.Boot();
		CPetInfo unique = Pet(CGameInfo.eGrade.UNIQUE, 5);
		CPetInfo epic = Pet(CGameInfo.eGrade.EPIC, 5);
		// Only the first qualifies: the EPIC pet has the wrong grade and this UNIQUE one is one
		// upgrade short.
		CPetInfo young = Pet(CGameInfo.eGrade.UNIQUE, 4);
		CPetPage page = PetPage(unique, epic, young);
		Assert.False(ItemOf(page, epic).m_EvolutionBtn.gameObject.activeSelf);
		Assert.False(ItemOf(page, young).m_EvolutionBtn.gameObject.activeSelf);
		CPetItem item = ItemOf(page, unique);
		Info[CGameInfo.eGoodsType.GEM] = 49;
		Assert.True(item.m_EvolutionBtn.gameObject.activeSelf);
		Assert.False(item.m_EvolutionBtn.interactable);
		item.OnEvolutionBtnClick();
		Assert.Null(unique.m_SubOption);

		Info[CGameInfo.eGoodsType.GEM] = 50;
		Assert.True(item.m_EvolutionBtn.interactable);
		item.OnEvolutionBtnClick();

		Assert.NotNull(unique.m_SubOption);
		Assert.Equal(0, Info[CGameInfo.eGoodsType.GEM]);
		// Saved() holds separate copies, so the pet is found by grade and upgrade count; only the
		// evolved one is UNIQUE at 5.
		CPetInfo saved = Saved().m_PetList.Single(p => p.m_Grade == CGameInfo.eGrade.UNIQUE && p.m_UpgradeCnt == 5);
		Assert.Equal(unique.m_SubOption.m_Type, saved.m_SubOption.m_Type);
		Assert.Equal(unique.m_SubOption.m_Value, saved.m_SubOption.m_Value);
	}

	[Fact]
	public void SellingGivesTenGemsAsksFirstFromEpicUpAndALockedPetCannotBeSold()
	{
		Scene.Boot();
		CPetInfo normal = Pet(CGameInfo.eGrade.NORMAL, 1);
		CPetInfo epic = Pet(CGameInfo.eGrade.EPIC, 3);
		CPetInfo locked = Pet(CGameInfo.eGrade.RARE, 1);
		CPetPage page = PetPage(normal, epic, locked);
		// 5 gems to start: the NORMAL sale adds 10 with no popup, giving 15; the EPIC sale waits
		// for confirmation, then gives 25.
		Info[CGameInfo.eGoodsType.GEM] = 5;

		ItemOf(page, normal).OnBreakBtnClick();
		Assert.False(NormalPopup.gameObject.activeSelf);
		Assert.Equal(15, Info[CGameInfo.eGoodsType.GEM]);

		ItemOf(page, epic).OnBreakBtnClick();
		Assert.Equal(15, Info[CGameInfo.eGoodsType.GEM]);
		ConfirmPopup();
		Assert.Equal(25, Info[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(new[] { locked }, Info.m_PetList);

		CPetItem item = ItemOf(page, locked);
		// The toggle is set and then its handler called, as a tap would; the locked pet's break
		// button is then disabled and a click sells nothing.
		item.m_LockBtn.isOn = true;
		item.OnLockBtnClick();
		Assert.True(locked.m_bIsLocked);
		Assert.False(item.m_BreakBtn.interactable);
		item.OnBreakBtnClick();
		Assert.Single(Info.m_PetList);
		Assert.Equal(25, Info[CGameInfo.eGoodsType.GEM]);
	}
}
