using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The shop (job 13): cash items through billing, ad rewards, gem boxes.</summary>
public class ShopTests : GameTest
{
	const int ShopTab = 5;
	const int CashPage = 0, GemPage = 1, AdsPage = 2;

	/// <summary>
	/// The main scene with the server: frames until the billing code and the server time have come,
	/// then the shop tab and one of its sub-pages are opened as the tab buttons would.
	/// </summary>
	static T OpenShop<T>(int page) where T : CShopPageBase
	{
		Scene.Boot();
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsHaveBillingCode && CWebCallManager.Instance.bIsConnected));
		CMainTap.Instance.OnSkillChecked(ShopTab);
		CShopPage shop = GameObject.Find("shoptap").GetComponent<CShopPage>();
		shop.OnChanged(page);
		return (T)shop.m_Pages[page];
	}

	static CAdsItem Slot(CAdsPage page, int slot)
	{
		return page.GetComponentsInChildren<CAdsItem>().Single(i => i.name == slot.ToString());
	}

	static int PotionsOnTheGround()
	{
		return GameObject.Find("GoodsManager").GetComponentsInChildren<CPotionObj>().Count(p => p.m_bIsCreated);
	}

	static int GearCount()
	{
		return CGameInfo.Instance.m_GearList.Sum(list => list.Count);
	}

	// ---------------------------------------------------------------- cash (13a)

	/// <summary>
	/// CCashPage.OnClick -> CBillingManager.BuyItem -> GoogleIAB: the store answers unpaid
	/// (purchaseFailedEvent), the item's callback gets false and nothing is granted.
	/// </summary>
	[Fact]
	public void ACashItemBoughtEndsUnpaidAndGrantsNothing()
	{
		StartServer();
		CCashPage cash = OpenShop<CCashPage>(CashPage);
		cash.OnClick(0);
		cash.OnClick(5);
		Frames(1);
		Assert.Equal(new[] { "spider", "g1000" }, GoogleIAB.PurchaseRequests);
		Assert.False(CGameInfo.Instance.m_bIsHaveAutoSpider);
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// Without the billing code (the fetch at start failed) a purchase asks the store nothing and
	/// fetches the code again; once it has come, the next purchase reaches the store.
	/// </summary>
	[Fact]
	public void WithoutTheBillingCodeAPurchaseBuysNothingAndFetchesTheCodeAgain()
	{
		Scene.Boot();
		Frames(10);
		Assert.False(CWebCallManager.Instance.bIsHaveBillingCode);
		StartServer();
		CCashPage cash = GameObject.Find("cashpage").GetComponent<CCashPage>();
		cash.OnClick(5);
		Assert.Empty(GoogleIAB.PurchaseRequests);
		Assert.True(FramesUntil(() => CWebCallManager.Instance.bIsHaveBillingCode));
		Assert.Equal(GameServer.Server.BillingCode, GoogleIAB.PublicKey);
		cash.OnClick(5);
		Assert.Equal(new[] { "g1000" }, GoogleIAB.PurchaseRequests);
	}

	/// <summary>
	/// A paid receipt (the store's paid event, raised here by the test as the stand-in store never
	/// pays) goes to the server check; the server refusing it ("0") grants nothing and says so.
	/// </summary>
	[Fact]
	public void AReceiptTheServerCheckRefusesGrantsNothing()
	{
		StartServer();
		CCashPage cash = OpenShop<CCashPage>(CashPage);
		cash.OnClick(6);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = "g10000", originalJson = "{}", signature = "sig" });
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.True(FramesUntil(() => popup.m_Text.text == CResourceManager.Instance["uistring"]["vouchercheckfail"]), "the server check never answered");
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
	}

	/// <summary>An artifact set (five artifacts) is not even offered to the store without room for five more.</summary>
	[Fact]
	public void AnArtifactSetNeedsRoomForFiveArtifacts()
	{
		StartServer();
		CCashPage cash = OpenShop<CCashPage>(CashPage);
		for (int i = 0; i < 6; ++i)
			CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.RING));
		Assert.Equal(10, CGameInfo.Instance.MaxArtiCount);
		cash.OnClick(11);
		Assert.Empty(GoogleIAB.PurchaseRequests);
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.Equal(CResourceManager.Instance["uistring"]["needmoreartispacelabel"], popup.m_Text.text);

		CGameInfo.Instance.RemoveArtifact(CGameInfo.Instance.m_ArtiList[0]);
		cash.OnClick(11);
		Assert.Equal(new[] { "artidragonset" }, GoogleIAB.PurchaseRequests);
		Assert.Equal(5, CGameInfo.Instance.m_ArtiList.Count);
	}

	// ---------------------------------------------------------------- ads (13c)

	/// <summary>
	/// CAdsItem.OnClick -> CVidioAdsManager.Show -> Unity Ads Finished: slot 2 gives 30 minutes of
	/// the attack skill, plus one ads ticket and a power potion; the slot then waits 10 minutes of
	/// server time (shown when the page is refreshed) and a click meanwhile is dropped.
	/// </summary>
	[Fact]
	public void AFullAdViewGrantsTheSlotRewardATicketAndAPotionThenTenMinutesCooldown()
	{
		StartServer();
		CAdsPage page = OpenShop<CAdsPage>(AdsPage);
		CAdsItem slot = Slot(page, 2);
		Assert.True(slot.m_Button.interactable);
		long before = CWebCallManager.Instance.GetTickCount();
		slot.OnClick();
		Frames(1);
		Assert.Equal(30 * 60f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.Equal(1, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);
		Assert.Equal(1, PotionsOnTheGround());
		Assert.InRange(CGameInfo.Instance.m_AdsTimes[2], before, CWebCallManager.Instance.GetTickCount());

		// The slot shows its cooldown at once, and a second click is dropped.
		Assert.False(slot.m_Button.interactable);
		slot.OnClick();
		Frames(1);
		Assert.Equal(30 * 60f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.Equal(1, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);

		CGameInfo.Instance.m_AdsTimes[2] -= 10 * 60 * 1000;
		page.Invalidate();
		Assert.True(slot.m_Button.interactable);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>Slot 0 gives a gear box, slot 1 a pet, slot 2 (as slots 3-6, each its own) 30 minutes of a new skill.</summary>
	[Fact]
	public void EachAdSlotGivesItsOwnReward()
	{
		StartServer();
		CAdsPage page = OpenShop<CAdsPage>(AdsPage);
		int gears = GearCount(), pets = CGameInfo.Instance.m_PetList.Count;
		Slot(page, 0).OnClick();
		Frames(1);
		Assert.Equal(gears + 1, GearCount());
		Assert.Equal(pets, CGameInfo.Instance.m_PetList.Count);
		Slot(page, 1).OnClick();
		Frames(1);
		Assert.Equal(pets + 1, CGameInfo.Instance.m_PetList.Count);
		Slot(page, 2).OnClick();
		Frames(1);
		Assert.Equal(30 * 60f, CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]);
		Assert.Equal(3, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);
		Assert.Equal(gears + 1, GearCount());
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// A skipped view gives nothing and starts no cooldown; with no Unity ad ready the Vungle ad
	/// gives the same reward; with neither network ready the game says so and gives nothing.
	/// </summary>
	[Fact]
	public void OnlyACompletedViewFromEitherNetworkRewards()
	{
		StartServer();
		CAdsPage page = OpenShop<CAdsPage>(AdsPage);
		CAdsItem slot = Slot(page, 6);
		Advertisement.NextResult = ShowResult.Skipped;
		slot.OnClick();
		Frames(1);
		Assert.Equal(0f, CGameInfo.Instance[CGameInfo.eNewSkill.GOLD]);
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);
		Assert.Equal(0, PotionsOnTheGround());
		Assert.Equal(0, CGameInfo.Instance.m_AdsTimes[6]);

		Advertisement.Ready = false;
		Vungle.AdAvailable = false;
		slot.OnClick();
		Frames(1);
		CNormalPopup popup = (CNormalPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.NORMAL];
		Assert.Equal(CResourceManager.Instance["uistring"]["adsnothing"], popup.m_Text.text);
		Assert.Equal(0, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);

		Vungle.AdAvailable = true;
		slot.OnClick();
		Frames(1);
		Assert.Equal(30 * 60f, CGameInfo.Instance[CGameInfo.eNewSkill.GOLD]);
		Assert.Equal(1, CGameInfo.Instance[CGameInfo.eGoodsType.ADSTICKET]);
		Assert.Equal(1, PotionsOnTheGround());
	}

	// ---------------------------------------------------------------- gem boxes (13d, 13e)

	/// <summary>
	/// CGemItem.OnClick -> CPopupManager.ShowBox -> CBoxPopup: the box's gems are spent and an epic
	/// (rarely unique) gear of the box's type is added; below the price the button is off and a
	/// click gives nothing.
	/// </summary>
	[Fact]
	public void AGemBoxSpendsItsPriceAndAddsAGearOfItsType()
	{
		StartServer();
		Scene.Boot();
		CGameInfo.Instance[CGameInfo.eGoodsType.GEM] = 200;
		CMainTap.Instance.OnSkillChecked(ShopTab);
		GameObject.Find("shoptap").GetComponent<CShopPage>().OnChanged(GemPage);
		CGemItem weaponBox = GameObject.Find("gem_WEAPON").GetComponent<CGemItem>();
		Assert.True(weaponBox.m_Button.interactable);
		int weapons = CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count;

		weaponBox.OnClick();
		Assert.Equal(200 - weaponBox.m_NeedGem, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(weapons + 1, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count);
		CGearInfo gear = CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Last();
		Assert.Contains(gear.m_Grade, new[] { CGameInfo.eGrade.EPIC, CGameInfo.eGrade.UNIQUE });
		Assert.True(CPopupManager.Instance.m_Items[(int)CPopupManager.eType.BOXPOPUP].gameObject.activeSelf);

		CGameInfo.Instance[CGameInfo.eGoodsType.GEM] = weaponBox.m_NeedGem - 1;
		weaponBox.CalPrice();
		Assert.False(weaponBox.m_Button.interactable);
		weaponBox.OnClick();
		Assert.Equal(weaponBox.m_NeedGem - 1, CGameInfo.Instance[CGameInfo.eGoodsType.GEM]);
		Assert.Equal(weapons + 1, CGameInfo.Instance.m_GearList[(int)CGearInfo.eGearType.WEAPON].Count);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>Two boxes bought in a row, then one OK: the box popup is closed and game input is free again.</summary>
	[Fact]
	public void OneOkClosesTheBoxPopupShownTwice()
	{
		StartServer();
		Scene.Boot();
		CGameInfo.Instance[CGameInfo.eGoodsType.GEM] = 1000;
		CMainTap.Instance.OnSkillChecked(ShopTab);
		GameObject.Find("shoptap").GetComponent<CShopPage>().OnChanged(GemPage);
		CGemItem weaponBox = GameObject.Find("gem_WEAPON").GetComponent<CGemItem>();
		weaponBox.OnClick();
		weaponBox.OnClick();

		((CBoxPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.BOXPOPUP]).OnOkBtnClick();
		Assert.False(CPopupManager.Instance.m_Items[(int)CPopupManager.eType.BOXPOPUP].gameObject.activeSelf);
		Assert.False(CPopupManager.Instance.m_Controller.enabled);
	}
}
