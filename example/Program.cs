// The start: the loading scene's part of the boot (CLoadingManager.Start up to its tweens and map
// loading), done with the game's own classes on the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length > 0)
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", args[0]);

		CGameManager.m_bIsFromLoadingScene = true;
		CSoundManager.Instance.Init();
		if (!CGameInfo.Instance.Init())
		{
			// The loading scene stops here at its cheat popup.
			CFireBaseManager.Instance.SendLog("cheat");
			Console.WriteLine("save check failed: " + CGameInfo.Instance.m_SaveCheck[0] + " " + CGameInfo.Instance.m_SaveCheck[1]);
			return 1;
		}
		CFireBaseManager.Instance.SendLog("login");

		// The loading scene's texts, named by their uistring keys.
		CUIRootForStringChange uiRoot = new GameObject("UIRoot").AddComponent<CUIRootForStringChange>();
		Text title = new GameObject("titlenamelabel").AddComponent<Text>();
		title.transform.SetParent(uiRoot.transform);
		uiRoot.ChangeLanguage();

		CWebCallManager.Instance.Init();
		CGoogleManager.Instance.Init();

		for (int i = 0; i < 150 && CWebCallManager.Instance.GetTickCount() == 0; ++i)
		{
			Engine.Step();
			System.Threading.Thread.Sleep(20);
		}

		Console.WriteLine("language: " + CGameInfo.Instance.m_LanguageType + " (" + title.text + ")");
		Console.WriteLine("chapter: " + (CGameInfo.Instance.CurMapIdx + 1));
		Console.WriteLine("money: " + CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Console.WriteLine("gems: " + CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Console.WriteLine("runes: " + CGameInfo.Instance[CGameInfo.eGoodsType.RUNE]);
		Console.WriteLine("signed in: " + CGoogleManager.Instance.isConnected + " as " + CGoogleManager.Instance.GetName());
		Console.WriteLine("server time: " + CWebCallManager.Instance.GetTickCount());
		Console.WriteLine("save folder: " + Application.persistentDataPath);
		CGameInfo.Instance.Save();
		return 0;
	}
}
