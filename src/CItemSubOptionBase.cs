/*
 * Represents an item's bonus stat as a float value plus an eItemOption type. Each subclass stores
 * the value given to its constructor unchanged, sets the matching type, and overrides the one
 * getter for that stat, while every other getter returns 0. Callers can thus total a stat across
 * options by calling the same getter on each. Types SUPER through BLOCK each have exactly one
 * subclass, and NONE and MAX have none.
 */
using System.IO;


public class CItemSubOptionBase
{
    public enum eItemOption
    {
        NONE = 0,
        SUPER,      // 0 ~ 500
        GOLDSTEAL,   //1500 이상
        POTION,       //최대 포션 0 ~ 500
        BLOODSUCKING,   //최대 100%체력의 200
        ONEKILL,        //최대 원킬
        POWER,          //최대 6000
        CRIDAMAGE,      //최대 800%
        CRICHANCE,      //최대 500
        DAMAGE,        //최대 20000
        DAMAGERATE,    //최대100%
        GOLDCHANCE,     //최대 300
        SPEED,         //최대 400
        STRONG,        //최대 4000
        AGILITY,       //최대 8000
        DEFENCE,       //최대 20000
        HEALTH,        //최대 20포인트
        HEALTHRATE,    //최대 300%
        DEFENCERATE,    //최대 100%
        THORNS,    //최대 200
        BLOCK,    //최대 20
        MAX
    }

    /// <summary>
    /// Kept as given; no constructor clamps it to the ranges noted on the enum.
    /// </summary>
    public float m_Value;
    /// <summary>
    /// Save writes this as one byte, which holds every member because the largest, MAX, is 20.
    /// </summary>
    public eItemOption m_Type;

  
    public virtual string GetString()
    {
        // The "uistring" template is looked up by the enum name and filled with the value
        // truncated toward zero, so DAMAGE with 12.7 shows 12 after a leading plus.
        return "+" + string.Format(CResourceManager.Instance["uistring"][m_Type.ToString()], (int)m_Value);
    }

    public virtual float GetGoldSteal()
    {
        return 0;
    }

    public virtual float GetSuper()
    {
        return 0;
    }

    public virtual float GetPotion()
    {
        return 0;
    }

    public virtual float GetBloodSucking()
    {
        return 0;
    }

    public virtual float GetOneKill()
    {
        return 0;
    }

    public virtual float GetPower()
    {
        return 0;
    }

    public virtual float GetCriDamage()
    {
        return 0;
    }

    public virtual float GetCriChance()
    {
        return 0;
    }

    public virtual float GetDamage()
    {
        return 0;
    }

    public virtual float GetDamageRate()
    {
        return 0;
    }

    public virtual float GetGoldChance()
    {
        return 0;
    }

    public virtual float GetDefenceRate()
    {
        return 0;
    }

    public virtual float GetSpeed()
    {
        return 0;
    }
    public virtual float GetDefence()
    {
        return 0;
    }

    public virtual float GetAgility()
    {
        return 0;
    }

    public virtual float GetStrong()
    {
        return 0;
    }

    public virtual float GetHealth()
    {
        return 0;
    }

    public virtual float GetHealthRate()
    {
        return 0;
    }

    public virtual float GetThorns()
    {
        return 0;
    }

    public virtual float GetBlock()
    {
        return 0;
    }

    /// <summary>
    /// Writes the 4-byte float first, then the type as one byte; a reader must take them back in
    /// that order.
    /// </summary>
    public void Save(BinaryWriter fp)
    {
        fp.Write(m_Value);
        fp.Write((byte)m_Type);
    }
}

/// <summary>
/// Maps to BLOODSUCKING; like every subclass, it takes its value at construction.
/// </summary>
public class CBloodSuckingOption : CItemSubOptionBase
{
    public CBloodSuckingOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.BLOODSUCKING;
    }

    public override float GetBloodSucking()
    {
        return m_Value;
    }
}

public class CBlockOption : CItemSubOptionBase
{
    public CBlockOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.BLOCK;
    }

    public override float GetBlock()
    {
        return m_Value;
    }
}


public class CHealthOption : CItemSubOptionBase
{
    public CHealthOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.HEALTH;
    }

    public override float GetHealth()
    {
        return m_Value;
    }
}

