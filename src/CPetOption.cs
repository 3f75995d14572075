/*
 * Models pet options as a base class whose virtual stat getters all return 0, plus one subclass
 * per option kind that overrides the getter for the stat it grants. Every getter takes the upgrade
 * level. Callers can therefore ask any option for any stat and add up the results. GetAmount
 * routes an option's own stat into ToString, which fills a "uistring" format entry keyed by the
 * enum name. The theme option instead grants every stat, but only while the current theme equals
 * its stored value and the map is not a boss map.
 */
using UnityEngine;

public class CPetOptionBase
{
    /// <summary>
    /// The order of values matters. CItemFactory draws random options from the AGILITY to SPEED and
    /// BLOCKMAX to BLOODSUCKING ranges, and Save stores the value as a byte. Inserting or
    /// reordering members therefore changes both the random pools and the meaning of saved bytes.
    /// </summary>
    public enum ePetOption
    {
        NONE = 0,

        THEME,
        AGILITY,
        DAMAGERATE,
        DEFENCERATE,
        CRICHANCE,
        CRIDAMAGE,
        GOLDCHANCE,
        BLOCK,
        HEALTHRATE,

        SPEED,
        BLOCKMAX,
        BLOCKEFFECT,
        THORNS,
        AGILITYMAX,
        CRIMAX,
        SPEEDMAX,
        MOBWEAK,

        SUPERAGILITYMAX,
        SUPERCIRMAX,
        SUPERBLOCKMAX,
        SUPERMOBWEAK,

        AUTOBREAK,
        BLOODSUCKING,
        MAX
    };

    /// <summary>
    /// The option kind, set by each subclass constructor and used as the uistring lookup key.
    /// </summary>
    public ePetOption m_Type;
    /// <summary>
    /// Among the options here, only the theme constructor sets this, storing its chapter.
    /// </summary>
    public int m_Value;

    /// <summary>
    /// The level at which the blood sucking and auto-break values step up from 1 to 2.
    /// </summary>
    protected int MAXUPGRADECNT = 5;

    public CPetOptionBase()
    {
    }

    /// <summary>
    /// Each getter returns 0 by default, so an option that does not grant a stat adds nothing to
    /// that stat's total.
    /// </summary>
    public virtual int GetAgility(int level)
    {
        return 0;
    }

    public virtual int GetDamage(int level)
    {
        return 0;
    }

    public virtual int GetDefence(int level)
    {
        return 0;
    }

    public virtual int GetCritical(int level)
    {
        return 0;
    }

    public virtual int GetCriDamage(int level)
    {
        return 0;
    }

    public virtual int GetGoldChance(int level)
    {
        return 0;
    }

    public virtual int GetBlock(int level)
    {
        return 0;
    }

    public virtual int GetHealth(int level)
    {
        return 0;
    }

    public virtual int GetSpeed(int level)
    {
        return 0;
    }

    public virtual int GetCriMax(int level)
    {
        return 0;
    }

    public virtual int GetBlockMax(int level)
    {
        return 0;
    }

    public virtual int GetSpeedMax(int level)
    {
        return 0;
    }

    public virtual int GetAgilityMax(int level)
    {
        return 0;
    }

    public virtual int GetBloodSucking(int level)
    {
        return 0;
    }

    public virtual int GetBlockEffect(int level)
    {
        return 0;
    }

    public virtual int GetThorns(int level)
    {
        return 0;
    }

    public virtual int GetMobWeak(int level)
    {
        return 0;
    }

    /// <summary>
    /// Only the theme option returns a nonzero value here.
    /// </summary>
    public virtual int GetChapterSkip(int level)
    {
        return 0;
    }

    /// <summary>
    /// Looks up the format string named after m_Type, such as "AGILITY", and inserts
    /// GetAmount(level) at its placeholder. Options that do not override GetAmount show 0.
    /// </summary>
    public virtual string ToString(int level)
    {
        return "+" + string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], GetAmount(level));
    }

    public virtual int GetGarbage(int level)
    {
        return 0;
    }

    /// <summary>
    /// Subclasses return the value of the single stat they grant, and that value is what ToString
    /// displays.
    /// </summary>
    public virtual int GetAmount(int level)
    {
        return 0;
    }

    /// <summary>
    /// Writes the value as a 4-byte int followed by the type as one byte, so a reader must take
    /// them in this order.
    /// </summary>
    public void Save(System.IO.BinaryWriter fp)
    {
        fp.Write(m_Value);
        fp.Write((byte)m_Type);
    }
}

public class CPetAutoBreak : CPetOptionBase
{
    public CPetAutoBreak() : base()
    {
        m_Type = ePetOption.AUTOBREAK;
    }

