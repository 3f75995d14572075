/*
 * Static game-balance formulas and display helpers. They cover mob and boss hit points and damage
 * from level and mob type, per-skill stat amounts, upgrade costs and level steps, gear stat
 * scaling by upgrade count and grade, and lookups of names and resource paths in CResourceManager
 * tables. Most stat formulas build on AttackAmount, either directly or through GetSkillAmount. The
 * gear stat readers pass raw table values through GetSpellValue. The comparison strings read the
 * first entry of the player's gear or ring list in CGameInfo as the item to compare against.
 * GetEquipSpell_New writes into one shared static array.
 */
using UnityEngine;
using System.Collections.Generic;
public class CDataManager
{
    /// <summary>
    /// Shared buffer that GetEquipSpell_New fills and returns. Every call overwrites it, so an
    /// array kept from an earlier call changes too. Its length of 8 matches that method's loop.
    /// </summary>
    static int[] m_Spells = new int[8];
    
    public enum eMobType
    {
        NORMAL,
        SUPERDEFENDER,
        DEFENDER,
        ATTACKER,
        SUPERATTACKER,
        NORMALBOSS,
        BOSS,
    }

    /// <summary>
    /// Hit points grow from the level-based attack amount, scaled by a step multiplier and then by
    /// mob type. Example at level 14: GetSkillAmount gives 204 and the multiplier is 2.0 + 1 × 0.2
    /// = 2.2, so the base is about 448.8. A NORMAL mob gets 448, a DEFENDER about 493 and a BOSS
    /// about 44880.
    /// </summary>
    static public long GetMobHp(int level, eMobType type)
    {
        // level / 14 is integer division, so the multiplier rises by 0.2 only once every 14
        // levels.
        float _result = GetSkillAmount(CGameInfo.eSkillType.ATTACK, level) * (2.0f + (level / 14) * 0.2f);
        // Above level 10000, mobs get a further 20 percent before the type adjustment.
        if (level > 10000)
        {
            _result *= 1.2f;
        }
        switch (type)
        {
            // ATTACKER and SUPERATTACKER get the same 10 percent cut. NORMAL matches no case and
            // keeps the base value.
            case eMobType.ATTACKER:
                _result -= _result * 0.1f;
                break;
            case eMobType.SUPERATTACKER:
                _result -= _result * 0.1f;
                break;
            case eMobType.DEFENDER:
                _result += _result * 0.1f;
                break;
            case eMobType.SUPERDEFENDER:
                _result += _result * 0.2f;
                break;
            // Adding twice the value triples it, so a NORMALBOSS has three times a NORMAL mob's
            // hit points, while BOSS multiplies by 100.
            case eMobType.NORMALBOSS:
                _result += _result * 2.0f;
                break;
            case eMobType.BOSS:
                _result *= 100.0f;
                break;
        }
        // The float is truncated to long, as very high levels combined with BOSS exceed the int
        // range.
        return (long)_result;
    }

    /// <summary>
    /// Each skill type maps level linearly to its amount, except ATTACK, which uses the quadratic
    /// AttackAmount with 45 added. Examples at level 10: DEFENCE 130, HEALTH 1200, SPEED 450,
    /// CRIDAMAGE 150. CRITICAL, AGILITY, STRONG, BLOCK and TIME return the level itself, and a type
    /// with no case gives 0.
    /// </summary>
    static public long GetSkillAmount(CGameInfo.eSkillType type, int level)
    {
        switch (type)
        {
            case CGameInfo.eSkillType.ATTACK:
                {
                    return AttackAmount(level, 45);
                }
            case CGameInfo.eSkillType.DEFENCE:
                return (long)level * 3 + 100;
            case CGameInfo.eSkillType.CRITICAL:
                return (long)level;
            case CGameInfo.eSkillType.HEALTH:
                return 1000 + (long)level * 20;
            case CGameInfo.eSkillType.SPEED:
                return (long)level * 5 + 400;
            case CGameInfo.eSkillType.AGILITY:
                return (long)level;
            case CGameInfo.eSkillType.STRONG:
                return (long)level;
            case CGameInfo.eSkillType.BLOCK:
                return (long)level;
            case CGameInfo.eSkillType.CRIDAMAGE:
                return (long)120 + (long)level * 3;
            case CGameInfo.eSkillType.TIME:
                return (long)level;
        }

        return 0;
    }

