using System.Linq;
using Area730.Notifications;
using UnityEngine;
using Xunit;

/// <summary>Notifications (job 19): local pushes for gift cooldowns, the PUSH option, and the in-game toast queue.</summary>
public class NotificationTests : GameTest
{
	/// <summary>
	/// A claimed gift schedules a local notification for when it can be claimed again: a skill
	/// gift (id 100) in 1 h, the daily gift (id 1) in 8 h.
	/// </summary>
	[Fact]
	public void AGiftClaimSchedulesANotificationForTheEndOfItsCooldown()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGiftItem[] gifts = OpenGiftPage();

		gifts[(int)CGiftItem.etype.GOLD].OnGetBtnClick();
		gifts[(int)CGiftItem.etype.DAILY].OnGetBtnClick();

		CDataExcel texts = CResourceManager.Instance["uistring"];
		Notification skill = AndroidNotifications.Scheduled[100];
		Assert.Equal(3600L * 1000, skill.Delay);
		Assert.Equal(texts["skillarrived"], skill.Body);
		Notification daily = AndroidNotifications.Scheduled[1];
		Assert.Equal(8 * 3600L * 1000, daily.Delay);
		Assert.Equal(texts["giftarrived"], daily.Body);
		Assert.Equal(texts["titlenamelabel"], daily.Title);
	}

	/// <summary>
	/// The PUSH option switched on in the option popup (it is an "off" switch, saved at once) stops
	/// the notification; the gift itself is still given.
	/// </summary>
	[Fact]
	public void ThePushOptionStopsTheNotificationButNotTheGift()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CPopupManager.Instance.Show(CPopupManager.eType.OPTION);
		COptionPopup option = (COptionPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.OPTION];
		option.m_Toggles[(int)CGameInfo.eOption.PUSH].isOn = true;
		option.OnToggle((int)CGameInfo.eOption.PUSH);
		CGameInfo saved = Saved();
		Assert.True(saved.m_GameOptions[(int)CGameInfo.eOption.PUSH]);

		OpenGiftPage()[(int)CGiftItem.etype.ATTACK].OnGetBtnClick();

		Assert.Equal(1200f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.Empty(AndroidNotifications.Scheduled);
	}

	/// <summary>
	/// Toasts queue: the first shows at once, stays while its tween opens (0.3 s), waits 2 s and
	/// closes (0.3 s); only then does the next one show.
	/// </summary>
	[Fact]
	public void ToastsShowOneAtATimeTheNextAfterThePreviousCloses()
	{
		CNotiManager noti = Scene.NotiManager();
		Scene.Activate();
		Frames(1);
		float start = Time.time;

		noti.AddNoti("first");
		noti.AddNoti("second");
		Assert.Equal("first", noti.m_Text.text);
		Assert.True(Scene.RunUntil(() => noti.m_Text.text == "second", 120));
		// 0.3 + 2 + 0.3 s, to the frame (1/30 s) at which each step ends.
		Assert.InRange(Time.time - start, 2.6f - 0.1f, 2.6f + 0.1f);

		noti.AddNoti("third");
		Assert.Equal("second", noti.m_Text.text);
		Assert.True(Scene.RunUntil(() => noti.m_Text.text == "third", 120));
	}

	static CGiftItem[] OpenGiftPage()
	{
		CMainTap.Instance.OnSkillChecked(4);
		CSpecialPage.Instance.OnChanged(4);
		return GameObject.Find("giftpage").GetComponentsInChildren<CGiftItem>().OrderBy(i => i.m_Type).ToArray();
	}
}
