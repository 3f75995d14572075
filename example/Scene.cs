using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that Unity's scene files hold: builds the game's scenes with every object src
/// finds by name, with its component and the inspector-wired fields filled with plain objects
/// (children named after the field), item children named as the code expects, prefabs as template
/// objects, and the EasyTween end hooks wired to the game's inspector callbacks. The start
/// (Program.cs) uses it, and the tests compile it from here.
///
/// LoadingScene() is the scene Unity starts in; LoadMain() is what Unity does when it calls
/// SceneManager.LoadScene("main"): the loading scene's objects go and the main scene (Build()) comes.
///
/// Objects are built inactive and wired first, then switched on (Awake runs then, as after Unity's
/// deserialisation). The engine runs pending Starts in component creation order, so the order of
/// creation below is the Start order: NotiManager first, GameMain next to last, mainUiManager last.
/// </summary>
public static partial class Scene
{
	static readonly List<GameObject> s_Roots = new List<GameObject>();
	static GameObject s_Prefabs;

	/// <summary>
	/// The loading scene (what CLoadingManager's scene holds): CLoadingManager with its texts, the
	/// hero animation it plays (Mobs/Datas/chr), the label root, and its three EasyTweens chained
	/// through its inspector callbacks so that the last one ends in OnShowEndCallback (the gate
	/// that, with the loading steps done, loads "main"). Its Start runs on the next frame.
	/// </summary>
	public static CLoadingManager LoadingScene()
	{
		GameObject root = Root("LoadingScene");
		GameObject ui = Child(root, "UIRoot");
		CUIRootForStringChange labels = Add<CUIRootForStringChange>(ui);
		Add<Text>(Child(ui, "titlenamelabel"));
		CAniClipManager anim = Add<CAniClipManager>(Child(root, "loadingHero"));
		anim.m_AniData = Resources.Load("Mobs/Datas/chr");
		anim.m_ResPathName = "Mobs/Images/chr";
		EasyTween tween = Add<EasyTween>(Child(ui, "fadeTween"));
		EasyTween ciTween = Add<EasyTween>(Child(ui, "ciTween"));
		EasyTween titleTween = Add<EasyTween>(Child(ui, "titleTween"));
		CLoadingManager loading = Add<CLoadingManager>(Child(root, "LoadingManager"));
		loading.m_UIString = labels;
		loading.m_Anim = anim;
		loading.m_Tween = tween;
		loading.m_CITween = ciTween;
		loading.m_TitleTween = titleTween;
		loading.m_ChectCheck = Components<Text>(ui, "m_ChectCheck", 2);
		loading.m_BotText = Components<Text>(ui, "m_BotText", 2);
		foreach (Text text in loading.m_BotText)
			text.gameObject.SetActive(false);
		Fill(loading);
		loading.m_CheatPopup.SetActive(false);
		loading.m_ErrorTxt.SetActive(false);
		// Store build (GOOGLESTORE): fade in and out, then the CI logo in and out, then the title in.
		tween.OpenEnd = loading.OnFadeInEndACallback;
		tween.CloseEnd = loading.OnFadeOutEndCallback;
		ciTween.OpenEnd = loading.OnFadeInCiCallback;
		ciTween.CloseEnd = loading.OnFadeOutCICallback;
		titleTween.OpenEnd = loading.OnShowEndCallback;
		Activate();
		return loading;
	}

	/// <summary>What Unity does on SceneManager.LoadScene("main"): drops the loading scene's objects and builds the main scene.</summary>
	public static void LoadMain()
	{
		UnityEngine.Object.DestroyImmediate(GameObject.Find("LoadingScene"));
		Build();
	}

