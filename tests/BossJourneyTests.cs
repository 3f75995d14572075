using Xunit;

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
}
