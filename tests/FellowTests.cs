/*
 * Tests fellows on the special tab's heroes page: equipping one moves it to the front of
 * m_FellowList, marks it equipped, dresses the single party fellow in its costume and swaps its
 * perk into the stats; dismissing asks through the normal popup first and pays no goods, and a
 * locked fellow cannot be dismissed. Each test boots, adds its fellows with AddFellow and only
 * then opens the page, so the page's rows show those fellows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Fellows (job 11): equip and dismiss on the heroes page of the special tab.</summary>
public class FellowTests : GameTest
{
	static CGameInfo Info => CGameInfo.Instance;

	static CFellowInfo Fellow(CFellowSubOption.eType perk, int costume)
	{
		CFellowInfo fellow = new CFellowInfo(perk);
		// m_Idx is set after construction; the party fellow's costume slot 0 takes this value, as
		// the equip test checks with 7.
		fellow.m_Idx = costume;
		return fellow;
	}

	/// <summary>After the boot: these fellows owned (as a save would hold them), then the special tab (4) on its heroes page (1).</summary>
	static CHerosPage HerosPage(params CFellowInfo[] owned)
	{
		foreach (CFellowInfo fellow in owned)
			Info.AddFellow(fellow);
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(1);
		return CHerosPage.Instance;
	}

	static CFellowItem ItemOf(CHerosPage page, CFellowInfo fellow)
	{
		// Single fails the test when no row, or more than one, shows this fellow.
		return page.GetComponentsInChildren<CFellowItem>().Single(item => item.m_Data == fellow);
	}

	[Fact]
	public void EquippingAFellowPutsItInPartySlotOneAndSwapsThePerk()
	{
		Scene.Boot();
		CFellowInfo first = Fellow(CFellowSubOption.eType.BOXUNIQUE, 3);
		CFellowInfo second = Fellow(CFellowSubOption.eType.SHOWALLBOX, 7);
		CHerosPage page = HerosPage(first, second);
		ItemOf(page, first).OnEquipBtnClick();
		Assert.Equal(100, Info.GetStat(CGameInfo.eStatType.BOXUNIQUE));

		CFellowItem item = ItemOf(page, second);
		Assert.True(item.m_EquipBntAnchor.activeSelf);
		item.OnEquipBtnClick();

		// The newly equipped fellow moves to index 0, ahead of the one it replaced.
		Assert.Equal(new[] { second, first }, Info.m_FellowList);
		Assert.True(second.m_bIsEquiped);
		Assert.False(first.m_bIsEquiped);
		CFellow partyFellow = CPartyManager.Instance.GetComponentsInChildren<CFellow>().Single();
		Assert.Equal(7, partyFellow.m_Anim.GetCostume(0));
		// SHOWALLBOX finds every box; the dropped BOXUNIQUE perk leaves the base 5.
		Assert.Equal(100, Info.GetStat(CGameInfo.eStatType.BOXFIND));
		Assert.Equal(5, Info.GetStat(CGameInfo.eStatType.BOXUNIQUE));
		Assert.True(ItemOf(page, second).m_SelectedObj.activeSelf);
		Assert.False(ItemOf(page, second).m_EquipBntAnchor.activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void DismissingAFellowAsksFirstGivesNothingAndALockedFellowStays()
	{
		Scene.Boot();
		CFellowInfo dismissed = Fellow(CFellowSubOption.eType.GOLDSTEAL, 1);
		CFellowInfo locked = Fellow(CFellowSubOption.eType.ANGEL, 2);
		CHerosPage page = HerosPage(dismissed, locked);
		// Every goods count before the dismissal, compared after it to show nothing was paid out.
		long[] goods = Goods();

		ItemOf(page, dismissed).OnBreakBtnClick();
		Assert.Contains(dismissed, Info.m_FellowList);
		ConfirmPopup();

		Assert.Equal(new[] { locked }, Info.m_FellowList);
		Assert.Equal(goods, Goods());

		CFellowItem item = ItemOf(page, locked);
		item.m_LockBtn.isOn = true;
		item.OnLockBtnClick();
		Assert.True(locked.m_bIsLocked);
		Assert.False(item.m_BreakBtn.interactable);
		item.OnBreakBtnClick();
		// A locked fellow's break opens no confirmation popup.
		Assert.False(CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL].gameObject.activeSelf);
		Assert.Single(Info.m_FellowList);
	}

	static long[] Goods()
	{
		// MAX is left out, as the goods loop in the coupon tests also stops before it.
		return Enum.GetValues(typeof(CGameInfo.eGoodsType)).Cast<CGameInfo.eGoodsType>()
			.Where(type => type != CGameInfo.eGoodsType.MAX).Select(type => Info[type]).ToArray();
	}
}
