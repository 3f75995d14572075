/*
 * Represents one pet evolution bonus as an eType and an int value. Create maps each type to its
 * subclass. Every subclass constructor except the chapter-skip one treats 0 as a request to roll a
 * random value in its own inclusive range and keeps any other value as given, so a stored value
 * can be rebuilt by passing it back in. Each subclass overrides the one getter for its type, and
 * the base getters return 0. Save writes the type and then the value as two ints, and Load returns
 * null.
 */
using System;
using System.IO;

public class CPetEvoOption
{

    public enum eType
    {
        ASO_ATTACK = 0,
        ASO_DEFENCE,
        ASO_MOVESPEED,
        ASO_CHAPTERSKIPRATE,
        ASO_BOX,
        ASO_UNIQUEBOX,
        ASO_HEALTH,
        ASO_STRONG,
        ASO_POWER,
        ASO_GOLD,
        ASO_CRIDAMAGE,
        ASO_MAXSPEED,
        ASO_THORNS,
        ASO_CHAPTERSKIP,
        ASO_MOBWEAK,
        MAX
    }

    public eType m_Type;
    public int m_Value;

    public string GetString()
    {
        // The "uistring" template is chosen by the enum name, such as "ASO_GOLD", and filled with
        // the integer value.
        return string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], m_Value);
    }

    public void Save(BinaryWriter fp)
    {
        // Eight bytes per option: the type int first, then the value int.
        fp.Write((int)m_Type);
        fp.Write(m_Value);
    }

    public static CPetEvoOption Load(System.IO.BinaryReader fp)
    {
        // Returns null for any reader and reads nothing from it.
        return null;
    }

    /// <summary>
    /// A value of 0, the default, makes the subclass roll; any other value, negatives included, is
    /// kept. MAX or a number outside the enum reaches default and yields null.
    /// </summary>
    public static CPetEvoOption Create(eType type, int value = 0)
    {
        switch (type)
        {
            case eType.ASO_ATTACK: return new CPetEvoOptionAttack(value);
            case eType.ASO_DEFENCE: return new CPetEvoOptionDefence(value);
            case eType.ASO_MOVESPEED: return new CPetEvoOptionSpeed(value);
            case eType.ASO_CHAPTERSKIPRATE: return new CPetEvoOptionStageSkipRate(value);
            case eType.ASO_BOX: return new CPetEvoOptionBox(value);
            case eType.ASO_UNIQUEBOX: return new CPetEvoOptionUniqueBox(value);
            case eType.ASO_HEALTH: return new CPetEvoOptionHealth(value);
            case eType.ASO_STRONG: return new CPetEvoOptionStrong(value);
            case eType.ASO_POWER: return new CPetEvoOptionPower(value);
            case eType.ASO_GOLD: return new CPetEvoOptionGold(value);
            case eType.ASO_CRIDAMAGE: return new CPetEvoOptionCriDamage(value);
            case eType.ASO_MAXSPEED: return new CPetEvoOptionMaxSpeed(value);
            case eType.ASO_THORNS: return new CPetEvoOptionThorns(value);
            case eType.ASO_CHAPTERSKIP: return new CPetEvoOptionChapterSkip(value);
            case eType.ASO_MOBWEAK: return new CPetEvoOptionMobWeak(value);
        
        default : return null;
        }
    }

    public virtual int GetAttack()
    {
        return 0;
    }

    public virtual int GetDefence()
    {
        return 0;
    }

    public virtual int GetMoveSpeed()
    {
        return 0;
    }

    public virtual int GetStageSkipRate()
    {
        return 0;
    }

    public virtual int GetBox()
    {
        return 0;
    }

    public virtual int GetUnique()
    {
        return 0;
    }

    public virtual int GetHealth()
    {
        return 0;
    }

    public virtual int GetStrong()
    {
        return 0;
    }

    public virtual int GetPower()
    {
        return 0;
    }

    public virtual int GetGold()
    {
        return 0;
    }

    public virtual int GetCridamage()
    {
        return 0;
    }

    public virtual int GetMaxSpeed()
    {
        return 0;
    }

    public virtual int GetThrons()
    {
        return 0;
    }

    public virtual int GetChapterSkip()
    {
        return 0;
    }

    public virtual int GetMobWeak()
    {
        return 0;
    }   

}

