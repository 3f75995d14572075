/*
 * Checks the shipped sheets through CDataManager, CResourceManager and CDataExcel: gear and boss
 * names, a weapon's values at +5, texts in two languages, decimal parsing under another culture,
 * and boss health beyond int.
 */
using System.Globalization;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void ShippedSheetsGiveGearNamesStatsBossNamesAndTextsInTwoLanguages()
	{
		CGameInfo.Instance.Init();
		// The indexer reads m_LanguageType on each lookup, so the same "titlenamelabel" key gives
		// English here and Korean after the switch below.
		CGameInfo.Instance.m_LanguageType = CGameInfo.eLanguageType.en;
		CGearInfo gear = new CGearInfo(CGearInfo.eGearType.HEAD, CGameInfo.eGrade.RARE, 1, 2);
		Assert.Equal("<color=#90ff00>Helmet 2</color>", CDataManager.GetNameWithGrade(CDataManager.GetGearName(gear), gear.m_Grade));

		CGearInfo weapon = new CGearInfo(CGearInfo.eGearType.WEAPON, CGameInfo.eGrade.NORMAL, 1, 2);
		weapon.m_UpgradeCnt = 5;
		int[] spell = CDataManager.GetEquipSpell_New(weapon);
		Assert.Equal(150, spell[0]);
		Assert.Equal(3, spell[1]);

		Assert.Equal("Boss 1", CResourceManager.Instance["equipname"]["80000"]);

		Assert.Equal("Idle Hero", CResourceManager.Instance["uistring"]["titlenamelabel"]);
		CGameInfo.Instance.m_LanguageType = CGameInfo.eLanguageType.kr;
		Assert.Equal("방치 영웅", CResourceManager.Instance["uistring"]["titlenamelabel"]);
	}

	[Fact]
	public void DecimalCellsReadAsDottedOnACommaDecimalDevice()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			CDataExcel sheet = new CDataExcel("anieffect");
			sheet.m_StringList["block"]["scale"] = "1.5";
			Assert.Equal(1.5f, sheet.ToSingle("block", "scale"));
			Assert.Equal(1.5, sheet.ToDouble("block", "scale"));
		}
		finally
		{
			// Restored in finally so a failed assertion cannot leave de-DE set for the tests that
			// follow.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ABossAtLevel3000HasHealthPastTheIntRange()
	{
		// AttackAmount(3000, 45) = 930045, times 2.0 + 214 * 0.2 = 44.8, times 100 for a boss.
		Assert.InRange(CDataManager.GetMobHp(3000, CDataManager.eMobType.BOSS), 4166000000L, 4167000000L);
	}
}