    /// <summary>
    /// Computes level × (10 + level / 10) with float division, truncates, then adds max as a plain
    /// offset rather than a cap. Example: level 10 gives 10 × 11 = 110, plus 45 from GetSkillAmount
    /// makes 155. Level 14 gives 159 + 45 = 204.
    /// </summary>
    static public int AttackAmount(int level,int max)
    {
       return  (int)(level * (10 + level / 10f)) + max;
    }

    /// <summary>
    /// Sums 13 + i / 15 for each level from 1 up to level, so damage grows by 13 per level plus one
    /// more for every 15 levels reached. The loop runs once per level. Example: level 15 gives 195
    /// + 1 = 196, and level 30 gives 390 + 17 = 407. Level 0 or below gives 0.
    /// </summary>
    static public int GetMobDamage(int level)
    {
        int result = 0;
        int denom = 15;
        for(int i = 1;i <= level; ++i)
        {
            result += 13 + i / denom;
        }
        // Above level 10000, the sum is raised by 30 percent and truncated.
        if (level > 10000)
        {
            result = (int)(result * 1.3f);
        }
        return result;
    }

    /// <summary>
    /// Scales GetMobDamage by mob type; NORMAL and BOSS have no case and keep the base damage.
    /// Example: level 30 gives 407, so a SUPERATTACKER deals 488 (407 × 1.2 = 488.4, truncated) and
    /// a SUPERDEFENDER 366.
    /// </summary>
    static public int GetMobAttackDamage(int level,eMobType type)
    {
        float result = GetMobDamage(level);

        switch (type)
        {
            case eMobType.ATTACKER:
                result *= 1.05f;
                break;
            case eMobType.SUPERATTACKER:
                result *= 1.2f;
                break;
            case eMobType.DEFENDER:
                result *= 0.95f;
                break;
            case eMobType.SUPERDEFENDER:
                result *= 0.9f;
                break;
            case eMobType.NORMALBOSS:
                result *= 1.5f;
                break;
        }

        return (int)result;
    }

    static public long GetBossHp(int level)
    {
        // The multiplier rises by 0.11 every 16 levels through integer division. Example at level
        // 16: attack amount 230 × 1.31 is about 301.3.
        float result = GetSkillAmount(CGameInfo.eSkillType.ATTACK, level) * (1.2f + (level / 16) * 0.11f);
        // The cast applies to result before the multiplication, so the fraction is dropped first:
        // 301.3 becomes 301 and the boss has 903000 hit points.
        return (long)result * 3000;
    }

    /// <summary>
    /// A type with no case returns 0, which differs from the -1 returned for the first four listed
    /// types.
    /// </summary>
    static public int GetSkillMaxLevel(CGameInfo.eSkillType type)
    {
        switch (type)
        {
            case CGameInfo.eSkillType.ATTACK:
            case CGameInfo.eSkillType.DEFENCE:
            case CGameInfo.eSkillType.HEALTH:
            case CGameInfo.eSkillType.CRIDAMAGE:
                return -1;
            case CGameInfo.eSkillType.CRITICAL:
            case CGameInfo.eSkillType.AGILITY:
            case CGameInfo.eSkillType.STRONG:
            case CGameInfo.eSkillType.BLOCK:
                return 50;
            case CGameInfo.eSkillType.TIME:
                return 70;
            case CGameInfo.eSkillType.SPEED:
                return 60;
        }
        return 0;
    }

