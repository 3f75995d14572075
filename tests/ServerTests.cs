/*
 * Server time reads 0 until Init's coroutine has run for some frames with StartServer, then
 * exceeds 1 700 000 000 000; without the server, 30 frames bring neither a time nor a billing
 * code.
 */
using Xunit;

public class ServerTests : GameTest
{
	[Fact]
	public void ServerTimeArrivesAfterTheFramesThatRunItsCoroutine()
	{
		StartServer();
		Assert.Equal(0, CWebCallManager.Instance.GetTickCount());
		CWebCallManager.Instance.Init();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		Assert.True(CWebCallManager.Instance.GetTickCount() > 1700000000000L);
	}

	[Fact]
	public void WithoutNetworkThereIsNoServerTimeNorBillingCode()
	{
		CWebCallManager.Instance.Init();
		Frames(30);
		Assert.Equal(0, CWebCallManager.Instance.GetTickCount());
		Assert.False(CWebCallManager.Instance.bIsHaveBillingCode);
	}
}