	/// <summary>Creates every object of the main scene (no frame is run). The loading steps (save, map data) must have run.</summary>
	public static void Build()
	{
		NotiManager();
		GameObject uiRoot = Root("UIRoot");
		CUIRootForStringChange labels = uiRoot.AddComponent<CUIRootForStringChange>();
		GameObject mainUi = Child(uiRoot, "mainUiManager");
		CMainPageBase[] tabs = {
			HomePage(mainUi), SkillPage(mainUi), EquipPage(mainUi), ArtifactPage(mainUi), SpecialPage(mainUi), ShopPage(mainUi)
		};
		UIManager(uiRoot, labels);
		Popups(uiRoot);
		LoadingPopup(uiRoot);
		NewSkill(uiRoot);
		BossHpbar(uiRoot);
		Fill(Add<CDpsManager>(Child(uiRoot, "dpsManager")));
		Add<COneKillManager>(Child(uiRoot, "onekillmanager"));
		Fill(Add<CFadeInAndOutManager>(Root("FadeInAndOutManager")));
		Spider(uiRoot);
		EffectManager();
		CameraManager();
		PartyManager();
		Add<CMapBuilder>(Root("MapBuilder"));
		Fill(Add<CGameManager>(Root("GameMain")));
		// Last, so its Start (tab 0 Show) runs after GameMain.Start has run CMainTap.Init.
		CMainTap tap = Add<CMainTap>(mainUi);
		tap.m_TapPages = tabs;
		tap.m_TitleBacks = Objects(mainUi, "titleback", tabs.Length);
		tap.m_TitleNames = Objects(mainUi, "titlename", tabs.Length);
		Activate();
	}

	/// <summary>Switches on every root built since the last call, in creation order (their Awakes run now).</summary>
	public static void Activate()
	{
		foreach (GameObject root in s_Roots.ToArray())
			if (root != null)
				root.SetActive(true);
		s_Roots.Clear();
	}

	/// <summary>Runs frames of dt seconds until done() or max frames; returns whether done() became true.</summary>
	public static bool RunUntil(Func<bool> done, int max, float dt = 1f / 30f)
	{
		for (int i = 0; i < max; ++i)
		{
			if (done())
				return true;
			Engine.Step(dt);
		}
		return done();
	}

	// ---------------------------------------------------------------- managers

	public static CNotiManager NotiManager()
	{
		GameObject go = Root("NotiManager");
		EasyTween tween = Add<EasyTween>(go);
		CNotiManager noti = Fill(Add<CNotiManager>(go));
		tween.OpenEnd = noti.OnDownEndCallback;
		tween.CloseEnd = noti.OnUpEndCallback;
		return noti;
	}

	public static CBossHpbar BossHpbar(GameObject parent = null)
	{
		GameObject go = parent == null ? Root("BossHpbar") : Child(parent, "BossHpbar");
		EasyTween tween = Add<EasyTween>(go);
		Fill(Add<CMySlider>(go));
		CBossHpbar bar = Fill(Add<CBossHpbar>(go));
		tween.OpenEnd = bar.OnDownEndCallback;
		tween.CloseEnd = bar.OnUpEndCallback;
		return bar;
	}

	public static CEffectManager EffectManager()
	{
		CEffectManager effects = Add<CEffectManager>(Root("EffectManager"));
		// Prefab: floating damage label (Canvas + CDamageNumber, top / bottom texts, critical mark).
		GameObject number = Prefab("damageNumber");
		Add<Canvas>(number);
		CDamageNumber dn = Add<CDamageNumber>(number);
		dn.m_TopTextObj = Add<Text>(Child(number, "top")).gameObject;
		dn.m_BotTextObj = Add<Text>(Child(number, "bot")).gameObject;
		dn.m_CriticalFontObj = Child(number, "critical");
		effects.m_DamageNumberPrefab = number;
		return effects;
	}

	public static CCameraManager CameraManager()
	{
		GameObject go = Root("CameraManager");
		CCameraManager cams = Add<CCameraManager>(go);
		GameObject parent = Child(go, "cameras");
		string[] names = Enum.GetNames(typeof(CCameraManager.eCamType));
		cams.m_CameraObjects = new GameObject[(int)CCameraManager.eCamType.E_MAX];
		for (int i = 0; i < cams.m_CameraObjects.Length; ++i)
			cams.m_CameraObjects[i] = Add<Camera>(Child(parent, names[i])).gameObject;
		cams.m_CamParentObjects = new[] { parent };
		return cams;
	}

	public static CPartyManager PartyManager()
	{
		GameObject go = Root("PartyManager");
		CPartyManager party = Add<CPartyManager>(go);
		GameObject mark = Prefab("heroMark");
		Add<ParticleSystem>(mark);
		party.m_HeroMarkPrefab = mark;
		party.m_DealyTimeText = Components<Text>(go, "m_DealyTimeText", 1);
		return Fill(party);
	}

