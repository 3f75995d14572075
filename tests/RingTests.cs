using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Rings on the equipment tab's ring page (job 8): equipping raises the cap stats from the
/// ACCESORRY sheet; breaking gives 10 stones. Caps without a ring: BLOCKMAX 50, CRIMAX 50,
/// AGILITYMAX 50, SPEEDMAX 800 (SetHeroStat).
/// </summary>
public class RingTests : GameTest
{
	/// <summary>Boots, gives the rings and opens the equipment tab on its ring page.</summary>
	static void Open(params CRingInfo[] rings)
	{
		Scene.Boot();
		foreach (CRingInfo ring in rings)
			CGameInfo.Instance.AddRing(ring);
		CMainTap.Instance.OnSkillChecked(2);
		CEquipPage.Instance.OnToggleSelected((int)CGearInfo.eGearType.RING);
	}

	/// <summary>The row of the ring page that shows this ring.</summary>
	static CRingItem Row(CRingInfo ring)
	{
		CRingItem row = Array.Find(CEquipPage.Instance[CGearInfo.eGearType.RING].m_Content.GetComponentsInChildren<CRingItem>(), r => r.m_Data == ring);
		Assert.NotNull(row);
		return row;
	}

	static double Stat(CGameInfo.eStatType type)
	{
		return CGameInfo.Instance.GetStat(type);
	}

	static long Stones
	{
		get { return CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE]; }
	}

	/// <summary>
	/// Ring 10 (maxblock 15, maxcritical 15, maxagility 15, maxspeed 150) raises the caps to 65 / 65 /
	/// 65 / 950; swapping to ring 0 (maxblock 5 only) takes ring 10 off and leaves 55 / 50 / 50 / 800.
	/// </summary>
	[Fact]
	public void EquippingARingRaisesTheCapStats()
	{
		CRingInfo block = new CRingInfo(0);
		CRingInfo all = new CRingInfo(10);
		Open(block, all);
		CRingItem row = Row(all);
		Assert.True(row.m_EquipBntAnchor.activeSelf);

		row.OnEquipBtnClick();

		Assert.True(all.m_bIsEquiped);
		Assert.Same(all, CGameInfo.Instance.m_RingList[0]);
		Assert.Equal(65, Stat(CGameInfo.eStatType.BLOCKMAX));
		Assert.Equal(65, Stat(CGameInfo.eStatType.CRIMAX));
		Assert.Equal(65, Stat(CGameInfo.eStatType.AGILITYMAX));
		Assert.Equal(950, Stat(CGameInfo.eStatType.SPEEDMAX));
		Assert.False(Row(all).m_EquipBntAnchor.activeSelf);

		row = Row(block);
		Assert.True(row.m_EquipBntAnchor.activeSelf);
		row.OnEquipBtnClick();

		Assert.True(block.m_bIsEquiped);
		Assert.False(all.m_bIsEquiped);
		Assert.Equal(55, Stat(CGameInfo.eStatType.BLOCKMAX));
		Assert.Equal(50, Stat(CGameInfo.eStatType.CRIMAX));
		Assert.Equal(50, Stat(CGameInfo.eStatType.AGILITYMAX));
		Assert.Equal(800, Stat(CGameInfo.eStatType.SPEEDMAX));
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>Equipping the only ring shows its costume (hide) button on its row.</summary>
	[Fact]
	public void EquippingARingShowsItsHideButton()
	{
		CRingInfo ring = new CRingInfo(0);
		Open(ring);
		Assert.False(Row(ring).m_HideBtn.gameObject.activeSelf);

		Row(ring).OnEquipBtnClick();

		Assert.True(Row(ring).m_HideBtn.gameObject.activeSelf);
	}

	/// <summary>
	/// Every ring breaks for a flat 10 stones. A locked ring's break is refused; a NORMAL ring (idx
	/// 0-5) breaks at once; a RARE ring (idx 6-9) asks first (normal popup, OK / cancel) and breaks on OK.
	/// </summary>
	[Fact]
	public void BreakingARingGivesTenStones()
	{
		CRingInfo normal = new CRingInfo(0);
		CRingInfo rare = new CRingInfo(6);
		Open(normal, rare);

		CRingItem row = Row(normal);
		row.m_LockBtn.isOn = true;
		row.OnLockBtnClick();
		Assert.False(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.Contains(normal, CGameInfo.Instance.m_RingList);
		Assert.Equal(0, Stones);

		row.m_LockBtn.isOn = false;
		row.OnLockBtnClick();
		Assert.True(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.DoesNotContain(normal, CGameInfo.Instance.m_RingList);
		Assert.Equal(10, Stones);

		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		row = Row(rare);
		Assert.True(row.m_BreakBtn.interactable);
		row.OnBreakBtnClick();
		Assert.True(popup.gameObject.activeSelf && popup.m_OkCancel.activeSelf);
		Assert.Contains(rare, CGameInfo.Instance.m_RingList);
		Assert.Equal(10, Stones);

		popup.OnOkCallback();
		Assert.DoesNotContain(rare, CGameInfo.Instance.m_RingList);
		Assert.Equal(20, Stones);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