    /// <summary>
    /// Cost for a skill at curLevel. ATTACK and CRIDAMAGE share one formula, 1.9 times AttackAmount
    /// without offset, so level 10 costs 110 × 1.9 = 209. HEALTH and SPEED cost 30 per level, and a
    /// type with no case costs 0.
    /// </summary>
    static public int GetSkillMoney(CGameInfo.eSkillType type, int curLevel)
    {
        switch (type)
        {
            case CGameInfo.eSkillType.ATTACK:
            case CGameInfo.eSkillType.CRIDAMAGE:
                return (int)(AttackAmount(curLevel, 0) * 1.9f); 
            case CGameInfo.eSkillType.CRITICAL:
            case CGameInfo.eSkillType.AGILITY:
            case CGameInfo.eSkillType.BLOCK:
                {
                    // The initial 50 is always replaced. Bounds are inclusive here: level 10 costs
                    // 10 × 100 = 1000, while level 11 jumps to 11 × 1000 = 11000 and level 21 to
                    // 210000.
                    int _multi = 50;
                    if (curLevel <= 10)
                        _multi = 100;
                    else if (curLevel <= 20)
                        _multi = 1000;
                    else
                        _multi = 10000;
                    return curLevel * _multi;
                }
            case CGameInfo.eSkillType.DEFENCE:
                {
                    int _multi = 50;
                    // DEFENCE uses inclusive bounds at 10 and 20 but an exclusive one at 100.
                    // Level 99 costs 99 × 50 = 4950, and level 100 costs 8000.
                    if (curLevel <= 10)
                        _multi = 20;
                    else if (curLevel <= 20)
                        _multi = 25;
                    else if (curLevel < 100)
                        _multi = 50; 
                    else
                        _multi = 80;
                    return curLevel * _multi;
                }
            case CGameInfo.eSkillType.STRONG:
                {
                    
                    int _multi = 20;
                    // STRONG's bounds are exclusive, unlike the CRITICAL group. Level 9 costs 90,
                    // while level 10 already uses 20 and costs 200.
                    if (curLevel < 10)
                        _multi = 10;
                    else if (curLevel < 20)
                        _multi = 20;
                    else if (curLevel < 100)
                        _multi = 100;
                    else
                        _multi = 300;

                    return curLevel * _multi;
                }
            case CGameInfo.eSkillType.TIME:
                {
                    int _multi = 20;
                    // TIME also uses exclusive bounds: level 9 costs 9000, level 10 costs 50000
                    // and level 20 costs 1000000.
                    if (curLevel < 10)
                        _multi = 1000;
                    else if (curLevel < 20)
                        _multi = 5000;
                    else
                        _multi = 50000;
                    return curLevel * _multi;
                }
            case CGameInfo.eSkillType.HEALTH:
            case CGameInfo.eSkillType.SPEED:
                return curLevel * 30;
        }
        return 0;
    }

    /// <summary>
    /// Returns how much one more level adds, matching the slopes in GetSkillAmount. ATTACK is
    /// quadratic, so it is computed as the difference of two AttackAmount calls; the offset is
    /// passed as 0 and would cancel anyway. Example: level 10 gives 122 − 110 = 12.
    /// </summary>
    static public int GetSkillNextAmount(CGameInfo.eSkillType type, int level)
    {
        switch (type)
        {
            case CGameInfo.eSkillType.ATTACK:
                return AttackAmount(level + 1, 0) - AttackAmount(level, 0);
            case CGameInfo.eSkillType.DEFENCE:
                return 3;
            case CGameInfo.eSkillType.CRITICAL:
            case CGameInfo.eSkillType.BLOCK:
                return 1;
            case CGameInfo.eSkillType.HEALTH:
                return 20;
            case CGameInfo.eSkillType.CRIDAMAGE:
                return 3;
            case CGameInfo.eSkillType.SPEED:
                return 5;
            case CGameInfo.eSkillType.AGILITY:
                return 1;
            case CGameInfo.eSkillType.STRONG:
            case CGameInfo.eSkillType.TIME:
                return 1;
        }
        return 0;
    }

    /// <summary>
    /// Inputs below 500 come back unchanged. From 500 on, the remainder below the next thousand is
    /// multiplied by the count of whole thousands plus one, and each whole thousand k adds 1000 ×
    /// k. Example: 2500 has two thousands, so result = 1000 + 2000 = 3000, i ends at 3, and the
    /// return is 500 × 3 + 3000 = 4500. An input of 700 returns 700, and 1999 returns 2998.
    /// </summary>
    static public int GetResurrectionPoint(int point)
    {
        int stack = 1000;
        int remainder = point % 1000;
        int result = 0;
        if (point < 500) return point;

        int i = 1;
        // Each pass covers one more thousand. The loop ends at the first multiple of 1000 above
        // point, which leaves i one larger than the count of whole thousands.
        while (true)
        {
            if (point >= stack)
            {
                result = result + 1000 * i;
            }
            else
            {
                break;
            }
            stack = stack + 1000;
            ++i;
        }
       
        return (remainder * i) + result;
    }

