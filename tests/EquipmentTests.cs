using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Gear on the equipment tab (job 7): equip, enhance with stones, break for stones, lock, and the
/// worn gear's stats in CGameInfo.SetHeroStat. Stats are from the WEAPON / ARMOR sheets.
/// </summary>
public class EquipmentTests : GameTest
{
	static CGearInfo Gear(CGearInfo.eGearType type, int idx, CGameInfo.eGrade grade = CGameInfo.eGrade.NORMAL, int upgrade = 0)
	{
		return new CGearInfo { m_Type = type, m_Idx = idx, m_Grade = grade, m_UpgradeCnt = upgrade };
	}

	/// <summary>
	/// Boots with the given stones, gives the gear as a drop does (the first of a slot is worn at
	/// once) and opens the equipment tab on the page of the first gear.
	/// </summary>
	static void Open(long stones, params CGearInfo[] gears)
	{
		Scene.Boot();
		CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] = stones;
		foreach (CGearInfo gear in gears)
			CGameInfo.Instance.AddGear(gear);
		CMainTap.Instance.OnSkillChecked(2);
		CEquipPage.Instance.OnToggleSelected((int)gears[0].m_Type);
	}

	static readonly FieldInfo s_RowData = typeof(CEquipItem).GetField("m_Data", BindingFlags.Instance | BindingFlags.NonPublic);

	/// <summary>The row of the gear's page that shows this gear.</summary>
	static CEquipItem Row(CGearInfo gear)
	{
		CEquipItem row = Array.Find(CEquipPage.Instance[gear.m_Type].m_Content.GetComponentsInChildren<CEquipItem>(), r => s_RowData.GetValue(r) == gear);
		Assert.NotNull(row);
		return row;
	}

	static long Stones
	{
		get { return CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE]; }
	}

	/// <summary>
	/// Weapon key 1 (damage 50) is worn; equipping weapon key 5 (damage 250, critical 5, power 50)
	/// swaps them, and the hero gets 45 (attack skill level 0) + 250 attack, 5 critical, 50 power.
	/// </summary>
	[Fact]
	public void EquippingGearWearsItAndItsStatsReachTheHero()
	{
		CGearInfo worn = Gear(CGearInfo.eGearType.WEAPON, 1);
		CGearInfo better = Gear(CGearInfo.eGearType.WEAPON, 5);
		Open(0, worn, better);
		CEquipItem row = Row(better);
		Assert.True(row.m_EquipBntAnchor.activeSelf);

		row.OnEquipBtnClick();

		Assert.Same(better, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON][0]);
		Assert.True(better.m_bIsEquiped);
		Assert.False(worn.m_bIsEquiped);
		Assert.Equal(295, CGameInfo.Instance.GetStat(CGameInfo.eStatType.ATTACK));
		Assert.Equal(5, CGameInfo.Instance.GetStat(CGameInfo.eStatType.CRITICAL));
		Assert.Equal(50, CGameInfo.Instance.GetStat(CGameInfo.eStatType.POWER));
		Assert.True(Row(better).m_SelectedObj.activeSelf);
		Assert.True(Row(worn).m_EquipBntAnchor.activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// Only the worn gear shows the enhance button. NORMAL +0 -> +1 costs GetEnhanceStoneCount = 1
	/// stone; with none left the button is not interactable. +1 gives 10 % more of the base: weapon
	/// key 5 attack 250 -> 275.
	/// </summary>
	[Fact]
	public void EnhancingTheWornGearSpendsStonesAndRaisesItsStats()
	{
		CGearInfo worn = Gear(CGearInfo.eGearType.WEAPON, 5);
		CGearInfo spare = Gear(CGearInfo.eGearType.WEAPON, 1);
		Open(1, worn, spare);
		Assert.False(Row(spare).m_UpgradBtn.gameObject.activeSelf);
		CEquipItem row = Row(worn);
		Assert.True(row.m_UpgradBtn.gameObject.activeSelf && row.m_UpgradBtn.interactable);

		row.OnUpgradeBtnClick();

		Assert.Equal(1, worn.m_UpgradeCnt);
		Assert.Equal(0, Stones);
		Assert.False(Row(worn).m_UpgradBtn.interactable);
		Assert.Equal(45 + 275, CGameInfo.Instance.GetStat(CGameInfo.eStatType.ATTACK));
	}

	/// <summary>
	/// UNIQUE gear costs 2 stones per level: +19 costs 38 and +20 costs 40 of 78 stones; at +20
	/// (CConstValues.GearMaxUgradenum) the enhance button is gone.
	/// </summary>
	[Fact]
	public void EnhancingStopsAtPlusTwenty()
	{
		CGearInfo worn = Gear(CGearInfo.eGearType.WEAPON, 5, CGameInfo.eGrade.UNIQUE, 18);
		Open(78, worn);

		CEquipItem row = Row(worn);
		Assert.True(row.m_UpgradBtn.gameObject.activeSelf && row.m_UpgradBtn.interactable);
		row.OnUpgradeBtnClick();
		Assert.Equal(19, worn.m_UpgradeCnt);
		Assert.Equal(40, Stones);

		row = Row(worn);
		Assert.True(row.m_UpgradBtn.gameObject.activeSelf && row.m_UpgradBtn.interactable);
		row.OnUpgradeBtnClick();
		Assert.Equal(20, worn.m_UpgradeCnt);
		Assert.Equal(0, Stones);
		Assert.False(Row(worn).m_UpgradBtn.gameObject.activeSelf);
	}

	/// <summary>
	/// Breaking refunds GetBreakStoneCount = enhance cost / 4 + grade: a NORMAL +0 gives 1 / 4 + 1 = 1
	/// at once; an EPIC +8 asks first (normal popup with OK / cancel) and, on OK, gives 8 / 4 + 3 = 5.
	/// </summary>
	[Fact]
	public void BreakingGearRefundsStonesAndAsksFirstFromRareUp()
	{
		CGearInfo worn = Gear(CGearInfo.eGearType.WEAPON, 1);
		CGearInfo normal = Gear(CGearInfo.eGearType.WEAPON, 2);
		CGearInfo epic = Gear(CGearInfo.eGearType.WEAPON, 3, CGameInfo.eGrade.EPIC, 8);
		Open(0, worn, normal, epic);

		CEquipItem row = Row(normal);
		Assert.True(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.DoesNotContain(normal, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON]);
		Assert.Equal(1, Stones);

		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.False(popup.gameObject.activeSelf);
		row = Row(epic);
		Assert.True(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.True(popup.gameObject.activeSelf && popup.m_OkCancel.activeSelf);
		Assert.Contains(epic, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON]);
		Assert.Equal(1, Stones);

		popup.OnOkCallback();
		Assert.False(popup.gameObject.activeSelf);
		Assert.DoesNotContain(epic, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON]);
		Assert.Equal(1 + 5, Stones);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// The lock toggle marks the gear locked and disables its break button (kept on a page refresh);
	/// the break handler refuses. Unlocked, it breaks.
	/// </summary>
	[Fact]
	public void ALockedGearIsNotBroken()
	{
		CGearInfo worn = Gear(CGearInfo.eGearType.WEAPON, 1);
		CGearInfo spare = Gear(CGearInfo.eGearType.WEAPON, 2);
		Open(0, worn, spare);
		CEquipItem row = Row(spare);
		row.m_LockBtn.isOn = true;
		row.OnLockBtnClick();
		Assert.True(spare.m_bIsLocked);
		CEquipPage.Instance.Invalidate();
		row = Row(spare);
		Assert.False(row.m_BreakBtn.interactable);

		row.OnBreakBtnClick();
		Assert.Contains(spare, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON]);
		Assert.Equal(0, Stones);

		row.m_LockBtn.isOn = false;
		row.OnLockBtnClick();
		Assert.True(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.DoesNotContain(spare, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON]);
		Assert.Equal(1, Stones);
	}

	/// <summary>A RARE armour's DEFENCERATE sub-option of 15 is read back from the save as 15.</summary>
	[Fact]
	public void ADefenceRateSubOptionKeepsItsValueInTheSave()
	{
		CGearInfo armour = Gear(CGearInfo.eGearType.ARMOR, 1, CGameInfo.eGrade.RARE);
		armour.m_SubOptions.Add(new CDefenceRage(15));
		Open(0, armour);

		CGameInfo.Instance.Save();

		CGearInfo saved = Saved().m_GearList[(int)CGearInfo.eGearType.ARMOR].Single(g => g.m_Grade == CGameInfo.eGrade.RARE);
		Assert.Equal(15, saved.m_SubOptions[0].m_Value);
	}

	/// <summary>
	/// Armour with an AGILITY sub-option of 10 (armor key 1 has no dodge, the agility skill is 0,
	/// AGILITYMAX is 50) gives the hero 10 agility.
	/// </summary>
	[Fact]
	public void AnAgilitySubOptionOnEquippedGearRaisesAgility()
	{
		CGearInfo plain = Gear(CGearInfo.eGearType.ARMOR, 1);
		CGearInfo agile = Gear(CGearInfo.eGearType.ARMOR, 1);
		agile.m_SubOptions.Add(new CAgilityOption(10));
		Open(0, plain, agile);

		Row(agile).OnEquipBtnClick();

		Assert.True(agile.m_bIsEquiped);
		Assert.Equal(10, CGameInfo.Instance.GetStat(CGameInfo.eStatType.AGILITY));
	}
}
