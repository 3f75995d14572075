using UnityEngine;
using Xunit;

/// <summary>Skill upgrades bought with gold on the skill tab (job 6).</summary>
public class SkillTests : GameTest
{
	/// <summary>Boots the main scene with the given gold and opens the skill tab (as its tab button does).</summary>
	static CSkillItem SkillRow(CGameInfo.eSkillType type, long money, int level = 0)
	{
		Scene.Boot();
		CGameInfo.Instance[type] = level;
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] = money;
		CMainTap.Instance.OnSkillChecked(1);
		return CSkillPage.Instance.m_Items[(int)type];
	}

	/// <summary>
	/// ATTACK (no level cap) 0 -> 1 costs GetSkillMoney(ATTACK, 1) = (int)(10 * 1.9) = 19 gold, and the
	/// hero's attack becomes the level-1 amount AttackAmount(1, 45) = 55 (was 45).
	/// </summary>
	[Fact]
	public void ASkillUpgradeSpendsItsCostAndRaisesTheLevel()
	{
		CSkillItem row = SkillRow(CGameInfo.eSkillType.ATTACK, 1000);
		Assert.Equal(45, CGameInfo.Instance.GetStat(CGameInfo.eStatType.ATTACK));
		Assert.True(row.m_ButtonObj.interactable);

		row.OnBtnClick();
		row.OnBtnRelease();

		Assert.Equal(1, CGameInfo.Instance[CGameInfo.eSkillType.ATTACK]);
		Assert.Equal(1000 - 19, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Assert.Equal(55, CGameInfo.Instance.GetStat(CGameInfo.eStatType.ATTACK));
		Assert.Equal("1", row.m_LvLabel.text);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// Below the first price (ATTACK level 1: 19 gold) the button is not interactable, so the click
	/// is dropped. With 19 + 38 + 10 gold, both the "once" toggle (buy all) and holding the button
	/// (repeat after 0.3 s) buy levels 1 (19) and 2 (38), refuse level 3 (57) and leave 10 gold.
	/// </summary>
	[Fact]
	public void WithoutEnoughGoldTheSkillIsNotRaised()
	{
		CSkillItem row = SkillRow(CGameInfo.eSkillType.ATTACK, 18);
		Assert.False(row.m_ButtonObj.interactable);
		row.OnBtnClick();
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eSkillType.ATTACK]);
		Assert.Equal(18, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);

		CSkillPage.Instance.m_SkillupOnceToggle.isOn = true;
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] = 19 + 38 + 10;
		Assert.True(row.m_ButtonObj.interactable);
		row.OnBtnClick();
		Assert.Equal(2, CGameInfo.Instance[CGameInfo.eSkillType.ATTACK]);
		Assert.Equal(10, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);

		CSkillPage.Instance.m_SkillupOnceToggle.isOn = false;
		CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] = 0;
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] = 19 + 38 + 10;
		Assert.True(row.m_ButtonObj.interactable);
		row.OnBtnClick();
		Frames(30);
		Assert.Equal(2, CGameInfo.Instance[CGameInfo.eSkillType.ATTACK]);
		Assert.Equal(10, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Assert.False(row.m_ButtonObj.interactable);
	}

	/// <summary>
	/// AGILITY stops at GetSkillMaxLevel = 50, with gold left for more (level 51 would cost
	/// 510 000). With the "once" toggle from level 48, buy-all takes 49 (490 000) and 50 (500 000) of
	/// 2 000 000 gold and stops at the cap; the row then hides its button. Held from 49, one level
	/// (500 000) is bought and the repeat at the cap buys nothing.
	/// </summary>
	[Fact]
	public void ASkillAtItsMaxLevelIsNotRaised()
	{
		CSkillItem row = SkillRow(CGameInfo.eSkillType.AGILITY, 2000000, 48);
		CSkillPage.Instance.m_SkillupOnceToggle.isOn = true;
		Assert.True(row.m_ButtonObj.interactable);
		row.OnBtnClick();
		Assert.Equal(50, CGameInfo.Instance[CGameInfo.eSkillType.AGILITY]);
		Assert.Equal(1010000, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Assert.False(row.m_ButtonObj.gameObject.activeSelf);

		CGameInfo.Instance[CGameInfo.eSkillType.AGILITY] = 49;
		CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] = 2000000;
		CSkillPage.Instance.m_SkillupOnceToggle.isOn = false;
		CSkillPage.Instance.InvalidateAlways();
		Assert.True(row.m_ButtonObj.gameObject.activeSelf && row.m_ButtonObj.interactable);
		row.OnBtnClick();
		Frames(30);
		Assert.Equal(50, CGameInfo.Instance[CGameInfo.eSkillType.AGILITY]);
		Assert.Equal(1500000, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Assert.False(row.m_ButtonObj.gameObject.activeSelf);
	}
}