	static void UIManager(GameObject uiRoot, CUIRootForStringChange labels)
	{
		CUIManager ui = Add<CUIManager>(Child(uiRoot, "UIManager"));
		ui.m_LabelManager = labels;
		ui.m_GoodsLabels = Components<Text>(ui.gameObject, "m_GoodsLabels", 3);
		// The clip toggles are the skill rows' m_Clip toggles (one per eSkillType).
		ui.m_Clips = Array.ConvertAll(s_SkillItems, s => s.m_Clip);
		Fill(ui);
	}

	static void NewSkill(GameObject parent)
	{
		CNewSkillManager skill = Add<CNewSkillManager>(Child(parent, "newskill"));
		skill.m_Toogles = Components<Toggle>(skill.gameObject, "m_Toogles", (int)CGameInfo.eNewSkill.MAX);
		skill.m_TimeTexts = Components<Text>(skill.gameObject, "m_TimeTexts", (int)CGameInfo.eNewSkill.MAX);
		// Each toggle's On Value Changed calls its OnSkillNClick.
		for (int i = 0; i < skill.m_Toogles.Length; ++i)
		{
			Action handler = (Action)Delegate.CreateDelegate(typeof(Action), skill, "OnSkill" + (i + 1) + "Click");
			skill.m_Toogles[i].onValueChanged = (bool on) => handler();
		}
		Fill(skill);
	}

	static void LoadingPopup(GameObject parent)
	{
		Fill(Add<CLoadingPopup>(Child(parent, "loadingPopup")));
	}

	static void Spider(GameObject parent)
	{
		GameObject go = Child(parent, "spider");
		// The animation object first, so its Start (PreInstall from m_AniData) runs before CSpider.Start.
		CAniClipManager anim = Add<CAniClipManager>(Child(go, "spiderAnim"));
		anim.m_AniData = Resources.Load("Mobs/Datas/mob");
		anim.m_ResPathName = "Mobs/Images/mob";
		GameObject particle = Child(go, "spiderParticle");
		Add<ParticleSystem>(particle);
		CHeroParticle heroParticle = Add<CHeroParticle>(particle);
		EasyTween tween = Add<EasyTween>(go);
		CSpider spider = Add<CSpider>(go);
		spider.m_Anim = anim;
		spider.m_Particle = heroParticle;
		spider.m_Spider = Add<ParticleSystem>(Child(go, "m_Spider"));
		Fill(spider);
		tween.OpenEnd = spider.AniEndCallback;
		tween.CloseEnd = spider.UpEndCallback;
	}

	// ---------------------------------------------------------------- main tabs

	static CMainPageBase HomePage(GameObject parent)
	{
		CHomePage home = Add<CHomePage>(Child(parent, "hometap"));
		home.m_Background = Child(home.gameObject, "m_Background");
		// Text child i shows eStatType i.
		for (int i = 0; i < (int)CGameInfo.eStatType.MAX; ++i)
			Add<Text>(Child(home.m_Background, "stat_" + (CGameInfo.eStatType)i));
		return Fill(home);
	}

	static CMainPageBase SkillPage(GameObject parent)
	{
		CSkillPage page = Add<CSkillPage>(Child(parent, "skilltap"));
		page.m_Items = new CSkillItem[(int)CGameInfo.eSkillType.MAX];
		for (int i = 0; i < page.m_Items.Length; ++i)
		{
			CSkillItem item = Add<CSkillItem>(Child(page.gameObject, "skill_" + (CGameInfo.eSkillType)i));
			item.m_Type = (CGameInfo.eSkillType)i;
			page.m_Items[i] = Fill(item);
		}
		s_SkillItems = page.m_Items;
		return Fill(page);
	}
	static CSkillItem[] s_SkillItems;

	static CMainPageBase EquipPage(GameObject parent)
	{
		CEquipPage page = Add<CEquipPage>(Child(parent, "equiptap"));
		// Sub-pages in eGearType order; the ring page is m_Pages[RING].
		page.m_Pages = new CEquipPageBase[]
		{
			GearPage<CWeaponPage>(page, "weaponpage"), GearPage<CHelmetPage>(page, "helmetpage"),
			GearPage<CArmorPage>(page, "armorpage"), GearPage<CShieldPage>(page, "shieldpage"), RingPage(page)
		};
		page.m_TopTexts = Objects(page.gameObject, "m_TopTexts", page.m_Pages.Length);
		page.m_BotTexts = Objects(page.gameObject, "m_BotTexts", page.m_Pages.Length);
		return Fill(page);
	}

