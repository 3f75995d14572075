using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The boot through the loading scene, and the idle chapter run (jobs 1 to 3).</summary>
public class SceneTests : GameTest
{
	[Fact]
	public void TheBootThroughTheLoadingSceneReachesTheMainScene()
	{
		StartServer();
		Scene.BootFromLoadingScene();
		Frames(30);
		Assert.Equal("main", Engine.LoadedScene);
		Assert.Equal(CHero.eStatus.ENTRANDE, CPartyManager.Instance.GetLeader().m_Status);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ATamperedSaveStopsTheLoadingSceneAtItsCheatPopup()
	{
		CGameInfo first = new CGameInfo();
		Assert.True(first.Init());
		first.Save();
		string path = System.IO.Path.Combine(m_SaveDir, "gd.dat");
		byte[] data = System.IO.File.ReadAllBytes(path);
		data[20]++;
		System.IO.File.WriteAllBytes(path, data);

		CLoadingManager loading = Scene.LoadingScene();
		Assert.False(Scene.RunUntil(() => Engine.LoadedScene == "main", 300));
		Assert.True(loading.m_CheatPopup.activeSelf);
		Assert.Equal("True", loading.m_ChectCheck[1].text);
	}

	/// <summary>
	/// The first chapter at 30 frames a second: the party enters with full health, fights, enemies
	/// die, their coins fly to the leader and credit MONEY, and the chapter is cleared (CurMapIdx 0 -> 1).
	/// </summary>
	[Fact]
	public void TheFirstChapterIsFoughtAndCleared()
	{
		StartServer();
		Scene.Boot();
		CHero leader = CPartyManager.Instance.GetLeader();
		Assert.Equal(0, CGameInfo.Instance.CurMapIdx);
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eGoodsType.MONEY]);
		Assert.True(leader.MaxHP > 0 && leader.HP == leader.MaxHP);

		Assert.True(Scene.RunUntil(() => leader.m_Status == CHero.eStatus.ONGAME, 600), "the party never left the entrance");
		bool failed = false;
		long moneyBeforeClear = 0;
		Assert.True(Scene.RunUntil(() =>
		{
			failed |= leader.m_Status == CHero.eStatus.FAIL;
			if (CGameInfo.Instance.CurMapIdx == 0)
				moneyBeforeClear = CGameInfo.Instance[CGameInfo.eGoodsType.MONEY];
			return CGameInfo.Instance.CurMapIdx >= 1;
		}, 60 * 30), "chapter 1 was not cleared within 60 s");

		Assert.False(failed);
		Assert.True(CGameInfo.Instance.TotalDamage > 0, "no damage was dealt");
		Assert.True(moneyBeforeClear > 0, "no coin reached the hero");
		Assert.Equal(1, CGameInfo.Instance.OpenedMapIdx);
		// The next chapter begins (NewGame): the party enters again.
		Assert.True(Scene.RunUntil(() => leader.m_Status == CHero.eStatus.ENTRANDE, 300));
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>CEnemyManager hands out every enemy of its list, the last one included, then null.</summary>
	[Fact]
	public void TheEnemyManagerSpawnsEveryEnemyOfItsList()
	{
		CEnemyManager manager = new GameObject("EnemyManager").AddComponent<CEnemyManager>();
		CEnemyBase mob = new GameObject("mob").AddComponent<CEnemyBase>();
		manager.NewGame(new List<CEnemyBase> { mob });
		Assert.Same(mob, manager.CreateEnemy());
		Assert.Null(manager.CreateEnemy());
	}

	/// <summary>A guided missile whose target is killed by another hit flies on straight, not after the parked enemy.</summary>
	[Fact]
	public void AGuidedMissileFliesOnStraightOnceItsTargetDies()
	{
		Scene.Boot();
		CEnemyBase enemy = Array.Find(CMapDataManager.Instance.GetComponentsInChildren<CEnemyBase>(), e => e.xPos > 0);
		CObjectBase missile = new GameObject("missile").AddComponent<CObjectBase>();
		CEffectAiGuidedMissile ai = new CEffectAiGuidedMissile(missile, enemy);
		enemy.Die(0);
		for (int i = 0; i < 30; ++i)
		{
			Engine.Step();
			ai.Tick();
		}
		Assert.True(missile.transform.position.x > 300, "the missile turned back after the dead enemy");
	}

	/// <summary>A particle played again before its first play ends stays until the last play's end, and calls back once.</summary>
	[Fact]
	public void AParticlePlayedAgainEndsOnlyAfterItsLastPlay()
	{
		Scene.Party();
		CHeroParticle particle = CEffectManager.Instance.CreateParticleEffectAndReturn(Vector2.zero, "Dead");
		int ends = 0;
		particle.Play(() => ends++);
		particle.Create(new Vector2(100, 0));
		Frames(90);
		particle.Create(new Vector2(200, 0));
		Frames(90);
		Assert.Equal(200f, particle.transform.localPosition.x);
		Assert.True(Scene.RunUntil(() => ends > 0, 90));
		Frames(30);
		Assert.Equal(1, ends);
	}

	/// <summary>
	/// Animation objects do as their callers ask: a sprite set preinstalled to be kept (remove-change-map
	/// false) stays when CAniResManager.Destroy drops the others, an object with no clip puts its sprites
	/// on the sorting layer given, and a clip name that is not loaded leaves the playing clip as it was.
	/// </summary>
	[Fact]
	public void AnAnimationTakesItsCallersSettingsAndIgnoresAClipNameNotLoaded()
	{
		CAniClipManager kept = Scene.Add<CAniClipManager>(Scene.Root("keptAnim"));
		kept.PreInstallEX("Mobs/Datas/mob", "Mobs/Images/kept", -1, "", 0, "", false);
		CAniResManager.Destroy();
		Assert.True(CAniResManager.m_Items.ContainsKey("Mobs/Images/kept"));

		GameObject plain = Scene.Root("plainAnim");
		SpriteRenderer sprite = Scene.Add<SpriteRenderer>(Scene.Child(plain, "part"));
		CAniClipManager still = Scene.Add<CAniClipManager>(plain);
		still.m_bIsPlayWithStart = false;
		still.PreInstall(-1, "box", 3);
		Assert.Equal("box", sprite.sortingLayerName);

		CAniClipManager anim = Scene.Party().GetLeader().m_Anim;
		anim.Play("idle");
		anim.Play("attack");
		Frames(3);
		Assert.Equal("idle", anim.m_CurActionName);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
