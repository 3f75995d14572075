/*
 * Models fellow perks as a base class whose virtual queries all return neutral values. Each
 * subclass sets m_Type in its constructor and overrides the query for its perk, so callers can ask
 * any perk every question and only the matching answer differs. CFellowSuperAllCirtical answers
 * true to two queries. Name and explanation text come from resource tables keyed by the type's
 * number.
 */
using UnityEngine;

public class CFellowSubOption
{
    public enum eType
    {
        BLOODSUCKING,
        GOLDSTEAL,
        SUPERCRITICAL,
        SHOWALLBOX,
        BOXUNIQUE,
        AUTOCHANGE,
        SHAREDAMAGE,
        ANGEL,
        ANGELCHANGE,
        SUPERSPEED,
        SUPERALLCRITICAL,
        MAX
    };

    /// <summary>
    /// Set by each subclass constructor; a plain CFellowSubOption keeps BLOODSUCKING, the enum's 0
    /// value.
    /// </summary>
    public eType m_Type;

    public CFellowSubOption()
    {

    }

    public string GetName()
    {
        // Name keys sit 70000 above the type number, so GOLDSTEAL, which is 1, looks up "70001" in
        // the equipname table.
        return CResourceManager.Instance["equipname"][((int)m_Type + 70000).ToString()];
    }

    public string GetExplain()
    {
        // Explanation keys append the type number, so SHOWALLBOX gives "fellow_3".
        return CResourceManager.Instance["uistring"]["fellow_" + (int)m_Type];
    }

    public virtual float GetBloodSucking()
    {
        return 0;
    }

    public virtual float GetGoldSteal()
    {
        return 0;
    }

    public virtual bool GetCritical()
    {
        return false;
    }

    public virtual bool GetShowBox()
    {
        return false;
    }

    public virtual bool GetBoxMakeUnique()
    {
        return false;
    }

    public virtual bool GetAutoChange()
    {
        return false;
    }

    public virtual bool GetShareDamage()
    {
        return false;
    }

    public virtual bool GetAngel()
    {
        return false;
    }

    public virtual bool GetAngelChange()
    {
        return false;
    }

    public virtual bool GetSuperSpeed()
    {
        return false;
    }

    public virtual bool GetHeroCritical()
    {
        return false;
    }

}

public class CFellowBloodSucking : CFellowSubOption
{
    public CFellowBloodSucking()
    {
        m_Type = eType.BLOODSUCKING;
    }

    /// <summary>
    /// Fixed amount; the constructor takes no value, so every blood-sucking fellow gives 2.
    /// </summary>
    public override float GetBloodSucking()
    {
        return 2;
    }
}

public class CFellowGoldSteal : CFellowSubOption
{
    public CFellowGoldSteal()
    {
        m_Type = eType.GOLDSTEAL;
    }

    public override float GetGoldSteal()
    {
        // Fixed at 5 for every instance.
        return 5;
    }
}


public class CFellowSuperCritical : CFellowSubOption
{
    public CFellowSuperCritical()
    {
        m_Type = eType.SUPERCRITICAL;
    }

    public override bool GetCritical()
    {
        // Only the general critical query is answered; GetHeroCritical stays false.
        return true;
    }
}

public class CFellowShowAllBox : CFellowSubOption
{
    public CFellowShowAllBox()
    {
        m_Type = eType.SHOWALLBOX;
    }

    public override bool GetShowBox()
    {
        return true;
    }
}


public class CFellowBoxUnique : CFellowSubOption
{
    public CFellowBoxUnique()
    {
        m_Type = eType.BOXUNIQUE;
    }

    public override bool GetBoxMakeUnique()
    {
        return true;
    }
}

public class CFellowAutoChange : CFellowSubOption
{
    public CFellowAutoChange()
    {
        m_Type = eType.AUTOCHANGE;
    }

    public override bool GetAutoChange()
    {
        return true;
    }
}

public class CFellowShareDamage : CFellowSubOption
{
    public CFellowShareDamage()
    {
        m_Type = eType.SHAREDAMAGE;
    }

    public override bool GetShareDamage()
    {
        return true;
    }
}

public class CFellowAngel : CFellowSubOption
{
    public CFellowAngel()
    {
        m_Type = eType.ANGEL;
    }

    public override bool GetAngel()
    {
        return true;
    }
}

public class CFellowAngelChange : CFellowSubOption
{
    public CFellowAngelChange()
    {
        m_Type = eType.ANGELCHANGE;
    }

    public override bool GetAngelChange()
    {
        return true;
    }
}

public class CFellowSuperSpeed : CFellowSubOption
{
    public CFellowSuperSpeed()
    {
        m_Type = eType.SUPERSPEED;
    }

    public override bool GetSuperSpeed()
    {
        return true;
    }
}

/// <summary>
/// Sets SUPERALLCRITICAL and reports true for both the hero critical and the general critical
/// query.
/// </summary>
public class CFellowSuperAllCirtical : CFellowSubOption
{
    public CFellowSuperAllCirtical()
    {
        m_Type = eType.SUPERALLCRITICAL;
    }

    public override bool GetHeroCritical()
    {
        return true;
    }

    public override bool GetCritical()
    {
        return true;
    }
}
