using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The options popup (job 20): the language switch and an option toggle.</summary>
public class OptionTests : GameTest
{
	static COptionPopup OpenOptions()
	{
		CUIManager.Instance.OnPauseBtnClick();
		COptionPopup option = (COptionPopup)CPopupManager.Instance.m_Items[(int)CPopupManager.eType.OPTION];
		Assert.True(option.gameObject.activeSelf);
		return option;
	}

	static CGameInfo Reloaded()
	{
		CGameInfo saved = Saved();
		return saved;
	}

	/// <summary>
	/// COptionPopup.OnLanguageClick switches kr -> en -> kr: the labels named after a "uistring" key
	/// (hidden ones too) and the strings the game formats change language, and the choice is saved.
	/// </summary>
	[Fact]
	public void TheLanguageButtonSwitchesKoreanAndEnglishTextsAndIsSaved()
	{
		Scene.Boot();
		Assert.Equal(CGameInfo.eLanguageType.kr, CGameInfo.Instance.m_LanguageType);
		// A label in a hidden popup, named after its key as the scene's labels are.
		GameObject hidden = CPopupManager.Instance.m_Items[(int)CPopupManager.eType.COUPON].gameObject;
		Assert.False(hidden.activeSelf);
		Text label = Scene.Add<Text>(Scene.Child(hidden, "titlenamelabel"));
		COptionPopup option = OpenOptions();

		option.OnLanguageClick();
		Assert.Equal(CGameInfo.eLanguageType.en, CGameInfo.Instance.m_LanguageType);
		Assert.Equal("Idle Hero", label.text);
		Assert.Equal("You got {0} gems!", CResourceManager.Instance["uistring"]["gemreward"]);
		Assert.Equal(CGameInfo.eLanguageType.en, Reloaded().m_LanguageType);

		option.OnLanguageClick();
		Assert.Equal(CGameInfo.eLanguageType.kr, CGameInfo.Instance.m_LanguageType);
		Assert.Equal("방치 영웅", label.text);
		Assert.Equal("보석 {0}개 획득!", CResourceManager.Instance["uistring"]["gemreward"]);
		Assert.Equal(CGameInfo.eLanguageType.kr, Reloaded().m_LanguageType);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// The HELMET toggle (COptionPopup.OnToggle(5)): on shows the bare head (costume 0) over the
	/// worn helmet and is saved; off shows the helmet's costume again.
	/// </summary>
	[Fact]
	public void TheHelmetOptionHidesTheWornHelmetAndIsSaved()
	{
		Scene.Boot();
		// Level 25 gives sheet row 3 of HEAD, whose costume idx is 2.
		CGearInfo helmet = CItemFactory.CreateItem(CGearInfo.eGearType.HEAD, CGameInfo.eGrade.EPIC, 25);
		CGameInfo.Instance.AddGear(helmet);
		CGameInfo.Instance.EquipItem(helmet);
		CAniClipManager anim = CPartyManager.Instance.GetLeader().m_Anim;
		int head = Array.IndexOf(anim.m_ResName, "head");
		Assert.Equal(2, anim.GetCostume(head));

		COptionPopup option = OpenOptions();
		const int helmetOption = (int)CGameInfo.eOption.HELMET;
		Assert.False(option.m_Toggles[helmetOption].isOn);
		option.m_Toggles[helmetOption].isOn = true;
		option.OnToggle(helmetOption);
		Assert.Equal(0, anim.GetCostume(head));
		Assert.True(Reloaded().m_GameOptions[helmetOption]);

		option.m_Toggles[helmetOption].isOn = false;
		option.OnToggle(helmetOption);
		Assert.Equal(2, anim.GetCostume(head));
		Assert.False(Reloaded().m_GameOptions[helmetOption]);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
