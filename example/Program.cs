// The start: does the engine's part and no more. It builds the loading scene, steps frames at 30 a
// second and lets the game's own classes run; when the game calls SceneManager.LoadScene("main"), it
// drops the loading scene and builds the main scene, where the game plays itself (idle chapters).
// Arguments: [save folder] [game seconds to play, default 60].
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	const int FramesPerSecond = 30;
	const float FrameTime = 1f / FramesPerSecond;

	static int Main(string[] args)
	{
		if (args.Length > 0)
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", args[0]);
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60f;

		CLoadingManager loading = Scene.LoadingScene();
		while (Engine.LoadedScene != "main")
		{
			Engine.Step(FrameTime);
			if (loading.m_CheatPopup.activeSelf)
			{
				Console.WriteLine("save check failed: " + loading.m_ChectCheck[0].text + " " + loading.m_ChectCheck[1].text);
				return 1;
			}
			if (Time.time > 120f)
			{
				Console.WriteLine("the loading scene never loaded \"main\"");
				return 1;
			}
		}
		Scene.LoadMain();
		Console.WriteLine("save folder: " + Application.persistentDataPath);
		Print("start");

		int chapter = CGameInfo.Instance.CurMapIdx;
		for (int frame = 0; frame < seconds * FramesPerSecond; ++frame)
		{
			Engine.Step(FrameTime);
			// Lets the game server's answers (WWW, on another thread) arrive while the game plays.
			System.Threading.Thread.Sleep(1);
			if (CGameInfo.Instance.CurMapIdx != chapter)
			{
				chapter = CGameInfo.Instance.CurMapIdx;
				Print("chapter changed");
			}
		}
		Console.WriteLine("signed in: " + CGoogleManager.Instance.isConnected + " as " + CGoogleManager.Instance.GetName());
		Console.WriteLine("server time: " + CWebCallManager.Instance.GetTickCount());
		Print("end");
		return 0;
	}

	static void Print(string when)
	{
		CGameInfo gi = CGameInfo.Instance;
		Console.WriteLine(string.Format("{0,6:0.0}s {1}: chapter {2}, gold {3}, gems {4}, runes {5}", Time.time, when, gi.CurMapIdx + 1,
			gi[CGameInfo.eGoodsType.MONEY], gi[CGameInfo.eGoodsType.GEM], gi[CGameInfo.eGoodsType.RUNE]));
	}
}
