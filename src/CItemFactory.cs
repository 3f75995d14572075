/*
 * Builds randomly rolled game items: fellows, rings, gear, artifacts and pets. Fellows and rings
 * are picked by walking the candidates in order and stopping at the first one that wins a
 * fixed-chance roll, so earlier candidates come up more often. The parameterless CreatePet picks a
 * grade from a 0 to 9999 roll and a pity counter kept on CGameInfo.Instance. It then hands that
 * grade to CreatePet(grade), which draws a row of the "pet" table and attaches options built by
 * CPetOptionFactory. The factory methods are static and the class keeps no state of its own.
 */
using UnityEngine;

public class CItemFactory
{
    public CItemFactory()
    {
    }

    public static CFellowInfo CreateFellow()
    {
        // The outer loop repeats full passes over the fellow types until one roll hits, so the
        // method only returns from inside the loop.
        while (true)
        {
            for (int i = 0; i < (int)CFellowSubOption.eType.MAX; i++)
            {
                // Range with int bounds excludes the upper bound, so the roll is 0 to 98 and 10 of
                // its 99 values pass. Type 0 is checked first in every pass, which makes it the
                // likeliest result.
                if (UnityEngine.Random.Range(0, 99) < 10)
                    return new CFellowInfo((CFellowSubOption.eType)i);
            }
        }
    }

	public static CRingInfo CreateRing()
	{
        // Ring indexes run over the rows of the "ACCESORRY" table, and each is tested in order
        // with 25 of 99 roll values passing.
        for (int ringCnt = CResourceManager.Instance["ACCESORRY"].m_StringList.Count, i = 0; i < ringCnt; i++)
		{
            if (UnityEngine.Random.Range(0, 99) < 25)
                return new CRingInfo(i);
		}
        // Reached when no index passed, including when the table is empty, so ring 0 is the
        // fallback.
        return new CRingInfo(0);
	}

    public static CGearInfo CreateItem(CGearInfo.eGearType type, CGameInfo.eGrade grade, int level)
    {
        // Levels below 1 are raised to 1 before the derived value is computed.
        if (level < 1)
            level = 1;

        // The last argument is level / 10 + 1 using integer division: levels 1 to 9 give 1, and
        // level 25 gives 3.
        return new CGearInfo(type, grade, level, (level / 10) + 1);
    }

    /// <summary>
    /// Maps each artifact type to its own subclass and passes the level through, which is 1 when
    /// omitted.
    /// </summary>
    public static CArtifactBase CreateArtifact(CArtifactBase.eArtifactType type, int level = 1)
    {
        switch (type)
        {
            case CArtifactBase.eArtifactType.RING:
                return new CArtifactRing(level);
            case CArtifactBase.eArtifactType.GAUNTLET:
                return new CArtifactGauntlet(level);
            case CArtifactBase.eArtifactType.MUGCUP:
                return new CArtifactMugCup(level);
            case CArtifactBase.eArtifactType.BELT:
                return new CArtifactBelt(level);
            case CArtifactBase.eArtifactType.SCALE:
                return new CArtifactScale(level);
            case CArtifactBase.eArtifactType.ARROWHEAD:
                return new CArtifactArrow(level);
            case CArtifactBase.eArtifactType.BOOTS:
                return new CArtifactBoots(level);
            case CArtifactBase.eArtifactType.PICKAX:
                return new CArtifactPickax(level);
            case CArtifactBase.eArtifactType.CLOVER:
                return new CArtifactClover(level);
            case CArtifactBase.eArtifactType.WHEEL:
                return new CArtifactWheel(level);
            case CArtifactBase.eArtifactType.SWORD:
                return new CArtifactSword(level);
            case CArtifactBase.eArtifactType.TIMER:
                return new CArtifactTimer(level);
            // Any type without a case here yields null instead of an artifact object.
            default:
                return null;
        }
    }

