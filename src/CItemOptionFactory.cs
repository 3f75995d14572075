/*
 * Builds random sub-options for equipment. The three slot pickers (armor, weapon first, weapon
 * second) each choose an eItemOption through chained random rolls and pass it to CreateByGrade,
 * which rolls that option's value and scales it by grade. CreateByOptionType builds an option from
 * a type and a value that is already known. No state is kept between calls, and every roll uses
 * UnityEngine.Random, whose integer Range excludes its upper bound. An option type with no case in
 * a switch yields null.
 */
using System;
using UnityEngine;


public class CItemOptionFactory
{
	/// <summary>
	/// Picks an armor sub-option that is never the same as firstOption. Each enum value from STRONG
	/// through THORNS, skipping firstOption, gets a 50% roll in enum order, and the first hit wins.
	/// Earlier values are therefore favoured: the first checked has a 1 in 2 chance, the next 1 in
	/// 4, the next 1 in 8. If every roll misses, a fixed fallback based on bIsShield is used.
	/// </summary>
	public static CItemSubOptionBase CreateArmorOption(CGameInfo.eGrade grade, int itemlevel, bool bIsShield, CItemSubOptionBase.eItemOption firstOption = CItemSubOptionBase.eItemOption.NONE)
	{
		// A unique item with no first option yet always gets DEFENCERATE. A unique item that
		// already has one rolls like any other grade.
		if (grade == CGameInfo.eGrade.UNIQUE && firstOption == CItemSubOptionBase.eItemOption.NONE)
		{
			return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.DEFENCERATE, grade, itemlevel);
		}
		for (int i = (int)CItemSubOptionBase.eItemOption.STRONG; i <= (int)CItemSubOptionBase.eItemOption.THORNS; i++)
		{
			if ((int)firstOption != i &&UnityEngine.Random.Range(0, 100) < 50)
			{
				return CItemOptionFactory.CreateByGrade((CItemSubOptionBase.eItemOption)i, grade, itemlevel);
			}
		}
		// Runs only when every roll missed. Shields get BLOCK and other armor gets SPEED,
		// switching to SPEED or STRONG when that choice would repeat firstOption.
		if (bIsShield)
		{
			if (firstOption != CItemSubOptionBase.eItemOption.BLOCK)
			{
				return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.BLOCK, grade, itemlevel);
			}
			return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.SPEED, grade, itemlevel);
		}
		else
		{
			if (firstOption != CItemSubOptionBase.eItemOption.SPEED)
			{
				return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.SPEED, grade, itemlevel);
			}
			return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.STRONG, grade, itemlevel);
		}
	}

	/// <summary>
	/// Rolls the second weapon option. Each value from POWER through SPEED, in enum order, has a
	/// 50% chance and the first hit wins; GOLDCHANCE is used when all miss. It takes no first
	/// option, so unlike the armor picker it does not avoid repeating one.
	/// </summary>
	public static CItemSubOptionBase CreateWeaponSecoudOption(int itemlevel, CGameInfo.eGrade grade)
	{
		for (int i = (int)CItemSubOptionBase.eItemOption.POWER; i <= (int)CItemSubOptionBase.eItemOption.SPEED; i++)
		{
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				return CItemOptionFactory.CreateByGrade((CItemSubOptionBase.eItemOption)i, grade, itemlevel);
			}
		}
		return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.GOLDCHANCE, grade, itemlevel);
	}

	/// <summary>
	/// Rolls the first weapon option, and unique items always get BLOODSUCKING. Otherwise each
	/// value from SUPER through ONEKILL, in enum order, gets a 10% roll (5% for BLOODSUCKING).
	/// SUPER is returned when all miss, so SUPER can come either from its own roll or from the
	/// fallback.
	/// </summary>
	public static CItemSubOptionBase CreateWeaponFirstOption(int itemlevel, CGameInfo.eGrade grade)
	{
		if (grade == CGameInfo.eGrade.UNIQUE)
		{   
			return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.BLOODSUCKING, grade, itemlevel);
		}
		for (int i = (int)CItemSubOptionBase.eItemOption.SUPER; i <= (int)CItemSubOptionBase.eItemOption.ONEKILL; i++)
		{
			int num = 10;
			if (i == (int)CItemSubOptionBase.eItemOption.BLOODSUCKING)
			{
				num = 5;
			}
            // Range(0, 100) yields 0 to 99, so the test passes for num of the 100 outcomes, which
            // is num percent.
            if (UnityEngine.Random.Range(0, 100) < num)
            {
                return CItemOptionFactory.CreateByGrade((CItemSubOptionBase.eItemOption)i, grade, itemlevel);
			}
		}
		return CItemOptionFactory.CreateByGrade(CItemSubOptionBase.eItemOption.SUPER, grade, itemlevel);
	}

	/// <summary>
	/// Wraps a known value in the option class for its type, with no roll and no grade scaling.
	/// Types that have no case return null.
	/// </summary>
	public static CItemSubOptionBase CreateByOptionType(CItemSubOptionBase.eItemOption type, float Value)
	{
		switch (type)
		{
		case CItemSubOptionBase.eItemOption.GOLDSTEAL:
		{
			return new CGoldSteal(Value);
		}

        case CItemSubOptionBase.eItemOption.SUPER:
            {
                return new CSupperAttackChanceOption(Value);
            }

        case CItemSubOptionBase.eItemOption.POTION:
        {
                return new CPotionChanceOption(Value);
            }

        case CItemSubOptionBase.eItemOption.BLOODSUCKING:
        {
                return new CBloodSuckingOption(Value);
            }

        case CItemSubOptionBase.eItemOption.ONEKILL:
        {
                return new COnekillChanceOption(Value);
            }

        case CItemSubOptionBase.eItemOption.POWER:
        {
                return new CPowerOption(Value);
            }

        case CItemSubOptionBase.eItemOption.CRIDAMAGE:
            {
                return new CCriDamageOption(Value);
            }

        case CItemSubOptionBase.eItemOption.CRICHANCE:
        {
                return new CCriChanceOption(Value);
            }
        case CItemSubOptionBase.eItemOption.DAMAGE:
            {
                return new CDamageOption(Value);
            }
        case CItemSubOptionBase.eItemOption.DAMAGERATE:
            {
                return new CDamageRate(Value);
            }
        case CItemSubOptionBase.eItemOption.GOLDCHANCE:
            {
                return new CGoldChange(Value);
            }
        case CItemSubOptionBase.eItemOption.DEFENCERATE:
			{
                return new CDefenceRage(Value);
			}

		case CItemSubOptionBase.eItemOption.SPEED:
			{
				return new CSpeedOption(Value);
			}

		case CItemSubOptionBase.eItemOption.DEFENCE:
		{
				return new CDefencOptione(Value);
		}

		case CItemSubOptionBase.eItemOption.AGILITY:
			{
				return new CAgilityOption(Value);
			}

		case CItemSubOptionBase.eItemOption.STRONG:
			{
				return new CStrongOption(Value);
			}

		case CItemSubOptionBase.eItemOption.HEALTH:
			{
				return new CHealthOption(Value);
			}

		case CItemSubOptionBase.eItemOption.HEALTHRATE:
			{
				return new CHealthRate(Value);
			}

		case CItemSubOptionBase.eItemOption.THORNS:
			{
				return new CThornsOption(Value);
			}

		case CItemSubOptionBase.eItemOption.BLOCK:
			{
				return new CBlockOption(Value);
			}
		}
		return null;
	}

	/// <summary>
	/// Rolls a value for the given option and wraps it in the matching class. Most types roll a
	/// small fixed range and multiply it by 2 for EPIC or 3 for UNIQUE. The rate types instead
	/// reroll from a higher range per grade, and any other grade keeps the base roll. Example:
	/// Range(1, 3) yields 1 or 2.
	/// </summary>
	public static CItemSubOptionBase CreateByGrade(CItemSubOptionBase.eItemOption type, CGameInfo.eGrade grade, int itemLevel)
	{
		// The level is doubled before use, and only DAMAGE, DEFENCE and HEALTH read it. For
		// example, itemLevel 5 becomes 10.
		itemLevel *= 2;
		float Value = 0f;
		switch (type)
		{
		case CItemSubOptionBase.eItemOption.GOLDSTEAL:
		{
			// The value is the grade's underlying enum number plus one, with no roll.
			Value = (float)(grade + 1);
			return new CGoldSteal(Value);
		}

		case CItemSubOptionBase.eItemOption.SUPER:
			{
				// Yields 1 or 2, which becomes 2 or 4 for EPIC and 3 or 6 for UNIQUE.
				Value = (float)UnityEngine.Random.Range(1, 3);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CSupperAttackChanceOption(Value);
			}

		case CItemSubOptionBase.eItemOption.POTION:
			{
				Value = (float)UnityEngine.Random.Range(1, 3);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CPotionChanceOption(Value);
			}

		case CItemSubOptionBase.eItemOption.BLOODSUCKING:
			{
				// Yields 1 to 3. UNIQUE rerolls to 2 to 4, and EPIC gets no bonus here.
				Value = (float)UnityEngine.Random.Range(1, 4);
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value = (float)UnityEngine.Random.Range(2, 5);
				}
				return new CBloodSuckingOption(Value);
			}

		case CItemSubOptionBase.eItemOption.ONEKILL:
			{
				Value = (float)UnityEngine.Random.Range(1, 3);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new COnekillChanceOption(Value);
			}

		case CItemSubOptionBase.eItemOption.POWER:
			{
				Value = (float)UnityEngine.Random.Range(3, 9);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CPowerOption(Value);
			}

		case CItemSubOptionBase.eItemOption.CRIDAMAGE:
			{
				Value = (float)UnityEngine.Random.Range(20, 50);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CCriDamageOption(Value);
			}

		case CItemSubOptionBase.eItemOption.CRICHANCE:
			{
				Value = (float)UnityEngine.Random.Range(1, 5);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CCriChanceOption(Value);
			}

		case CItemSubOptionBase.eItemOption.DAMAGE:
			{
				// The +1 makes the upper level bound reachable. With itemLevel 5, doubled to 10,
				// this is Range(20, 31), so 20 to 30, and EPIC makes it 40 to 60.
				Value = (float)UnityEngine.Random.Range(itemLevel * 2, itemLevel * 3 + 1);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CDamageOption(Value);
			}

		case CItemSubOptionBase.eItemOption.DAMAGERATE:
			{
				// The rate is rerolled rather than multiplied: 5 to 9 at base, 11 to 19 for EPIC,
				// and 21 to 29 for UNIQUE.
				Value = (float)UnityEngine.Random.Range(5, 10);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value = (float)UnityEngine.Random.Range(11, 20);
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value = (float)UnityEngine.Random.Range(21, 30);
				}
				return new CDamageRate(Value);
			}

		case CItemSubOptionBase.eItemOption.GOLDCHANCE:
			{
				Value = (float)UnityEngine.Random.Range(20, 50);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CGoldChange(Value);
			}

		case CItemSubOptionBase.eItemOption.DEFENCERATE:
			{
				// DEFENCERATE and HEALTHRATE use the same ranges: 11 to 19 at base, 21 to 29 for
				// EPIC, and 31 to 39 for UNIQUE.
				Value = (float)UnityEngine.Random.Range(11, 20);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value = (float)UnityEngine.Random.Range(21, 30);
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value = (float)UnityEngine.Random.Range(31, 40);
				}
				return new CDefenceRage(Value);
			}

		case CItemSubOptionBase.eItemOption.SPEED:
			{
				Value = (float)UnityEngine.Random.Range(20, 40);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CSpeedOption(Value);
			}

		case CItemSubOptionBase.eItemOption.DEFENCE:
			{
				// The float product is truncated to int before it becomes the exclusive maximum. A
				// doubled level of 10 gives Range(10, 16), so 10 to 15.
				Value = (float)UnityEngine.Random.Range(itemLevel, (int)((float)itemLevel * 1.5f + 1f));
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CDefencOptione(Value);
			}

		case CItemSubOptionBase.eItemOption.AGILITY:
			{
				Value = (float)UnityEngine.Random.Range(1, 6);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CAgilityOption(Value);
			}

		case CItemSubOptionBase.eItemOption.STRONG:
			{
				Value = (float)UnityEngine.Random.Range(10, 21);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CStrongOption(Value);
			}

		case CItemSubOptionBase.eItemOption.HEALTH:
			{
				// With a doubled level of 10 this is Range(20, 41), so 20 to 40, which becomes 60
				// to 120 for UNIQUE.
				Value = (float)UnityEngine.Random.Range(itemLevel * 2, itemLevel * 4 + 1);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CHealthOption(Value);
			}

		case CItemSubOptionBase.eItemOption.HEALTHRATE:
			{
				Value = (float)UnityEngine.Random.Range(11, 20);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value = (float)UnityEngine.Random.Range(21, 30);
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value = (float)UnityEngine.Random.Range(31, 40);
				}
				return new CHealthRate(Value);
			}

		case CItemSubOptionBase.eItemOption.THORNS:
			{
				Value = (float)UnityEngine.Random.Range(2, 4);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CThornsOption(Value);
			}

		case CItemSubOptionBase.eItemOption.BLOCK:
			{
				Value = (float)UnityEngine.Random.Range(5, 10);
				if (grade == CGameInfo.eGrade.EPIC)
				{
					Value *= 2f;
				}
				if (grade == CGameInfo.eGrade.UNIQUE)
				{
					Value *= 3f;
				}
				return new CBlockOption(Value);
			}
		}
		return null;
	}
}