    /// <summary>
    /// Returns 2 at MAXUPGRADECNT and 1 at any other level.
    /// </summary>
    public override int GetGarbage(int level)
    {
        if (level == MAXUPGRADECNT)
            return 2;
        return 1;
    }

    public override string ToString(int level)
    {
        // Casts the garbage count to eGrade, so the text shows that member's name instead of a
        // number.
        return string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], ((CGameInfo.eGrade)GetGarbage(level)).ToString());
    }
}

public class CPetTheme : CPetOptionBase
{
    public CPetTheme(int theme)
    {
        m_Type = ePetOption.THEME;
        // The theme number is kept in m_Value, where every getter below compares it with the
        // current theme.
        m_Value = theme;
    }

    /// <summary>
    /// Returns 1 regardless of the current theme or map.
    /// </summary>
    public override int GetChapterSkip(int level)
    {
        return 1;
    }

    public override string ToString(int level)
    {
        // Shows the name of the eThemeType member that matches the stored value.
        return string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], ((CGameInfo.eThemeType)m_Value).ToString());
    }

    public override int GetAgility(int level)
    {
        // Each theme getter returns 0 outside its own theme or on a boss map. Otherwise it returns
        // a per-level amount, here level * 2, which gives 6 at level 3.
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetDamage(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return 10 * level;
    }

    public override int GetDefence(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 10;
    }

    public override int GetCritical(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetCriDamage(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 20;
    }

    public override int GetGoldChance(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 10;
    }

    public override int GetBlock(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetHealth(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 10;
    }

    public override int GetSpeed(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 20;
    }

    public override int GetBlockMax(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetCriMax(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetAgilityMax(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetSpeedMax(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 20;
    }

    public override int GetBloodSucking(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;

        // Follows the same rule as the blood sucking option: 2 at MAXUPGRADECNT and 1 below it.
        if (level == MAXUPGRADECNT)
            return 2;
        return 1;
    }

    public override int GetBlockEffect(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        // Level * 20 here, which is twice the level * 10 given by the block-effect option.
        return level * 20;
    }

    public override int GetThorns(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }

    public override int GetMobWeak(int level)
    {
        if (CGameInfo.Instance.CurTheme != m_Value || CMapBuilder.Instance.bIsBossMap)
            return 0;
        return level * 2;
    }
}

/// <summary>
/// Each plain stat option follows one pattern. The constructor sets m_Type, one getter returns the
/// level times a fixed factor, and GetAmount returns that getter so the text shows the same number.
/// </summary>
public class CPetAgility : CPetOptionBase
{
    public CPetAgility() : base()
    {
        m_Type = ePetOption.AGILITY;
    }

    public override int GetAgility(int level)
    {
        // 2 per level: level 3 gives 6.
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetAgility(level);
    }
}

public class CPetAttack : CPetOptionBase
{
    public CPetAttack() : base()
    {
        m_Type = ePetOption.DAMAGERATE;
    }

    public override int GetDamage(int level)
    {
        // 10 per level: level 5 gives 50.
        return 10 * level;
    }

    public override int GetAmount(int level)
    {
        return GetDamage(level);
    }
}

public class CPetDefence : CPetOptionBase
{
    public CPetDefence() : base()
    {
        m_Type = ePetOption.DEFENCERATE;
    }

    public override int GetDefence(int level)
    {
        return level * 10;
    }

    public override int GetAmount(int level)
    {
        return GetDefence(level);
    }
}

public class CPetCritical : CPetOptionBase
{
    public CPetCritical() : base()
    {
        m_Type = ePetOption.CRICHANCE;
    }

    public override int GetCritical(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetCritical(level);
    }
}

public class CPetCriDamage : CPetOptionBase
{
    public CPetCriDamage() : base()
    {
        m_Type = ePetOption.CRIDAMAGE;
    }

    public override int GetCriDamage(int level)
    {
        // 20 per level: level 5 gives 100.
        return level * 20;
    }

    public override int GetAmount(int level)
    {
        return GetCriDamage(level);
    }
}

public class CPetGoldChance : CPetOptionBase
{
    public CPetGoldChance() : base()
    {
        m_Type = ePetOption.GOLDCHANCE;
    }

    public override int GetGoldChance(int level)
    {
        return level * 10;
    }

    public override int GetAmount(int level)
    {
        return GetGoldChance(level);
    }
}

public class CPetBlock : CPetOptionBase
{
    public CPetBlock() : base()
    {
        m_Type = ePetOption.BLOCK;
    }

    public override int GetBlock(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetBlock(level);
    }
}

public class CPetHealth : CPetOptionBase
{
    public CPetHealth() : base()
    {
        m_Type = ePetOption.HEALTHRATE;
    }

    public override int GetHealth(int level)
    {
        return level * 10;
    }

    public override int GetAmount(int level)
    {
        return GetHealth(level);
    }
}

public class CPetSpeed : CPetOptionBase
{
    public CPetSpeed() : base()
    {
        m_Type = ePetOption.SPEED;
    }

    public override int GetSpeed(int level)
    {
        return level * 20;
    }

    public override int GetAmount(int level)
    {
        return GetSpeed(level);
    }
}

public class CPetBlockMax : CPetOptionBase
{
    public CPetBlockMax() : base()
    {
        m_Type = ePetOption.BLOCKMAX;
    }

    public override int GetBlockMax(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetBlockMax(level);
    }
}

public class CPetAgilityMax : CPetOptionBase
{
    public CPetAgilityMax() : base()
    {
        m_Type = ePetOption.AGILITYMAX;
    }

    public override int GetAgilityMax(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetAgilityMax(level);
    }
}

public class CPetCriMax : CPetOptionBase
{
    public CPetCriMax() : base()
    {
        m_Type = ePetOption.CRIMAX;
    }

    public override int GetCriMax(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetCriMax(level);
    }
}

public class CPetSpeedMax : CPetOptionBase
{
    public CPetSpeedMax() : base()
    {
        m_Type = ePetOption.SPEEDMAX;
    }

    public override int GetSpeedMax(int level)
    {
        return level * 20;
    }

    public override int GetAmount(int level)
    {
        return GetSpeedMax(level);
    }
}

public class CPetBloodSucking : CPetOptionBase
{
    public CPetBloodSucking() : base()
    {
        m_Type = ePetOption.BLOODSUCKING;
    }

    public override int GetBloodSucking(int level)
    {
        // Not multiplied by the level. It returns 1 at every level except MAXUPGRADECNT, where it
        // returns 2.
        if (level == MAXUPGRADECNT)
            return 2;
        return 1;
    }

    public override int GetAmount(int level)
    {
        return GetBloodSucking(level);
    }
}

public class CPetBlockEffect : CPetOptionBase
{
    public CPetBlockEffect() : base()
    {
        m_Type = ePetOption.BLOCKEFFECT;
    }

    public override int GetBlockEffect(int level)
    {
        return level * 10;
    }

    public override int GetAmount(int level)
    {
        return GetBlockEffect(level);
    }
}

public class CPetThorns : CPetOptionBase
{
    public CPetThorns() : base()
    {
        m_Type = ePetOption.THORNS;
    }

    public override int GetThorns(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetThorns(level);
    }
}

public class CPetMobWeak : CPetOptionBase
{
    public CPetMobWeak() : base()
    {
        m_Type = ePetOption.MOBWEAK;
    }

    public override int GetMobWeak(int level)
    {
        return level * 2;
    }

    public override int GetAmount(int level)
    {
        return GetMobWeak(level);
    }
}

/// <summary>
/// Each super option grants the same stat as its base counterpart at 4 per level, double the base
/// rate, so level 5 gives 20.
/// </summary>
public class CPetSuperCriMax : CPetOptionBase
{
    public CPetSuperCriMax() : base()
    {
        m_Type = ePetOption.SUPERCIRMAX;
    }

    public override int GetCriMax(int level)
    {
        return level * 4;
    }

    public override int GetAmount(int level)
    {
        return GetCriMax(level);
    }
}

public class CPetSuperAgilityMax : CPetOptionBase
{
    public CPetSuperAgilityMax() : base()
    {
        m_Type = ePetOption.SUPERAGILITYMAX;
    }

    public override int GetAgilityMax(int level)
    {
        return level * 4;
    }

    public override int GetAmount(int level)
    {
        return GetAgilityMax(level);
    }
}

public class CPetSuperBlockMax : CPetOptionBase
{
    public CPetSuperBlockMax() : base()
    {
        m_Type = ePetOption.SUPERBLOCKMAX;
    }

    public override int GetBlockMax(int level)
    {
        return level * 4;
    }

    public override int GetAmount(int level)
    {
        return GetBlockMax(level);
    }
}

public class CPetSuperMobWeak : CPetOptionBase
{
    public CPetSuperMobWeak() : base()
    {
        m_Type = ePetOption.SUPERMOBWEAK;
    }

    public override int GetMobWeak(int level)
    {
        return level * 4;
    }

    public override int GetAmount(int level)
    {
        return GetMobWeak(level);
    }
}
