/*
 * Saves gems and the highest opened map, reads them back through Saved(), then alters one byte of
 * gd.dat and expects a fresh CGameInfo to fail Init.
 */
using System.IO;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void SavedProgressLoadsBackAndATamperedSaveFailsTheCheck()
	{
		Assert.True(CGameInfo.Instance.Init());
		CGameInfo.Instance[CGameInfo.eGoodsType.GEM] = 1234;
		CGameInfo.Instance.MaxOpendMapIdx = 7;
		CGameInfo.Instance.Save();

		CGameInfo reloaded = Saved();
		Assert.Equal(1234, reloaded[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(7, reloaded.MaxOpendMapIdx);

		byte[] data = File.ReadAllBytes(Path.Combine(m_SaveDir, "gd.dat"));
		data[20]++;
		File.WriteAllBytes(Path.Combine(m_SaveDir, "gd.dat"), data);
		CGameInfo tampered = new CGameInfo();
		Assert.False(tampered.Init());
		// The loading scene's cheat popup shows this same index as its text.
		Assert.True(tampered.m_SaveCheck[1]);
	}
}