public class CPetEvoOptionMobWeak : CPetEvoOption
{
    public CPetEvoOptionMobWeak(int value = 0)
    {
        m_Type = eType.ASO_MOBWEAK;

        int min = 5;
        int max = 10;

        // UnityEngine.Random.Range with int arguments excludes the upper bound, hence max + 1:
        // Range(5, 11) yields 5 through 10. A stored 0 cannot be restored, since it triggers a new
        // roll.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetMobWeak()
    {
        return m_Value;
    }

}

public class CPetEvoOptionAttack : CPetEvoOption
{
    public CPetEvoOptionAttack(int value=0)
    {
        m_Type = eType.ASO_ATTACK;

        int min = 5;
        int max = 15;

        // Attack rolls 5 to 15 inclusive when no value is given.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetAttack()
    {
        return m_Value;
    }
}

public class CPetEvoOptionDefence : CPetEvoOption
{
    public CPetEvoOptionDefence(int value=0)
    {
        m_Type = eType.ASO_DEFENCE;

        int min = 5;
        int max = 15;

        // Defence rolls 5 to 15 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetDefence()
    {
        return m_Value;
    }
}

public class CPetEvoOptionSpeed : CPetEvoOption
{
    public CPetEvoOptionSpeed(int value=0)
    {
        m_Type = eType.ASO_MOVESPEED;

        int min = 10;
        int max = 20;

        // Move speed rolls 10 to 20 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetMoveSpeed()
    {
        return m_Value;
    }
}

public class CPetEvoOptionStageSkipRate : CPetEvoOption
{
    public CPetEvoOptionStageSkipRate(int value=0)
    {
        m_Type = eType.ASO_CHAPTERSKIPRATE;

        int min = 5;
        int max = 10;

        // Rolls 5 to 10 and reports through GetStageSkipRate, although the type is
        // ASO_CHAPTERSKIPRATE.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetStageSkipRate()
    {
        return m_Value;
    }
}

public class CPetEvoOptionBox : CPetEvoOption
{
    public CPetEvoOptionBox(int value=0)
    {
        m_Type = eType.ASO_BOX;

        int min = 1;
        int max = 5;

        // Box rolls 1 to 5 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetBox()
    {
        return m_Value;
    }
}

public class CPetEvoOptionUniqueBox : CPetEvoOption
{
    public CPetEvoOptionUniqueBox(int value=0)
    {
        m_Type = eType.ASO_UNIQUEBOX;

        int min = 1;
        int max = 5;

        // Unique box rolls 1 to 5 and reports through GetUnique.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetUnique()
    {
        return m_Value;
    }

}

public class CPetEvoOptionHealth : CPetEvoOption
{
    public CPetEvoOptionHealth(int value=0)
    {
        m_Type = eType.ASO_HEALTH;

        int min = 5;
        int max = 15;

        // Health rolls 5 to 15 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetHealth()
    {
        return m_Value;
    }

}

public class CPetEvoOptionStrong : CPetEvoOption
{
    public CPetEvoOptionStrong(int value=0)
    {
        m_Type = eType.ASO_STRONG;

        int min = 5;
        int max = 15;

        // Strong rolls 5 to 15 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetStrong()
    {
        return m_Value;
    }
}

public class CPetEvoOptionPower : CPetEvoOption
{
    public CPetEvoOptionPower(int value=0)
    {
        m_Type = eType.ASO_POWER;

        int min = 5;
        int max = 15;

        // Power rolls 5 to 15 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetPower()
    {
        return m_Value;
    }
}

public class CPetEvoOptionGold : CPetEvoOption
{
    public CPetEvoOptionGold(int value=0)
    {
        m_Type = eType.ASO_GOLD;

        int min = 10;
        int max = 40;

        // Gold has the widest small range, 10 to 40 inclusive.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetGold()
    {
        return m_Value;
    }
}

public class CPetEvoOptionCriDamage : CPetEvoOption
{
    public CPetEvoOptionCriDamage(int value=0)
    {
        m_Type = eType.ASO_CRIDAMAGE;

        int min = 50;
        int max = 100;

        // Critical damage rolls 50 to 100 and reports through GetCridamage.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetCridamage()
    {
        return m_Value;
    }
}

public class CPetEvoOptionMaxSpeed : CPetEvoOption
{
    public CPetEvoOptionMaxSpeed(int value=0)
    {
        m_Type = eType.ASO_MAXSPEED;

        int min = 10;
        int max = 20;

        // Max speed rolls 10 to 20, separate from the move speed option.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
    }

    public override int GetMaxSpeed()
    {
        return m_Value;
    }
}

public class CPetEvoOptionThorns : CPetEvoOption
{
    public CPetEvoOptionThorns(int value=0)
    {
        m_Type = eType.ASO_THORNS;

        int min = 10;
        int max = 20;

        // Thorns rolls 10 to 20 and reports through GetThrons.
        if (value == 0)
            m_Value = UnityEngine.Random.Range(min, max + 1);
        else
            m_Value = value;
        
    }

    public override int GetThrons()
    {
        return m_Value;
    }
    
}

public class CPetEvoOptionChapterSkip : CPetEvoOption
{
    public CPetEvoOptionChapterSkip(int value=0)
    {
        m_Type = eType.ASO_CHAPTERSKIP;

        // Both branches store 1, so the argument has no effect and nothing is rolled.
        if (value == 0)
            m_Value = 1;
        else
            m_Value = 1;
    }

    public override int GetChapterSkip()
    {
        // Returns the constant 1, matching the m_Value the constructor always sets.
        return 1;
    }
}
