/*
 * Checks that CGameInfo.Save reports TotalDamage and MaxOpendMapIdx as leaderboard scores, once
 * CGameInfo and CGoogleManager are initialised and one frame has run.
 */
using GooglePlayGames;
using Xunit;

public class LeaderboardTests : GameTest
{
	[Fact]
	public void ASaveReportsTheTotalDamageAndProgressToTheLeaderboards()
	{
		CGameInfo.Instance.Init();
		CGoogleManager.Instance.Init();
		Frames(1);
		CGameInfo.Instance.TotalDamage = 123456789;
		CGameInfo.Instance.MaxOpendMapIdx = 12;
		CGameInfo.Instance.Save();
		Assert.Equal(123456789, PlayGamesPlatform.Instance.Scores["LEADERBOARD_TOTAL_DAMAGE_ID"]);
		Assert.Equal(12, PlayGamesPlatform.Instance.Scores["LEADERBOARD_HIGHSCORE_ID"]);
	}
}