    /// <summary>
    /// UNIQUE needs two stones per level and EPIC one per level. Every other grade needs a single
    /// stone whatever the level.
    /// </summary>
    static public int GetEnhanceStoneCount(int level, CGameInfo.eGrade grade)
    {
        if (grade == CGameInfo.eGrade.UNIQUE)
        {
            return level * 2;
        }
        else if (grade == CGameInfo.eGrade.EPIC)
        {
            return level;
        }
        return 1;
    }

    static public int GetBreakStoneCount(int level, CGameInfo.eGrade grade)
    {
        // Takes a quarter of the enhance count, rounded down, and adds the grade's numeric enum
        // value. Example: a UNIQUE item at level 10 gives 20 / 4 = 5 plus (int)UNIQUE. Any grade
        // other than UNIQUE or EPIC gives 1 / 4 = 0 plus its enum value.
        return GetEnhanceStoneCount(level, grade) / 4 + (int)grade;
    }

    static public int GetGearCostume(CGearInfo gear)
    {
        // The table is named after the gear type and the row after m_Idx; the value comes from its
        // "idx" column.
        return CResourceManager.Instance[gear.m_Type.ToString()].ToInt(gear.m_Idx.ToString(),"idx");
    }

    static public string GetPetName(CPetInfo pet)
    {
        // Pet names sit in the equipname table at key 40000 plus the pet index. Rings use 50000
        // and ring specials 60000 further down.
        return CResourceManager.Instance["equipname"][(40000 + pet.m_Idx).ToString()];
    }

    static public string GetNameWithGrade(string name, CGameInfo.eGrade grade)
    {
        // The grade's enum value indexes this five-entry array, so a value outside 0 to 4 throws
        // IndexOutOfRangeException. The name is returned wrapped in a Unity rich-text color tag.
        string[] colorstr = { "ffffff", "ffffff", "90ff00", "FF35C4", "FF9E34" };
        return "<color=#" + colorstr[(int)grade] + ">" + name + "</color>";
    }

    static public string GetRingSpecialStr(int idx)
    {
        string name = CResourceManager.Instance["equipname"][(60000 + idx).ToString()];
        // The ring's special-effect name is the single argument formatted into the
        // ringspecialexplain template.
        return string.Format(CResourceManager.Instance["uistring"]["ringspecialexplain"], name);
    }

    static public string GetRingName(int idx)
    {
        return CResourceManager.Instance["equipname"][(50000 + idx).ToString()];
    }

    static public string GetGearName(CGearInfo gear)
    {
        int result = 0;
        // The equipname key starts from the table's "idx" column, not from m_Idx directly, and
        // then gets an offset per type: HEAD 10000, ARMOR 20000, SHIELD 30000, RING 50000. WEAPON
        // and any other type add nothing. Example: a HEAD row with idx 3 reads key "10003".
        result = CResourceManager.Instance[gear.m_Type.ToString()].ToInt(gear.m_Idx.ToString(), "idx");

        if (gear.m_Type == CGearInfo.eGearType.HEAD)
            result += 10000;
        else if (gear.m_Type == CGearInfo.eGearType.ARMOR)
            result += 20000;
        else if (gear.m_Type == CGearInfo.eGearType.SHIELD)
            result += 30000;
        else if (gear.m_Type == CGearInfo.eGearType.RING)
            result += 50000;

        return CResourceManager.Instance["equipname"][result.ToString()];
    }

    static public List<string> GetSpellString(CPetInfo info)
    {
        return null;
    }

