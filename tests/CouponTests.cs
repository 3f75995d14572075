using UnityEngine;
using Xunit;

/// <summary>
/// Coupons (job 16): CHomePage.OnCouponBtnClick -> CCouponPopup.OnOkClick -> GetOnceList (the
/// server's answer) -> DecodeCoupon. The server stand-in's list is stubs/GameServer/coupons.txt.
/// </summary>
public class CouponTests : GameTest
{
	CCouponPopup m_Popup;

	public CouponTests()
	{
		StartServer();
		Scene.Boot();
		m_Popup = (CCouponPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.COUPON];
	}

	/// <summary>Types the code in the coupon popup opened from the home page, presses OK and waits for the answer.</summary>
	void Redeem(string code)
	{
		CHomePage home = CMainTap.Instance.m_TapPages[0].GetComponent<CHomePage>();
		home.OnCouponBtnClick();
		Assert.True(m_Popup.gameObject.activeSelf);
		m_Popup.m_Input.text = code;
		m_Popup.OnOkClick();
		Assert.True(CLoadingPopup.Instance.gameObject.activeSelf);
		Assert.True(FramesUntil(() => !m_Popup.gameObject.activeSelf), "the coupon was never answered");
		Assert.False(CLoadingPopup.Instance.gameObject.activeSelf);
	}

	static string Shown()
	{
		return ((CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL]).m_Text.text;
	}

	/// <summary>What a coupon can change: every goods count, the spider and clip, the max chapter, pets and fellows.</summary>
	static string State()
	{
		CGameInfo gi = CGameInfo.Instance;
		string goods = string.Empty;
		for (CGameInfo.eGoodsType t = 0; t < CGameInfo.eGoodsType.MAX; ++t)
			goods += gi[t] + ",";
		return goods + gi.m_bIsHaveAutoSpider + "," + gi.m_bIsHaveClip + "," + gi.MaxOpendMapIdx + "," + gi.m_PetList.Count + "," + gi.m_FellowList.Count;
	}

	static long Goods(CGameInfo.eGoodsType type)
	{
		return CGameInfo.Instance[type];
	}

	/// <summary>GEMS100 (type 0, 100), typed in lower case with a space: 100 gems credited, told and saved.</summary>
	[Fact]
	public void ACouponFromTheListCreditsItsGemsAndIsSaved()
	{
		Redeem("gems 100");
		Assert.Equal(100, Goods(CGameInfo.eGoodsType.GEM));
		Assert.Equal("보석 100개 획득!", Shown());
		CGameInfo saved = Saved();
		Assert.Equal(100, saved[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>Types 1, 2 and 9 credit runes, enhance stones and gold.</summary>
	[Fact]
	public void EachCouponTypeCreditsItsOwnGoods()
	{
		Redeem("RUNES50");
		Redeem("STONES20");
		Redeem("GOLD5000");
		Assert.Equal(50, Goods(CGameInfo.eGoodsType.RUNE));
		Assert.Equal(20, Goods(CGameInfo.eGoodsType.ENHANCESTONE));
		Assert.Equal(5000, Goods(CGameInfo.eGoodsType.MONEY));
		Assert.Equal(0, Goods(CGameInfo.eGoodsType.GEM));
	}

	/// <summary>An unknown code is answered -1: the game shows its "couponerror1" message and changes nothing.</summary>
	[Fact]
	public void AnUnknownCodeChangesNothing()
	{
		string before = State();
		Redeem("NOSUCHCODE");
		Assert.Equal(CResourceManager.Instance["uistring"]["couponerror1"], Shown());
		Assert.Equal(before, State());
	}

	/// <summary>A once-only (16-character) code gives its 500 gems once; the same user's second try is answered -2 ("couponerror0").</summary>
	[Fact]
	public void AOnceOnlyCodeWorksOnceForTheSameUser()
	{
		Redeem("ONCEGEMS00000001");
		Assert.Equal(500, Goods(CGameInfo.eGoodsType.GEM));
		Redeem("ONCEGEMS00000001");
		Assert.Equal(CResourceManager.Instance["uistring"]["couponerror0"], Shown());
		Assert.Equal(500, Goods(CGameInfo.eGoodsType.GEM));
	}

	/// <summary>Without network the coupon popup closes with its loading popup and nothing changes.</summary>
	[Fact]
	public void WithoutNetworkTheCouponClosesWithItsLoadingPopup()
	{
		string before = State();
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		Redeem("GEMS100");
		Assert.Equal(before, State());
	}
}