public class CThornsOption : CItemSubOptionBase
{
    public CThornsOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.THORNS;
    }

    public override float GetThorns()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to SUPER and answers through GetSuper.
/// </summary>
public class CSupperAttackChanceOption : CItemSubOptionBase
{
    public CSupperAttackChanceOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.SUPER;
    }

    public override float GetSuper()
    {
        return m_Value;
    }
}

public class CPotionChanceOption : CItemSubOptionBase
{
    public CPotionChanceOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.POTION;
    }

    public override float GetPotion()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to ONEKILL and answers through GetOneKill.
/// </summary>
public class COnekillChanceOption : CItemSubOptionBase
{
    public COnekillChanceOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.ONEKILL;
    }

    public override float GetOneKill()
    {
        return m_Value;
    }
        
}


public class CCriChanceOption : CItemSubOptionBase
{
    public CCriChanceOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.CRICHANCE;
    }

    public override float GetCriChance()
    {
        return m_Value;
    }
}

public class CSpeedOption : CItemSubOptionBase
{
    public CSpeedOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.SPEED;
    }

    public override float GetSpeed()
    {
        return m_Value;
    }
}

public class CDamageOption : CItemSubOptionBase
{
    public CDamageOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.DAMAGE;
    }

    public override float GetDamage()
    {
        return m_Value;
    }
}


/// <summary>
/// Maps to DEFENCE and answers through GetDefence.
/// </summary>
public class CDefencOptione : CItemSubOptionBase
{
    public CDefencOptione(float value)
    {
        m_Value = value;
        m_Type = eItemOption.DEFENCE;
    }

    public override float GetDefence()
    {
        return m_Value;
    }
}

public class CAgilityOption : CItemSubOptionBase
{
    public CAgilityOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.AGILITY;
    }

    public override float GetAgility()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to CRIDAMAGE, kept apart from CRICHANCE, which CCriChanceOption covers.
/// </summary>
public class CCriDamageOption : CItemSubOptionBase
{
    public CCriDamageOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.CRIDAMAGE;
    }

    public override float GetCriDamage()
    {
        return m_Value;
    }
}

public class CPowerOption : CItemSubOptionBase
{
    public CPowerOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.POWER;
    }

    public override float GetPower()
    {
        return m_Value;
    }
}

public class CStrongOption : CItemSubOptionBase
{
    public CStrongOption(float value)
    {
        m_Value = value;
        m_Type = eItemOption.STRONG;
    }

    public override float GetStrong()
    {
        return m_Value;
    }
}


/// <summary>
/// Maps to DEFENCERATE and answers through GetDefenceRate, separate from the flat DEFENCE option.
/// </summary>
public class CDefenceRage : CItemSubOptionBase
{
    public CDefenceRage(float value)
    {
        m_Value = value;
        m_Type = eItemOption.DEFENCERATE;
    }

    public override float GetDefenceRate()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to DAMAGERATE and answers through GetDamageRate, separate from the flat DAMAGE option.
/// </summary>
public class CDamageRate : CItemSubOptionBase
{
    public CDamageRate(float value)
    {
        m_Value = value;
        m_Type = eItemOption.DAMAGERATE;
    }

    public override float GetDamageRate()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to GOLDSTEAL and answers through GetGoldSteal.
/// </summary>
public class CGoldSteal : CItemSubOptionBase
{
    public CGoldSteal(float value)
    {
        m_Value = value;
        m_Type = eItemOption.GOLDSTEAL;
    }

    public override float GetGoldSteal()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to GOLDCHANCE and answers through GetGoldChance.
/// </summary>
public class CGoldChange : CItemSubOptionBase
{
    public CGoldChange(float value)
    {
        m_Value = value;
        m_Type = eItemOption.GOLDCHANCE;
    }

    public override float GetGoldChance()
    {
        return m_Value;
    }
}

/// <summary>
/// Maps to HEALTHRATE, separate from the flat HEALTH option.
/// </summary>
public class CHealthRate : CItemSubOptionBase
{
    public CHealthRate(float value)
    {
        m_Value = value;
        m_Type = eItemOption.HEALTHRATE;
    }

    public override float GetHealthRate()
    {
        return m_Value;
    }
}
