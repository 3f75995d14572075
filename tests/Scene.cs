using UnityEngine;
using Xunit;

/// <summary>
/// Test shortcuts on the scene builder (example/Scene.cs). Scene.Boot() = the loading part
/// (Loading()) + the main scene (Build()) + one frame, so every Start has run (GameMain before
/// mainUiManager) and the first chapter has begun. Scene.Party() builds only the fight side
/// (EffectManager, CameraManager, PartyManager with hero and fellow). After that, tests use the
/// game's own singletons (CGameManager.Instance, CPartyManager.Instance, ...).
/// </summary>
public static partial class Scene
{
	/// <summary>The loading scene's part of the boot (CLoadingManager.Start and its Loading() coroutine), done directly.</summary>
	public static void Loading()
	{
		Assert.Null(GameObject.Find("UIManager"));
		CGameManager.m_bIsFromLoadingScene = true;
		CSoundManager.Instance.Init();
		Assert.True(CGameInfo.Instance.Init(), "save check failed (CGameInfo.Init)");
		CMapDataManager.Instance.Init();
		for (int i = 0; !CMapDataManager.Instance.Load(i); ++i)
			Assert.True(i < 10000, "CMapDataManager.Load never finished");
	}

	/// <summary>Loading part, main scene, one frame (all Starts: GameMain.Start boots the game and begins chapter CurMapIdx).</summary>
	public static void Boot()
	{
		Loading();
		Build();
		Engine.Step();
	}

	/// <summary>
	/// Only the fight side, on an engine with nothing else: the save (CGameInfo.Init), sound, EffectManager,
	/// CameraManager and PartyManager (hero and fellow), initialised the way GameMain.Start does, and the
	/// dive popup (hidden) that the pickups tally on.
	/// </summary>
	public static CPartyManager Party()
	{
		Assert.True(CGameInfo.Instance.Init(), "save check failed (CGameInfo.Init)");
		CSoundManager.Instance.Init();
		EffectManager();
		CameraManager();
		PartyManager();
		Fill(Add<CDivePopup>(Root("divePopup")));
		Activate();
		CEffectManager.Instance.Init();
		CCameraManager.Instance.Init();
		CPartyManager.Instance.Init();
		return CPartyManager.Instance;
	}

	/// <summary>
	/// The boot through the loading scene itself: LoadingScene(), frames until its CLoadingManager
	/// loads "main" (both its Loading() steps and its tween chain have ended), the loading scene's
	/// objects unloaded and the main scene built (LoadMain()), then one frame.
	/// </summary>
	public static void BootFromLoadingScene()
	{
		LoadingScene();
		Assert.True(RunUntil(() => Engine.LoadedScene == "main", 3000), "the loading scene never loaded \"main\"");
		LoadMain();
		Engine.Step();
	}
}