	static CEquipPageBase GearPage<T>(CEquipPage equip, string name) where T : CEquipPageBase
	{
		T page = Add<T>(Child(equip.gameObject, name));
		GameObject prefab = Prefab("equipItem");
		CEquipItem item = Add<CEquipItem>(prefab);
		item.m_LeftLabel = Components<Text>(prefab, "m_LeftLabel", 8);
		page.m_Prefabs = Fill(item).gameObject;
		return Fill(page);
	}

	static CEquipPageBase RingPage(CEquipPage equip)
	{
		CAccesorryPage page = Add<CAccesorryPage>(Child(equip.gameObject, "ringpage"));
		GameObject prefab = Prefab("ringItem");
		CRingItem item = Add<CRingItem>(prefab);
		item.m_LeftLabel = Components<Text>(prefab, "m_LeftLabel", 4);
		page.m_Prefabs = Fill(item).gameObject;
		return Fill(page);
	}

	static CMainPageBase ArtifactPage(GameObject parent)
	{
		CArtifactPage page = Add<CArtifactPage>(Child(parent, "artifacttap"));
		page.m_Prefabs = Fill(Add<CArtifactItem>(Prefab("artifactItem"))).gameObject;
		return Fill(page);
	}

	static CMainPageBase SpecialPage(GameObject parent)
	{
		CSpecialPage page = Add<CSpecialPage>(Child(parent, "specialtap"));
		page.m_Pages = new CSpecialPageBase[]
		{
			PetPage(page.gameObject), HerosPage(page.gameObject), RebirthPage(page.gameObject),
			BossPage(page.gameObject), GiftPage(page.gameObject)
		};
		page.m_TopTexts = Components<Text>(page.gameObject, "m_TopTexts", page.m_Pages.Length);
		page.m_BotTexts = Components<Text>(page.gameObject, "m_BotTexts", page.m_Pages.Length);
		return Fill(page);
	}

	static CSpecialPageBase PetPage(GameObject parent)
	{
		CPetPage page = Add<CPetPage>(Child(parent, "petPage"));
		GameObject prefab = Prefab("petItem");
		CPetItem item = Add<CPetItem>(prefab);
		item.m_LeftLabel = Components<Text>(prefab, "m_LeftLabel", 4);
		page.m_Prefabs = Fill(item).gameObject;
		return Fill(page);
	}

	static CSpecialPageBase HerosPage(GameObject parent)
	{
		CHerosPage page = Add<CHerosPage>(Child(parent, "herosPage"));
		page.m_Prefabs = Fill(Add<CFellowItem>(Prefab("fellowItem"))).gameObject;
		return Fill(page);
	}

	static CSpecialPageBase RebirthPage(GameObject parent)
	{
		CRevivePage page = Add<CRevivePage>(Child(parent, "rebirthpage"));
		// One row per rebirth skill that has a price (CRebirthItem's tables hold 8).
		page.m_Items = new CRebirthItem[8];
		for (int i = 0; i < page.m_Items.Length; ++i)
		{
			CRebirthItem item = Add<CRebirthItem>(Child(page.gameObject, "rebirth_" + (CGameInfo.eRebirthSkillType)i));
			item.m_Type = (CGameInfo.eRebirthSkillType)i;
			page.m_Items[i] = Fill(item);
		}
		return Fill(page);
	}

	static CSpecialPageBase BossPage(GameObject parent)
	{
		CBossPage page = Add<CBossPage>(Child(parent, "bosspage"));
		// CBossItem objects are named by boss index "0".."19".
		for (int i = 0; i < CGameInfo.Instance.m_BossJourneyList.Count; ++i)
		{
			GameObject go = Child(page.gameObject, i.ToString());
			CBossItem item = Add<CBossItem>(go);
			item.m_Theme = new Sprite[5];
			for (int t = 0; t < 5; ++t)
				item.m_Theme[t] = new Sprite { name = "theme" + t };
			item.m_UpgradeText = Components<Text>(go, "m_UpgradeText", 1);
			CMySlider slider = Add<CMySlider>(Child(go, "m_Scrollbar"));
			item.m_Scrollbar = Fill(slider);
			Fill(item);
		}
		return Fill(page);
	}

