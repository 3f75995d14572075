using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pickups (CGoodsManager, part of job 3): coins, gems and runes dropped in the fight bounce, fly to
/// the leader and are credited to CGameInfo when they reach it; a new chapter (Reset) takes back
/// those still on the ground without crediting them.
/// </summary>
public class PickupTests : GameTest
{
	static Vector2 NearTheLeader()
	{
		return new Vector2(CPartyManager.Instance.GetLeader().xPos + 100, CGameManager.AnchorPosY);
	}

	static long Goods(CGameInfo.eGoodsType type)
	{
		return CGameInfo.Instance[type];
	}

	/// <summary>A 50-gold coin, 3 gems (CASH) and 2 runes (ARTIFACT) dropped near the leader are credited once they reach it.</summary>
	[Fact]
	public void ACoinAGemAndARuneAreCreditedWhenTheyReachTheHero()
	{
		Scene.Party();
		CGoodsManager.Instance.CreateCoin(NearTheLeader(), 50, 100);
		CGoodsManager.Instance.CreateGems(NearTheLeader(), 3, 100, CGemObj.eGemType.CASH);
		CGoodsManager.Instance.CreateGems(NearTheLeader(), 2, -100, CGemObj.eGemType.ARTIFACT);
		Assert.True(Scene.RunUntil(() => Goods(CGameInfo.eGoodsType.MONEY) == 50 && Goods(CGameInfo.eGoodsType.GEM) == 3
			&& Goods(CGameInfo.eGoodsType.RUNE) == 2, 150), "the pickups never reached the hero");
		Frames(30);
		Assert.Equal(50, Goods(CGameInfo.eGoodsType.MONEY));
		Assert.Equal(3, Goods(CGameInfo.eGoodsType.GEM));
		Assert.Equal(2, Goods(CGameInfo.eGoodsType.RUNE));
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>CGoodsManager.Reset (a new chapter) hides the pickups still bouncing: they credit nothing, and the pool takes them back.</summary>
	[Fact]
	public void PickupsStillOnTheGroundAtResetCreditNothing()
	{
		Scene.Party();
		CGoodsManager.Instance.CreateCoin(NearTheLeader(), 50, 100);
		CGoodsManager.Instance.CreateGems(NearTheLeader(), 1, 100, CGemObj.eGemType.CASH);
		CGoodsManager.Instance.CreateGems(NearTheLeader(), 1, 100, CGemObj.eGemType.ARTIFACT);
		Frames(5);
		Assert.Equal(0, Goods(CGameInfo.eGoodsType.MONEY));
		CGoodsManager.Instance.Reset();
		Frames(150);
		Assert.Equal(0, Goods(CGameInfo.eGoodsType.MONEY));
		Assert.Equal(0, Goods(CGameInfo.eGoodsType.GEM));
		Assert.Equal(0, Goods(CGameInfo.eGoodsType.RUNE));
		// Back in the pool, the coin parked off screen.
		CGoodsBase[] pool = GameObject.Find("GoodsManager").GetComponentsInChildren<CGoodsBase>();
		Assert.DoesNotContain(pool, g => g.m_bIsCreated);
		Assert.DoesNotContain(pool, g => g.GetType() == typeof(CGoodsBase) && g.transform.localPosition.x != -10000f);
	}

	/// <summary>While the dive screen is up, what the pickups credit is also tallied on it.</summary>
	[Fact]
	public void TheDiveScreenTalliesThePickups()
	{
		Scene.Boot();
		CDivePopup.Instance.Show();
		CGoodsManager.Instance.CreateCoin(NearTheLeader(), 50, 100);
		CGoodsManager.Instance.CreateGems(NearTheLeader(), 2, 100, CGemObj.eGemType.ARTIFACT);
		Assert.True(Scene.RunUntil(() => Goods(CGameInfo.eGoodsType.RUNE) == 2 && Goods(CGameInfo.eGoodsType.MONEY) >= 50, 150));
		Text[] labels = CDivePopup.Instance.m_LableAnchor.GetComponentsInChildren<Text>();
		Assert.Equal("gold : " + Goods(CGameInfo.eGoodsType.MONEY), labels[1].text);
		Assert.Equal("rune : 2", labels[3].text);
	}
}