    public static CPetInfo CreatePet(CGameInfo.eGrade grade)
    {
        CPetInfo pet = new CPetInfo();

        // The row index is drawn uniformly from 0 to the row count minus one.
        int petLength = CResourceManager.Instance["pet"].m_StringList.Count;
        pet.m_Idx = UnityEngine.Random.Range(0, petLength);

        // When index 6 is drawn, a second roll of 31 to 99 (69 of 100 values) redraws it from 0 to
        // petLength - 2. This makes index 6 rarer than the others. The redraw never yields the
        // last row and can land on 6 again.
        if (pet.m_Idx == 6 && UnityEngine.Random.Range(0, 100) > 30)
            pet.m_Idx = UnityEngine.Random.Range(0, petLength - 1);
        CDataExcel pets = CResourceManager.Instance["pet"];

        // In every grade the "special" column is checked before "chapter". A special value of 1
        // gives an auto-break option, and a chapter of 0 or more gives a theme option for that
        // chapter. Otherwise every option comes from the random stat pool. The grades differ only
        // in how many options follow.
        if (grade == CGameInfo.eGrade.UNIQUE)
        {
            pet.m_Grade = CGameInfo.eGrade.UNIQUE;
            if (pets.ToInt(pet.m_Idx.ToString(), "special") == 1)
            {
                pet.m_Options.Add(new CPetAutoBreak());
                // Adding 1 to SPEED lets the exclusive upper bound still include SPEED, so the
                // pool is the nine options from AGILITY through SPEED in enum order.
                pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
            }
            else if (pets.ToInt(pet.m_Idx.ToString(), "chapter") >= 0)
            {
                pet.m_Options.Add(new CPetTheme(pets.ToInt(pet.m_Idx.ToString(), "chapter")));
                pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
            }
            else
            {
                CPetOptionBase opt = CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1));
                pet.m_Options.Add(opt);
                // Redraws until the second stat differs from the first. With nine choices, each
                // draw succeeds 8 times in 9.
                while (true)
                {
                    CPetOptionBase.ePetOption type = (CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1);
                    if (opt.m_Type != type)
                    {
                        pet.m_Options.Add(CPetOptionFactory.Create(type));
                        break;
                    }
                }
            }
            // Range(0, 21) yields 0 to 20, and only unique pets get an effect chosen here.
            pet.m_FxType = (CFxManager.eFxType)UnityEngine.Random.Range(0, 21);
            // Blood sucking is added after the grade-specific pair, so a unique pet ends up with
            // three options in every branch.
            pet.m_Options.Add(new CPetBloodSucking());
        }
        else if (grade == CGameInfo.eGrade.EPIC)
        {
            pet.m_Grade = CGameInfo.eGrade.EPIC;

            if (pets.ToInt(pet.m_Idx.ToString(), "special") == 1)
            {
                pet.m_Options.Add(new CPetAutoBreak());
                pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
            }
            else if (pets.ToInt(pet.m_Idx.ToString(), "chapter") >= 0)
            {
                pet.m_Options.Add(new CPetTheme(pets.ToInt(pet.m_Idx.ToString(), "chapter")));
                pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
            }
            else
            {
                CPetOptionBase opt = CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1));
                pet.m_Options.Add(opt);
                while (true)
                {
                    CPetOptionBase.ePetOption type = (CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1);
                    if (opt.m_Type != type)
                    {
                        pet.m_Options.Add(CPetOptionFactory.Create(type));
                        break;
                    }
                }
            }
            // Epic pets get one extra option from BLOCKMAX up to but not including BLOODSUCKING,
            // with AUTOBREAK skipped. That leaves eleven candidates from BLOCKMAX to SUPERMOBWEAK.
            // Each is tried in enum order, with 11 of 101 roll values passing, and the first hit
            // is added and ends the loop.
            bool isSplSet = false;
            for (int i = (int)CPetOptionBase.ePetOption.BLOCKMAX; i < (int)CPetOptionBase.ePetOption.BLOODSUCKING; i++)
            {
                if (i == (int)CPetOptionBase.ePetOption.AUTOBREAK)
                    continue;
                if (UnityEngine.Random.Range(0, 101) <= 10)
                {
                    isSplSet = true;
                    pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)i));
                    break;
                }
            }
            // If no candidate hit, SPEEDMAX is added instead, so an epic pet always ends with
            // three options.
            if (!isSplSet)
                pet.m_Options.Add(CPetOptionFactory.Create(CPetOptionBase.ePetOption.SPEEDMAX));
        }
        else
        {
            // Rare pets get the same first two options as the epic path and nothing more.
            if (grade == CGameInfo.eGrade.RARE)
            {
                pet.m_Grade = CGameInfo.eGrade.RARE;

                if (pets.ToInt(pet.m_Idx.ToString(), "special") == 1)
                {
                    pet.m_Options.Add(new CPetAutoBreak());
                    pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
                }
                else if (pets.ToInt(pet.m_Idx.ToString(), "chapter") >= 0)
                {
                    pet.m_Options.Add(new CPetTheme(pets.ToInt(pet.m_Idx.ToString(), "chapter")));
                    pet.m_Options.Add(CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1)));
                }
                else
                {
                    CPetOptionBase opt = CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1));
                    pet.m_Options.Add(opt);
                    while (true)
                    {
                        CPetOptionBase.ePetOption type = (CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1);
                        if (opt.m_Type != type)
                        {
                            pet.m_Options.Add(CPetOptionFactory.Create(type));
                            break;
                        }
                    }
                }
            }
            else
            {
                // Any grade other than unique, epic or rare is stored as normal and gets a single
                // option.
                pet.m_Grade = CGameInfo.eGrade.NORMAL;

                if (pets.ToInt(pet.m_Idx.ToString(), "special") == 1)
                {
                    pet.m_Options.Add(new CPetAutoBreak());
                }
                else if (pets.ToInt(pet.m_Idx.ToString(), "chapter") >= 0)
                {
                    pet.m_Options.Add(new CPetTheme(pets.ToInt(pet.m_Idx.ToString(), "chapter")));
                }
                else
                {
                    CPetOptionBase opt = CPetOptionFactory.Create((CPetOptionBase.ePetOption)UnityEngine.Random.Range((int)CPetOptionBase.ePetOption.AGILITY, (int)CPetOptionBase.ePetOption.SPEED + 1));
                    pet.m_Options.Add(opt);
                }
            }
        }

        return pet;
    }

    public static CPetInfo CreatePet() //For Drop
    {
        // Rolls 0 to 9999. The CConstValues thresholds are compared in order, so each later branch
        // only sees rolls that failed the earlier ones.
        int rand = UnityEngine.Random.Range(0, 10000);
        // Rare and normal drops increment this pity counter, and unique and epic drops reset it.
        // After three lower drops in a row, the next drop is therefore epic or better.
        bool forceEpic = CGameInfo.Instance.m_NotEpicPetCount == 3;

        // Unique is tested before the forced-epic flag, so a forced drop can still come out
        // unique. This test uses <=, while the later ones use <.
        if (rand <= CConstValues.UniqueChance)
        {
            CGameInfo.Instance.m_NotEpicPetCount = 0;
            return CreatePet(CGameInfo.eGrade.UNIQUE);
        }
        else if (rand < CConstValues.EpicChance || forceEpic)
        {
            // The device vibrates only when the VIB entry of the game options is false.
            if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.VIB])
                Handheld.Vibrate();

            CGameInfo.Instance.m_NotEpicPetCount = 0;
            return CreatePet(CGameInfo.eGrade.EPIC);
        }
        else if (rand < CConstValues.RareChance)
        {
            // Rare and normal drops both count toward the forced epic.
            ++CGameInfo.Instance.m_NotEpicPetCount;
            return CreatePet(CGameInfo.eGrade.RARE);
        }
        else
        {
            ++CGameInfo.Instance.m_NotEpicPetCount;
            return CreatePet(CGameInfo.eGrade.NORMAL);
        }
    }
}