	static CSpecialPageBase GiftPage(GameObject parent)
	{
		CGiftPage page = Add<CGiftPage>(Child(parent, "giftpage"));
		page.m_items = new CGiftItem[(int)CGiftItem.etype.MAX];
		for (int i = 0; i < page.m_items.Length; ++i)
		{
			CGiftItem item = Add<CGiftItem>(Child(page.gameObject, "gift_" + (CGiftItem.etype)i));
			item.m_Type = (CGiftItem.etype)i;
			page.m_items[i] = Fill(item);
		}
		return Fill(page);
	}

	static CMainPageBase ShopPage(GameObject parent)
	{
		CShopPage page = Add<CShopPage>(Child(parent, "shoptap"));
		page.m_Pages = new CShopPageBase[] { CashPage(page.gameObject), GemPage(page.gameObject), AdsPage(page.gameObject), FreeShopPage(page.gameObject) };
		page.m_TopTexts = Components<Text>(page.gameObject, "m_TopTexts", page.m_Pages.Length);
		page.m_BotTexts = Components<Text>(page.gameObject, "m_BotTexts", page.m_Pages.Length);
		return Fill(page);
	}

	static CShopPageBase CashPage(GameObject parent)
	{
		CCashPage page = Add<CCashPage>(Child(parent, "cashpage"));
		foreach (CShopItem.eType type in Enum.GetValues(typeof(CShopItem.eType)))
			Add<CShopItem>(Child(page.gameObject, "shop_" + type)).m_Type = type;
		return Fill(page);
	}

	// Gear box prices (gems) as the labels would read; CGemItem.Init parses them.
	static readonly int[] GemPrices = { 100, 150, 150, 150, 150 };

	static CShopPageBase GemPage(GameObject parent)
	{
		CGemPage page = Add<CGemPage>(Child(parent, "gempage"));
		for (int i = 0; i < (int)CGemItem.etype.MAX; ++i)
		{
			CGemItem item = Add<CGemItem>(Child(page.gameObject, "gem_" + (CGemItem.etype)i));
			item.m_Type = (CGemItem.etype)i;
			Fill(item).m_PriceCost.text = GemPrices[i].ToString();
		}
		for (int i = 0; i < 5; ++i)
		{
			CStoneItem item = Add<CStoneItem>(Child(page.gameObject, "stone_" + i));
			item.m_Idx = i;
			Fill(item);
		}
		return Fill(page);
	}

	static CShopPageBase AdsPage(GameObject parent)
	{
		CAdsPage page = Add<CAdsPage>(Child(parent, "adspage"));
		// CAdsItem objects are named by slot "0".."6".
		for (int i = 0; i < 7; ++i)
			Fill(Add<CAdsItem>(Child(page.gameObject, i.ToString())));
		return Fill(page);
	}

	static CShopPageBase FreeShopPage(GameObject parent)
	{
		CFreeShopPage page = Add<CFreeShopPage>(Child(parent, "freeadstab"));
		page.m_Prefabs = Fill(Add<CFreeShopItem>(Prefab("freeShopItem"))).gameObject;
		return Fill(page);
	}

	// ---------------------------------------------------------------- popups