    static public List<float> GetRingSpell(CGearInfo gear)
    {
        // The four ring stats are read in this fixed order from the ACCESORRY table as whole
        // numbers and returned as floats, with no upgrade or grade scaling.
        string[] spellstr = { "maxblock", "maxcritical", "maxagility", "maxspeed"};
        List<float> result = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            result.Add(CResourceManager.Instance["ACCESORRY"].ToInt(gear.m_Idx.ToString(), spellstr[i]));
        }
        return result;
    }

    /// <summary>
    /// Builds one colored line per nonzero ring stat, comparing this ring with the first entry of
    /// CGameInfo's ring list. An equipped ring shows only its value. If the list holds just one
    /// ring or the first is not equipped, the full value shows as a green gain. Otherwise the
    /// difference to the first ring shows in red when lower or green when higher, and equal values
    /// show plain. Example: 8 against 5 shows 8 followed by a green "(+ 3)".
    /// </summary>
    static public List<string> GetRingString(CGearInfo gear)
    {
        string[] spellstr = { "maxblock", "maxcritical", "maxagility", "maxspeed" };
        List<string> result = new List<string>();

        // This is read before the loop, so the ring list must hold at least one entry even when
        // this ring is equipped.
        CRingInfo equiptingring = CGameInfo.Instance.m_RingList[0];
        for (int i = 0; i < 4; i++)
        {
            int gearspellvalue = CResourceManager.Instance["ACCESORRY"].ToInt(gear.m_Idx.ToString(), spellstr[i]);
            int equipgearspellvalue = CResourceManager.Instance["ACCESORRY"].ToInt(equiptingring.m_Idx.ToString(), spellstr[i]);

            // Skipped stats leave no line, so the list can hold fewer than four entries; i still
            // selects the matching ringspell label.
            if (gearspellvalue == 0) continue;

            // 현재 장착 중
            if (gear.m_bIsEquiped)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["ringspell" + i] + " : </color><color=white>" + gearspellvalue + "</color>";
                result.Add(str);
            }
            // 장착되지 않음
            else if (CGameInfo.Instance.m_RingList.Count == 1 || !CGameInfo.Instance.m_RingList[0].m_bIsEquiped)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["ringspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=green> (+ " + gearspellvalue + ") </color>";
                result.Add(str);
            }
            else if (gearspellvalue < equipgearspellvalue)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["ringspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=red> (- " + (equipgearspellvalue - gearspellvalue) + ")</color>";
                result.Add(str);
            }
            else if (gearspellvalue > equipgearspellvalue)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["ringspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=green> (+ " + (gearspellvalue - equipgearspellvalue) + ")</color>";
                result.Add(str);
            }
            else
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["ringspell" + i] + " : </color><color=white>" + gearspellvalue + "</color>";
                result.Add(str);
            }
        }
        return result;
    }

    static public int[] GetEquipSpell_New(CGearInfo gear)
    {
        // The table is indexed by the gear type enum and the row list by m_Idx − 1, so m_Idx
        // counts from 1 here. An m_Idx of 0 would index −1 and throw.
        CEquipData.CData data = CResourceManager.Instance[gear.m_Type].m_DataList[gear.m_Idx -1];
        for (int i = 0; i < 8; i++)
        {
            // Each of the eight raw values from m_Seplls is scaled by upgrade count, grade and
            // type, then stored in the shared m_Spells array, which is returned as is.
            int spellvalue = data.m_Seplls[i];
            m_Spells[i] = GetSpellValue(spellvalue, gear.m_UpgradeCnt, gear.m_Grade, gear.m_Type);
        }

        return m_Spells;
    }

    static public List<float> GetEquipSpell(CGearInfo gear)
    {
        // Reads the same eight stats as GetEquipSpell_New, but by column name from the string
        // table for the gear type, in this order, into a new list on each call.
        string[] spellstr = { "damage", "power", "critical", "defence", "health", "dodge", "strong", "block"};
        List<float> result = new List<float>();
        for (int i = 0; i < 8; i++ )
        {
            int spellvalue = CResourceManager.Instance[gear.m_Type.ToString()].ToInt(gear.m_Idx.ToString(), spellstr[i]);
            result.Add(GetSpellValue(spellvalue, gear.m_UpgradeCnt, gear.m_Grade, gear.m_Type));
        }
        return result;
    }

    /// <summary>
    /// Works like GetRingString, but both this gear and the first entry in CGameInfo's gear list
    /// for the same type are scaled by GetSpellValue before comparison. Upgrades and grade
    /// therefore count in the shown differences. Labels come from equipspell0 to equipspell7.
    /// </summary>
    static public List<string> GetSpellString(CGearInfo gear)
    {
        string[] spellstr = { "damage", "power", "critical", "defence", "health", "dodge", "strong", "block" };
        List<string> result = new List<string>();

        // The gear list for this type must be non-empty, since entry 0 is read before any check.
        CGearInfo equiptinggear = CGameInfo.Instance.m_GearList[(int)gear.m_Type][0];
        for (int i = 0; i < 8; i++)
        {
            int gearspellvalue = CResourceManager.Instance[gear.m_Type.ToString()].ToInt(gear.m_Idx.ToString(), spellstr[i]);
            int equipgearspellvalue = CResourceManager.Instance[equiptinggear.m_Type.ToString()].ToInt(equiptinggear.m_Idx.ToString(), spellstr[i]);

            gearspellvalue = GetSpellValue(gearspellvalue, gear.m_UpgradeCnt, gear.m_Grade, gear.m_Type);
            equipgearspellvalue = GetSpellValue(equipgearspellvalue, equiptinggear.m_UpgradeCnt, equiptinggear.m_Grade, equiptinggear.m_Type);

            // The zero check runs after scaling. A negative base on a NORMAL item becomes 0 and is
            // hidden, while a negative base on a RARE weapon becomes 5 and is shown.
            if (gearspellvalue == 0) continue;

            // 현재 장착 중
            if (gear.m_bIsEquiped)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["equipspell" + i] + " : </color><color=white>" + gearspellvalue + "</color>";
                result.Add(str);
            }
            // 장착되지 않음
            else if (CGameInfo.Instance.m_GearList[(int)gear.m_Type].Count == 1 || !CGameInfo.Instance.m_GearList[(int)gear.m_Type][0].m_bIsEquiped)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["equipspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=green> (+ " + gearspellvalue + ") </color>";
                result.Add(str);
            }
            else if (gearspellvalue < equipgearspellvalue)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["equipspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=red> (- " + (equipgearspellvalue - gearspellvalue) + ")</color>";
                result.Add(str);
            }
            else if (gearspellvalue > equipgearspellvalue)
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["equipspell" + i] + " : </color><color=white>" + gearspellvalue + "</color><color=green> (+ " + (gearspellvalue - equipgearspellvalue) + ")</color>";
                result.Add(str);
            }
            else
            {
                string str = "<color=#FF9234>" + CResourceManager.Instance["uistring"]["equipspell" + i] + " : </color><color=white>" + gearspellvalue + "</color>";
                result.Add(str);
            }
        }
        return result;
    }

    /// <summary>
    /// First adds 10 percent of the base value per upgrade, then applies the grade rule.
    /// Non-negative values are multiplied per grade and type: RARE ×1.5 for WEAPON and ×2
    /// otherwise, EPIC ×1.7 and ×2.5, UNIQUE ×2 and ×3. A negative base on WEAPON, HEAD or SHIELD
    /// is replaced by a flat 5, 10 or 15 for RARE, EPIC or UNIQUE, doubled at exactly 20 upgrades;
    /// on other types it is multiplied like a positive one. NORMAL turns negative values into 0,
    /// and grades with no case keep the upgraded value.
    /// </summary>
    static public int GetSpellValue(int value, int upgradenum, CGameInfo.eGrade grade, CGearInfo.eGearType type)
    {
        int result = 0;

        //강화치 비례해서 늘리기
        int doublestat = 0;

        // Truncates toward zero after the float math. Example: base 10 with 5 upgrades is 10 + 5 =
        // 15, and as an EPIC weapon that becomes 15 × 1.7 = 25.5, stored as 25. A negative base
        // scales the same way: −4 with 5 upgrades gives −6.
        result = (int)(value + value * 0.1f * upgradenum);

        switch (grade)
        {
            case CGameInfo.eGrade.NORMAL:
                if (value < 0)
                {
                    result = 0;
                }
                break;
            case CGameInfo.eGrade.RARE:
                if (doublestat == 0)
                {
                    if (type == CGearInfo.eGearType.WEAPON)
                    {
                        if (value < 0)
                        {
                            result = 5;
                            // Only exactly 20 upgrades doubles the flat value; 19 upgrades keep 5.
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            result = (int)(result * 1.5f);
                        }
                    }
                    else if (type == CGearInfo.eGearType.HEAD || type == CGearInfo.eGearType.SHIELD)
                    {
                        if (value < 0)
                        {
                            result = 5;
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            result *= 2;
                        }
                    }
                    else
                    {
                        result *= 2;
                    }
                }
                else if(doublestat == 1)
                {
                    result *= 2;
                }
                break;
            case CGameInfo.eGrade.EPIC:
                if (doublestat == 0)
                {
                    if (type == CGearInfo.eGearType.WEAPON)
                    {
                        if (value < 0)
                        {
                            result = 10;
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            // EPIC uses double literals here, but the product is still truncated
                            // back to int.
                            result = (int)(result * 1.7);
                        }
                    }
                    else if (type == CGearInfo.eGearType.HEAD || type == CGearInfo.eGearType.SHIELD)
                    {
                        if (value < 0)
                        {
                            result = 10;
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            result = (int)(result * 2.5);
                        }
                    }
                    else
                    {
                        result = (int)(result * 2.5);
                    }
                }
                else if(doublestat == 1)
                {
                    result = (int)(result * 2.5);
                }
                break;
            case CGameInfo.eGrade.UNIQUE:
                if (doublestat == 0)
                {
                    if (type == CGearInfo.eGearType.WEAPON)
                    {
                        if (value < 0)
                        {
                            result = 15;
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            result *= 2;
                        }
                    }
                    else if (type == CGearInfo.eGearType.HEAD || type == CGearInfo.eGearType.SHIELD)
                    {
                        if (value < 0)
                        {
                            result = 15;
                            if (upgradenum == 20) result *= 2;
                        }
                        else
                        {
                            result *= 3;
                        }
                    }
                    else
                    {
                        result *= 3;
                    }
                }
                else if(doublestat == 1)
                {
                    result *= 3;
                }
                break;
        }
        return result;
    }

    static public string GetpPetCostumeName(int costumeidx)
    {
        // The pet table's "icon" column names the file under the pet equipment folder.
        return "UI/equip/Equipment/pet/" + CResourceManager.Instance["pet"][costumeidx.ToString(), "icon"];
    }

    /// <summary>
    /// Builds a resource path per gear type. RING paths have no underscore and count from 1, so idx
    /// 0 gives "rings/ring1". A type with no case returns an empty string.
    /// </summary>
    static public string GetGearCostumeName(CGearInfo.eGearType type, int idx)
    {
        string result = string.Empty;
        switch (type)
        {
            case CGearInfo.eGearType.ARMOR:
                result = "UI/equip/Equipment/Armor/armor_" + idx;
                break;
            case CGearInfo.eGearType.HEAD:
                result = "UI/equip/Equipment/Helmet/helmet_" + idx;
                break;
            case CGearInfo.eGearType.SHIELD:
                result = "UI/equip/Equipment/Shiled/shiled_" + idx;
                break;
            case CGearInfo.eGearType.WEAPON:
                result = "UI/equip/Equipment/Weapon/weapon_" + idx;
                break;
            case CGearInfo.eGearType.RING:
                result = "UI/equip/Equipment/rings/ring" + (idx + 1);
                break;

        }

        return result;
    }

    /// <summary>
    /// Builds the same paths as the overload above, but armor, helmet, shield and weapon use the
    /// gear's CostumeIdx while the ring uses m_Idx + 1.
    /// </summary>
    static public string GetGearCostumeName(CGearInfo gear)
    {
        string result = string.Empty;
        switch (gear.m_Type)
        {
            case CGearInfo.eGearType.ARMOR:
                result = "UI/equip/Equipment/Armor/armor_" + gear.CostumeIdx;
                break;
            case CGearInfo.eGearType.HEAD:
                result = "UI/equip/Equipment/Helmet/helmet_" + gear.CostumeIdx;
                break;
            case CGearInfo.eGearType.SHIELD:
                result = "UI/equip/Equipment/Shiled/shiled_" + gear.CostumeIdx;
                break;
            case CGearInfo.eGearType.WEAPON:
                result = "UI/equip/Equipment/Weapon/weapon_" + gear.CostumeIdx;
                break;
            case CGearInfo.eGearType.RING:
                result = "UI/equip/Equipment/rings/ring" + (gear.m_Idx + 1);
                break;
        }
        
        return result;
    }

    static public int GetGearData(CGearInfo gear)
    {
        return 0;
    }

}
