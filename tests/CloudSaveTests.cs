using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

/// <summary>
/// Cloud save (job 18): CGameInfo.Save -> CGoogleManager.AutoSave -> CAndroidAutoSaveSystem.Save
/// stores CGameInfo.ToByteArray() in the Google Play saved games; the home page's cloud button
/// restores it (Rapair -> LoadEndCallback), keeping the current gems, runes and stones.
/// </summary>
public class CloudSaveTests : GameTest
{
	static Dictionary<string, byte[]> CloudFiles
	{
		get { return ((SavedGameClient)PlayGamesPlatform.Instance.SavedGame).Files; }
	}

	/// <summary>
	/// Signed in from chapter 20 on, a save uploads the whole game data; the home page's cloud
	/// button (asks first) brings the uploaded progress back over later changes, keeps the gems,
	/// runes and stones the player has now, and restarts the game on the restored chapter.
	/// </summary>
	[Fact]
	public void ACloudSaveRestoresTheProgressButKeepsTheCurrentGemsRunesAndStones()
	{
		StartServer();
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsConnected));
		CGoogleManager.Instance.Init();
		Frames(1);
		Assert.True(CGoogleManager.Instance.isConnected);
		CGameInfo gi = CGameInfo.Instance;
		gi.MaxOpendMapIdx = 20;
		gi.CurMapIdx = 4;
		gi[CGameInfo.eGoodsType.MONEY] = 5000;
		gi[CGameInfo.eGoodsType.GEM] = 10;
		gi[CGameInfo.eSkillType.ATTACK] = 7;
		gi.m_NewSkillCoolTime[0] = 123;
		gi.Save();
		byte[] saved = gi.ToByteArray();
		Frames(2);
		Assert.Equal(saved, Assert.Single(CloudFiles).Value);

		gi.CurMapIdx = 9;
		gi[CGameInfo.eGoodsType.MONEY] = 1;
		gi[CGameInfo.eGoodsType.GEM] = 300;
		gi[CGameInfo.eGoodsType.RUNE] = 40;
		gi[CGameInfo.eGoodsType.ENHANCESTONE] = 2;
		gi[CGameInfo.eSkillType.ATTACK] = 1;

		CHomePage home = CMainTap.Instance.m_TapPages[0].GetComponent<CHomePage>();
		home.OnCloudBtnClick();
		CNormalPopup ask = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.Equal(CResourceManager.Instance["uistring"]["repaircaution"], ask.m_Text.text);
		Assert.Equal(9, gi.CurMapIdx);
		long before = CWebCallManager.Instance.GetTickCount();
		ask.OnOkCallback();
		Assert.True(CLoadingPopup.Instance.gameObject.activeSelf);
		Frames(2);

		Assert.False(CLoadingPopup.Instance.gameObject.activeSelf);
		Assert.Equal(4, gi.CurMapIdx);
		Assert.Equal(5000, gi[CGameInfo.eGoodsType.MONEY]);
		Assert.Equal(7, gi[CGameInfo.eSkillType.ATTACK]);
		Assert.Equal(300, gi[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(40, gi[CGameInfo.eGoodsType.RUNE]);
		Assert.Equal(2, gi[CGameInfo.eGoodsType.ENHANCESTONE]);
		// OnRepairEndCallback ran: the gift stamps restart at the server time.
		Assert.InRange(gi.m_NewSkillCoolTime[0], before, CWebCallManager.Instance.GetTickCount());
		// NewGame: the party enters the restored chapter.
		Assert.Equal(CHero.eStatus.ENTRANDE, CPartyManager.Instance.GetLeader().m_Status);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>The restore reports through its callback: true when a cloud save was there, false (nothing changed) when none was.</summary>
	[Fact]
	public void ARestoreCallsBackWithWhetherThereWasACloudSave()
	{
		Scene.Boot();
		CGoogleManager.Instance.Init();
		Frames(1);
		bool? result = null;
		CGameInfo.Instance.CurMapIdx = 3;
		CGoogleManager.Instance.Rapair(ok => result = ok);
		Frames(2);
		Assert.False(result);
		Assert.Equal(3, CGameInfo.Instance.CurMapIdx);

		CGameInfo.Instance.MaxOpendMapIdx = 25;
		CGameInfo.Instance.Save();
		Frames(2);
		CGameInfo.Instance.CurMapIdx = 8;
		CGoogleManager.Instance.Rapair(ok => result = ok);
		Frames(2);
		Assert.True(result);
		Assert.Equal(3, CGameInfo.Instance.CurMapIdx);
	}

	/// <summary>Signed out (sign-in failed), nothing is uploaded and the cloud button only asks to sign in; signed in, nothing before chapter 20.</summary>
	[Fact]
	public void NothingIsUploadedWhileSignedOutOrBeforeChapterTwenty()
	{
		Scene.Boot();
		PlayGamesPlatform.Instance.Player.SignInSucceeds = false;
		CGoogleManager.Instance.Init();
		Frames(1);
		Assert.False(CGoogleManager.Instance.isConnected);
		CGameInfo.Instance.MaxOpendMapIdx = 20;
		CGameInfo.Instance.Save();
		Frames(2);
		Assert.Empty(CloudFiles);
		CMainTap.Instance.m_TapPages[0].GetComponent<CHomePage>().OnCloudBtnClick();
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.Equal(CResourceManager.Instance["uistring"]["googlelogincaution"], popup.m_Text.text);

		PlayGamesPlatform.Instance.Player.SignInSucceeds = true;
		CGoogleManager.Instance.Init();
		Frames(1);
		Assert.True(CGoogleManager.Instance.isConnected);
		CGameInfo.Instance.MaxOpendMapIdx = 19;
		CGameInfo.Instance.Save();
		Frames(2);
		Assert.Empty(CloudFiles);
	}
}