	static void Popups(GameObject parent)
	{
		GameObject go = Child(parent, "popups");
		CPopupManager popups = Add<CPopupManager>(go);
		// m_Items in CPopupManager.eType order.
		List<CPopupBase> items = new List<CPopupBase>();
		COptionPopup option = Add<COptionPopup>(Child(go, "optionPopup"));
		option.m_Toggles = Components<Toggle>(option.gameObject, "m_Toggles", (int)CGameInfo.eOption.MAX);
		items.Add(Fill(option));
		items.Add(Fill(Add<CNormalPopup>(Child(go, "normalPopup"))));
		CBoxPopup box = Add<CBoxPopup>(Child(go, "boxPopup"));
		box.m_LeftLabel = Components<Text>(box.gameObject, "m_LeftLabel", 8);
		box.m_Icons = Components<Image>(box.gameObject, "m_Icons", 4);
		items.Add(Fill(box));
		items.Add(Fill(Add<CKingsTreasure>(Child(go, "kingsPopup"))));
		items.Add(Add<CPopupBase>(Child(go, "creditPopup")));
		items.Add(Fill(Add<CCouponPopup>(Child(go, "couponPopup"))));
		items.Add(AchievementPopup(go));
		CGetitemPopup getItem = Add<CGetitemPopup>(Child(go, "getitemPopup"));
		getItem.m_Icons = Components<Image>(getItem.gameObject, "m_Icons", 5);
		// A one-shot effect: when it ends (CHeroParticle.EndCallback) the popup closes itself.
		GameObject particle = Child(getItem.gameObject, "m_Particle");
		ParticleSystem.MainModule main = Add<ParticleSystem>(particle).main;
		main.loop = false;
		main.duration = 2f;
		getItem.m_Particle = Add<CHeroParticle>(particle);
		items.Add(Fill(getItem));
		items.Add(Add<CPopupBase>(Child(go, "quitPopup")));
		items.Add(Fill(Add<CChapterSelectPopup>(Child(go, "chapterPopup"))));
		CFreeShopPopup free = Add<CFreeShopPopup>(Child(go, "freeShopPopup"));
		free.m_Prefabs = Fill(Add<CFreeShopItem>(Prefab("freeShopItem"))).gameObject;
		items.Add(Fill(free));
		GameObject chat = Child(go, "chatPopup");
		Add<WebViewObject>(chat);
		items.Add(Fill(Add<CChatPopup>(chat)));
		CDivePopup dive = Add<CDivePopup>(Child(go, "divePopup"));
		dive.m_LableAnchor = Child(dive.gameObject, "m_LableAnchor");
		// Label i: chapter, gold, gem, rune, stone, unique / epic / rare / normal items, gold box, normal box.
		Components<Text>(dive.m_LableAnchor, "label", 11);
		items.Add(Fill(dive));
		popups.m_Items = items.ToArray();
		Fill(popups);
	}

	static CPopupBase AchievementPopup(GameObject parent)
	{
		CAchievementPopup popup = Add<CAchievementPopup>(Child(parent, "achievementPopup"));
		popup.m_Toggles = Components<Toggle>(popup.gameObject, "m_Toggles", 4);
		// CAchievementItem objects are named by achievement index "0".."36".
		GameObject list = Child(popup.gameObject, "list");
		for (int i = 0; i < CGameInfo.Instance.m_Achievement.Length; ++i)
			Fill(Add<CAchievementItem>(Child(list, i.ToString())));
		return Fill(popup);
	}

	// ---------------------------------------------------------------- plain building blocks

	/// <summary>A scene root, built inactive until Activate().</summary>
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		s_Roots.Add(go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// A prefab template: an object under an inactive holder, so it is never found, started or
	/// updated; Instantiate clones it into the scene as an active root object.
	/// </summary>
	public static GameObject Prefab(string name)
	{
		if (s_Prefabs == null)
		{
			s_Prefabs = new GameObject("(prefabs)");
			s_Prefabs.SetActive(false);
		}
		return Child(s_Prefabs, name);
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static GameObject[] Objects(GameObject parent, string name, int count)
	{
		GameObject[] result = new GameObject[count];
		for (int i = 0; i < count; ++i)
			result[i] = Child(parent, name + "_" + i);
		return result;
	}

	static T[] Components<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] result = new T[count];
		for (int i = 0; i < count; ++i)
			result[i] = Add<T>(Child(parent, name + "_" + i));
		return result;
	}

	/// <summary>
	/// Fills the inspector fields that are still unset the way a wired scene has them: a GameObject,
	/// or an engine component (Text, Button, Toggle, Image, InputField, GraphicRaycaster, ...), on a
	/// child named after the field; a Sprite as a blank sprite; and List / array fields that Unity
	/// serialises as empty. Fields of game types are wired explicitly by the builders.
	/// </summary>
	public static T Fill<T>(T component) where T : Component
	{
		for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(component) != null)
					continue;
				Type ft = f.FieldType;
				if (ft == typeof(GameObject))
					f.SetValue(component, Child(component.gameObject, f.Name));
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && IsEngineType(ft))
					f.SetValue(component, Child(component.gameObject, f.Name).AddComponent(ft));
				else if (ft == typeof(Sprite))
					f.SetValue(component, new Sprite { name = f.Name });
				else if (ft.IsArray && ft.GetArrayRank() == 1)
					f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(component, Activator.CreateInstance(ft));
			}
		}
		return component;
	}

	static bool IsEngineType(Type t)
	{
		return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
	}
}
