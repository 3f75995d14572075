using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Area730.Notifications;
using GooglePlayGames;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with its own save folder and fresh game singletons, as a
/// new launch of the game would.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string m_SaveDir;

	protected GameTest()
	{
		Engine.Reset();
		foreach (Type type in typeof(CGameInfo).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
					field.SetValue(null, null);
			}
		}
		CGameManager.m_bIsFromLoadingScene = false;
		CDivePopup.m_bIsShow = false;
		PlayGamesPlatform.Reset();
		AndroidNotifications.Scheduled.Clear();
		Advertisement.Ready = true;
		Advertisement.NextResult = ShowResult.Finished;
		Vungle.AdAvailable = true;
		Vungle.CompletedView = true;
		GoogleIAB.PurchaseRequests.Clear();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		m_SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_SaveDir);
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", m_SaveDir);
	}

	GameServer.Server m_Server;

	/// <summary>
	/// Starts the game server stand-in on a free port and points the game's server URLs at it.
	/// </summary>
	protected GameServer.Server StartServer()
	{
		m_Server = new GameServer.Server(0, Path.Combine(AppContext.BaseDirectory, "coupons.txt")).Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", m_Server.Url.TrimEnd('/'));
		return m_Server;
	}

	public void Dispose()
	{
		Engine.Reset();
		if (m_Server != null)
			m_Server.Dispose();
		Directory.Delete(m_SaveDir, true);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; ++i)
			Engine.Step();
	}

	/// <summary>
	/// Runs frames until the condition holds (the server answers on another thread) or 5 s pass.
	/// </summary>
	protected static bool FramesUntil(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.ElapsedMilliseconds > 5000)
				return false;
			Engine.Step();
			System.Threading.Thread.Sleep(5);
		}
		return true;
	}

	/// <summary>The progress as saved, read back the way the next launch does.</summary>
	protected static CGameInfo Saved()
	{
		CGameInfo saved = new CGameInfo();
		Assert.True(saved.Init());
		return saved;
	}

	/// <summary>Answers OK on the confirmation popup that the click opened.</summary>
	protected static void ConfirmPopup()
	{
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.True(popup.gameObject.activeSelf, "no confirmation popup was shown");
		popup.OnOkCallback();
	}
}
