/*
 * Describes the random bonus an evolved artifact carries. The base class holds a type and a value,
 * formats a localized line, and writes both to a save stream. Create maps each type to its
 * subclass. Each subclass sets its type and rolls a value inclusively within its own range when
 * given 0, and keeps a nonzero value as given. Each subclass overrides only the getter for its own
 * stat, and the others stay at 0.
 */
using UnityEngine;
using System.IO;

public class CArtifactSubOption
{
    /// <summary>
    /// The order matters: CArtifactBase.SetEvolution picks a type by integer index below MAX, and
    /// both Save methods store it as an integer.
    /// </summary>
    public enum eType
    {
        ASO_ATTACK,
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
        MAX
    }

    public int m_Value;
    public eType m_Type;

    public string GetString()
    {
        // The localized template keyed by the enum name receives the value as its first format
        // argument.
        return string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], m_Value);
    }

    public void Save( BinaryWriter fp)
    {
        // Two int32s, type then value, the same pair CArtifactBase.Save writes after its presence
        // flag.
        fp.Write((int)m_Type);
        fp.Write(m_Value);
    }

    public static CArtifactSubOption Load(BinaryReader fp)
    {

        return null;
    }

    /// <summary>
    /// A value of 0 asks the subclass to roll an amount. MAX, or any integer outside the listed
    /// types, reaches default and yields null.
    /// </summary>
    public static CArtifactSubOption Create(eType type, int value = 0)
    {
        switch (type)
        {
            case eType.ASO_ATTACK:
                return new CArtifactSubOptionAttack(value);
            case eType.ASO_DEFENCE:
                return new CArtifactSubOptionDefence(value);
            case eType.ASO_MOVESPEED:
                return new CArtifactSubOptionSpeed(value);
            case eType.ASO_CHAPTERSKIPRATE:
                return new CArtifactSubOptionStageSkipRate(value);
            case eType.ASO_BOX:
                return new CArtifactSubOptionBox(value);
            case eType.ASO_UNIQUEBOX:
                return new CArtifactSubOptionUniqueBox(value);
            case eType.ASO_HEALTH:
                return new CArtifactSubOptionHealth(value);
            case eType.ASO_STRONG:
                return new CArtifactSubOptionStrong(value);
            case eType.ASO_POWER:
                return new CArtifactSubOptionPower(value);
            case eType.ASO_GOLD:
                return new CArtifactSubOptionGold(value);
            case eType.ASO_CRIDAMAGE:
                return new CArtifactSubOptionCriDamage(value);
            case eType.ASO_MAXSPEED:
                return new CArtifactSubOptionMaxSpeed(value);
            default:
                return null;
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
}
public class CArtifactSubOptionAttack : CArtifactSubOption
{
    public CArtifactSubOptionAttack(int value = 0)
    {
        m_Type = eType.ASO_ATTACK;

        int min = 5;
        int max = 15;
        // Random.Range with ints excludes the upper bound, hence max + 1, so the roll covers 5 to
        // 15 inclusive. An explicit 0 cannot be stored as a value; it always triggers a roll.
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetAttack()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionDefence : CArtifactSubOption
{
    public CArtifactSubOptionDefence(int value = 0)
    {
        m_Type = eType.ASO_DEFENCE;

        int min = 5;
        int max = 15;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetDefence()
    {
        return m_Value;
    }
}

public class CArtifactSubOptionSpeed : CArtifactSubOption
{
    public CArtifactSubOptionSpeed(int value = 0)
    {
        m_Type = eType.ASO_MOVESPEED;

        // Rolls 10 to 20 inclusive when no value is given.
        int min = 10;
        int max = 20;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetMoveSpeed()
    {
        return m_Value;
    }
}

public class CArtifactSubOptionStageSkipRate : CArtifactSubOption
{
    public CArtifactSubOptionStageSkipRate(int value = 0)
    {
        m_Type = eType.ASO_CHAPTERSKIPRATE;

        // Rolls 5 to 10 inclusive when no value is given.
        int min = 5;
        int max = 10;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetStageSkipRate()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionBox : CArtifactSubOption
{
    public CArtifactSubOptionBox(int value = 0)
    {
        m_Type = eType.ASO_BOX;

        // Rolls 1 to 5 inclusive when no value is given.
        int min = 1;
        int max = 5;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetBox()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionUniqueBox : CArtifactSubOption
{
    public CArtifactSubOptionUniqueBox(int value = 0)
    {
        m_Type = eType.ASO_UNIQUEBOX;

        // Rolls 1 to 5 inclusive, the same range as the plain box option.
        int min = 1;
        int max = 5;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetUnique()
    {
        return m_Value;
    }
}

public class CArtifactSubOptionHealth : CArtifactSubOption
{
    public CArtifactSubOptionHealth(int value = 0)
    {
        m_Type = eType.ASO_HEALTH;

        // Rolls 5 to 15 inclusive when no value is given.
        int min = 5;
        int max = 15;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetHealth()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionStrong : CArtifactSubOption
{
    public CArtifactSubOptionStrong(int value = 0)
    {
        m_Type = eType.ASO_STRONG;

        // Rolls 5 to 15 inclusive when no value is given.
        int min = 5;
        int max = 15;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetStrong()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionPower : CArtifactSubOption
{
    public CArtifactSubOptionPower(int value = 0)
    {
        m_Type = eType.ASO_POWER;

        // Rolls 5 to 15 inclusive when no value is given.
        int min = 5;
        int max = 15;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetPower()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionGold : CArtifactSubOption
{
    public CArtifactSubOptionGold(int value = 0)
    {
        m_Type = eType.ASO_GOLD;

        // Rolls 10 to 40 inclusive, the widest spread among the small-value options.
        int min = 10;
        int max = 40;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetGold()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionCriDamage : CArtifactSubOption
{
    public CArtifactSubOptionCriDamage(int value = 0)
    {
        m_Type = eType.ASO_CRIDAMAGE;

        // Rolls 50 to 100 inclusive, the largest range of all sub-options.
        int min = 50;
        int max = 100;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetCridamage()
    {
        return m_Value;
    }
}
public class CArtifactSubOptionMaxSpeed : CArtifactSubOption
{
    public CArtifactSubOptionMaxSpeed(int value = 0)
    {
        m_Type = eType.ASO_MAXSPEED;

        // Rolls 10 to 20 inclusive, the same range as the move speed option.
        int min = 10;
        int max = 20;
        if (value == 0)
            m_Value = Random.Range(min, max + 1);
        else
            m_Value = value;
    }
    public override int GetMaxSpeed()
    {
        return m_Value;
    }
}
