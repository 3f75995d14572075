using System;
using System.IO;
using System.Reflection;
using UnityEngine;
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
		m_SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_SaveDir);
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", m_SaveDir);
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(m_SaveDir, true);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; ++i)
			Engine.Step();
	}

	protected static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}
