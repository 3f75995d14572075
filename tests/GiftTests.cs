using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Gifts on server time (job 14) and the new skills they feed (job 15).</summary>
public class GiftTests : GameTest
{
	const long Hour = 3600 * 1000;

	/// <summary>
	/// The attack gift from its button: 20 minutes (1200 s) of the attack skill, whose toggle turns
	/// usable; the claim is stamped with server time and the button stays locked for 1 h.
	/// </summary>
	[Fact]
	public void ASkillGiftGivesTwentyMinutesOncePerHour()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGiftItem gift = OpenGiftPage()[(int)CGiftItem.etype.ATTACK];
		Assert.False(gift.m_BlackBack.activeSelf);
		Assert.True(gift.m_GetBtn.interactable);
		long before = CWebCallManager.Instance.GetTickCount();

		gift.OnGetBtnClick();

		Assert.Equal(1200f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.True(CNewSkillManager.Instance.m_Toogles[(int)CGameInfo.eNewSkill.ATTACK].interactable);
		long stamp = CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.ATTACK];
		Assert.InRange(stamp, before, CWebCallManager.Instance.GetTickCount());
		Frames(1);
		Assert.False(gift.m_GetBtn.interactable);
		Assert.Matches("^(1 : 00 : 00|0 : 59 : 5[0-9])$", gift.m_RemainTimeText.text);

