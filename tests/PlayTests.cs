/*
 * Both tests drive CPartyManager and CChapterSelectPopup by calling their handlers directly, with
 * Scene.RunUntil stepping frames until the leader's status or the switch button changes.
 */
using UnityEngine;
using Xunit;

/// <summary>The tag switch between hero and fellow, and the chapter select (jobs 4 and 21).</summary>
public class PlayTests : GameTest
{
	[Fact]
	public void ATagSwitchMakesTheFellowLeaderAndWaitsOutItsCooldown()
	{
		Scene.Boot();
		CPartyManager party = CPartyManager.Instance;
		CHero hero = party.GetLeader();
		// Called before the leader reaches ONGAME, the switch is ignored.
		party.SetSwithHero();
		Assert.Same(hero, party.GetLeader());

		Assert.True(Scene.RunUntil(() => hero.m_Status == CHero.eStatus.ONGAME, 600));
		party.SetSwithHero();
		CHero fellow = party.GetLeader();
		Assert.NotSame(hero, fellow);
		// A switch starts a 60 s cooldown that disables the button; another switch during it does
		// nothing.
		Assert.Equal(60f, party.m_SwitchDealyTime, 1);
		Assert.False(party.m_SwitchBtn.interactable);

		party.SetSwithHero();
		Assert.Same(fellow, party.GetLeader());
		Assert.True(Scene.RunUntil(() => party.m_SwitchBtn.interactable, 70, 1f));
		Assert.Equal(0f, party.m_SwitchDealyTime);
	}

	[Fact]
	public void TheChapterSelectStaysWithinTheOpenedChaptersAndRestartsTheRun()
	{
		Scene.Boot();
		CGameInfo.Instance.OpenedMapIdx = 25;
		CPopupManager.Instance.Show(CPopupManager.eType.SELECTCHAPTER);
		CChapterSelectPopup popup = (CChapterSelectPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.SELECTCHAPTER];
		popup.OnLeft10();
		popup.OnRight10();
		popup.OnRight10();
		popup.OnRight10();
		// Steps of 10 stop at the opened index 25, shown as CHAPTER 26.
		Assert.Equal("CHAPTER 26 <DESERT>", popup.m_NameText.text);

		popup.OnOkclick();
		Assert.Equal(0, CGameInfo.Instance.CurMapIdx);

		CHero leader = CPartyManager.Instance.GetLeader();
		Assert.True(Scene.RunUntil(() => leader.m_Status == CHero.eStatus.ONGAME, 600));
		CPopupManager.Instance.Show(CPopupManager.eType.SELECTCHAPTER);
		// From the reopened popup, +10 and then -1 choose index 9.
		popup.OnRight10();
		popup.OnLeft();
		popup.OnOkclick();
		Assert.Equal(9, CGameInfo.Instance.CurMapIdx);
		Assert.True(Scene.RunUntil(() => leader.m_Status == CHero.eStatus.ENTRANDE, 300));
	}
}