		// A minute short of the hour it stays locked; at the hour it is free again.
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.ATTACK] = stamp - Hour + 60000;
		Frames(1);
		Assert.False(gift.m_GetBtn.interactable);
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.ATTACK] = stamp - Hour;
		Frames(1);
		Assert.True(gift.m_GetBtn.interactable);
		gift.OnGetBtnClick();
		Assert.Equal(2400f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
	}

	/// <summary>A second tap on a claimed gift before the page's next tick gives nothing more.</summary>
	[Fact]
	public void ASecondTapBeforeTheNextTickGivesNothing()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGiftItem gift = OpenGiftPage()[(int)CGiftItem.etype.ATTACK];
		gift.OnGetBtnClick();
		gift.OnGetBtnClick();
		Assert.Equal(1200f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.False(gift.m_GetBtn.interactable);
	}

	/// <summary>
	/// The daily gift pays 100 gems, then 50 runes, then 100 enhance stones, then gems again, one
	/// claim per 8 hours (1 hour is not enough).
	/// </summary>
	[Fact]
	public void TheDailyGiftCyclesGemsRunesAndStonesEveryEightHours()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGiftItem daily = OpenGiftPage()[(int)CGiftItem.etype.DAILY];

		Assert.Equal(100, ClaimDaily(daily, CGameInfo.eGoodsType.GEM));
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.DAILY] -= Hour;
		Frames(1);
		Assert.False(daily.m_GetBtn.interactable);
		Assert.Matches("^(7 : 00 : 00|6 : 59 : 5[0-9])$", daily.m_RemainTimeText.text);

		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.DAILY] -= 7 * Hour;
		Assert.Equal(50, ClaimDaily(daily, CGameInfo.eGoodsType.RUNE));
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.DAILY] -= 8 * Hour;
		Assert.Equal(100, ClaimDaily(daily, CGameInfo.eGoodsType.ENHANCESTONE));
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.DAILY] -= 8 * Hour;
		Assert.Equal(100, ClaimDaily(daily, CGameInfo.eGoodsType.GEM));
	}

	/// <summary>Without server time the gift page is covered and a claim gives nothing.</summary>
	[Fact]
	public void WithoutServerTimeAGiftGivesNothing()
	{
		Scene.Boot();
		Frames(5);
		CGiftItem gift = OpenGiftPage()[(int)CGiftItem.etype.ATTACK];
		Assert.True(gift.m_BlackBack.activeSelf);

		gift.OnGetBtnClick();

		Assert.Equal(0f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.Equal(0, CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.ATTACK]);
		Assert.Empty(Area730.Notifications.AndroidNotifications.Scheduled);
	}

	/// <summary>
	/// A daily claim past chapter 20 asks for a rating; accepting opens the store page and is
	/// remembered (saved), so the next daily claim does not ask again.
	/// </summary>
	[Fact]
	public void ADailyGiftPastChapterTwentyAsksForARatingUntilAccepted()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGameInfo.Instance.MaxOpendMapIdx = 21;
		CGiftItem daily = OpenGiftPage()[(int)CGiftItem.etype.DAILY];
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];

		daily.OnGetBtnClick();
		Assert.Equal(CResourceManager.Instance["uistring"]["rewardcaution"], popup.m_Text.text);
		Assert.True(popup.m_OkCancel.activeSelf);
		popup.OnOkCallback();
		Assert.Equal("https://play.google.com/store/apps/details?id=com.drabenix.la2", Engine.OpenedUrl);
		CGameInfo saved = Saved();
		Assert.True(saved.m_bisRateOk);

		popup.m_Text.text = "";
		CGameInfo.Instance.m_NewSkillCoolTime[(int)CGiftItem.etype.DAILY] -= 8 * Hour;
		Frames(1);
		Assert.True(daily.m_GetBtn.interactable);
		daily.OnGetBtnClick();
		Assert.Equal("", popup.m_Text.text);
	}

	/// <summary>
	/// A new skill with time left, switched on from its toggle: +20 % attack (ATTACKRATE +20) and
	/// its time runs down; switched off, the attack is back. Time only runs while it is on, and at 0
	/// the toggle goes off and locks.
	/// </summary>
	[Fact]
	public void ANewSkillRaisesItsStatWhileOnAndItsTimeRunsOnlyThenUntilItEnds()
	{
		Scene.Boot();
		CGameInfo gi = CGameInfo.Instance;
		CNewSkillManager skills = CNewSkillManager.Instance;
		Toggle toggle = skills.m_Toogles[(int)CGameInfo.eNewSkill.ATTACK];
		gi[CGameInfo.eNewSkill.ATTACK] = 1.5f;
		skills.Invalidate();
		double attack = gi.GetStat(CGameInfo.eStatType.ATTACK);
		Assert.Equal(0, gi.GetStat(CGameInfo.eStatType.ATTACKRATE));
		Frames(10);
		Assert.Equal(1.5f, gi[CGameInfo.eNewSkill.ATTACK]);

		Assert.True(toggle.interactable);
		toggle.isOn = true;
		Assert.Equal(20, gi.GetStat(CGameInfo.eStatType.ATTACKRATE));
		Assert.Equal(attack * 1.2, gi.GetStat(CGameInfo.eStatType.ATTACK), 6);
		Frames(15);
		Assert.InRange(gi[CGameInfo.eNewSkill.ATTACK], 0.9f, 1.05f);

		toggle.isOn = false;
		Assert.Equal(attack, gi.GetStat(CGameInfo.eStatType.ATTACK), 6);
		Frames(10);
		Assert.InRange(gi[CGameInfo.eNewSkill.ATTACK], 0.9f, 1.05f);

		toggle.isOn = true;
		Assert.True(Scene.RunUntil(() => gi[CGameInfo.eNewSkill.ATTACK] == 0, 60));
		Assert.False(toggle.isOn);
		Assert.False(toggle.interactable);
		Assert.Equal(0, gi.GetStat(CGameInfo.eStatType.ATTACKRATE));
		Assert.Equal(attack, gi.GetStat(CGameInfo.eStatType.ATTACK), 6);
	}

	/// <summary>CUtile.TimeByTick takes milliseconds: a goal 90,000 ms ahead is a span of 90 s.</summary>
	[Fact]
	public void TimeByTickCountsMilliseconds()
	{
		Assert.Equal(90.0, CUtile.TimeByTick(100000UL, 10000UL).TotalSeconds);
	}

	/// <summary>A 1 s CTimer paused for 3 s counts none of the pause: one tick in the 1.5 s after it resumes.</summary>
	[Fact]
	public void ATimerPausedForADelayCountsNoneOfThePause()
	{
		CTimer timer = new CTimer(1f);
		timer.Pause(3f);
		int ticks = 0;
		for (int i = 0; i < 135; ++i)
		{
			Engine.Step();
			if (timer.checkTimer())
				ticks++;
		}
		Assert.Equal(1, ticks);
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>The special tab, then its gift sub-page; the items by etype.</summary>
	static CGiftItem[] OpenGiftPage()
	{
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(4);
		return GameObject.Find("giftpage").GetComponentsInChildren<CGiftItem>().OrderBy(i => i.m_Type).ToArray();
	}

	/// <summary>After a page tick, the daily button is free; claims it and returns what the goods gained.</summary>
	static long ClaimDaily(CGiftItem daily, CGameInfo.eGoodsType goods)
	{
		Frames(1);
		Assert.True(daily.m_GetBtn.interactable);
		long before = CGameInfo.Instance[goods];
		daily.OnGetBtnClick();
		return CGameInfo.Instance[goods] - before;
	}
}
