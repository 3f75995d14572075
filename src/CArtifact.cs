/*
 * Models artifacts. CArtifactBase holds the type, level, lock flag and optional sub-option, writes
 * them to a binary save and builds localized name and effect strings. Each subclass sets its type
 * in its constructor and overrides one stat getter that scales with level. GetAmount reports that
 * stat so GetString can show it without knowing the subclass, and the remaining stat getters stay
 * at 0.
 */
using UnityEngine;
using System.IO;

public class CArtifactBase
{
    public enum eArtifactType
    {
        RING,//반지
        GAUNTLET,//장갑
        MUGCUP,//머그컵
        BELT,//벨트
        SCALE,//비늘
        BOOTS,//신발
        ARROWHEAD,//화살촉
        PICKAX,//곡괭이
        CLOVER,//네잎클로버
        WHEEL,//룰렛
        SWORD,//검
        TIMER,//시계
        MAX
    }

    /// <summary>
    /// Save narrows this to one byte.
    /// </summary>
    public eArtifactType m_Type;

    /// <summary>
    /// Starts at 1; CArtifactItem treats level 5 as the top, hiding upgrade and allowing evolution
    /// there.
    /// </summary>
    public int m_Level = 1;

    /// <summary>
    /// When set, CArtifactItem disables selling and hides the evolution button.
    /// </summary>
    public bool m_bIsLocked;

    /// <summary>
    /// Null until SetEvolution runs; Save writes a flag saying whether the option's fields follow.
    /// </summary>
    public CArtifactSubOption m_Option;

    public virtual int GetAmount()
    {
        return 0;
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the type is any value below MAX. No
    /// value is passed, so the sub-option's constructor rolls its own amount. Any existing option
    /// is replaced.
    /// </summary>
    public void SetEvolution()
    {
        m_Option = CArtifactSubOption.Create((CArtifactSubOption.eType)Random.Range(0, (int)CArtifactSubOption.eType.MAX));
    }



    /// <summary>
    /// Layout: type as a byte, level as int32, lock as bool, an int32 presence flag, then the
    /// option's int32 type and int32 value. The two option fields use the same order as
    /// CArtifactSubOption.Save.
    /// </summary>
    public void Save(BinaryWriter fp)
    {
        fp.Write((byte)m_Type);
        fp.Write(m_Level);
        fp.Write(m_bIsLocked);//잠김여부
        if (m_Option == null)
        {
            fp.Write(0);// write 0 : not have subOption
        }
        else
        {
            fp.Write(1);// write 1 : having subOption
            fp.Write((int)m_Option.m_Type);
            fp.Write(m_Option.m_Value);
        }
    }

    public string GetString()
    {
        // Boots show a plain integer. Pickax and clover use fixed-point with the culture's default
        // decimals, so level 3 reads 3.00% in most cultures. Every other type shows an integer
        // percentage. The label is looked up under the type name plus _explain.
        if (m_Type == eArtifactType.BOOTS)
            return string.Format("<color=#878ca6>" + CResourceManager.Instance["uistring"][m_Type.ToString() + "_explain"] + "</color><color=white> {0:D}</color>", GetAmount());
        else if (m_Type == eArtifactType.PICKAX || m_Type == eArtifactType.CLOVER)
            return string.Format("<color=#878ca6>" + CResourceManager.Instance["uistring"][m_Type.ToString() + "_explain"] + "</color><color=white> {0:F}%</color>", GetAmount());
        return string.Format("<color=#878ca6>" + CResourceManager.Instance["uistring"][m_Type.ToString() + "_explain"] + "</color><color=white> {0:D}%</color>", GetAmount());
    }

    public string GetName()
    {
        // Localized name keyed by the enum name, such as SWORD.
        return CResourceManager.Instance["uistring"][m_Type.ToString()];
    }

    public virtual int GetPotion()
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
    public virtual int GetHp()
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
    public virtual int GetCriDamage()
    {
        return 0;
    }
    public virtual float GetFindBoxBox()
    {
        return 0;
    }
    public virtual float GetBoxUnique()
    {
        return 0;
    }
    public virtual int GetGold()
    {
        return 0;
    }
    public virtual int GetDamage()
    {
        return 0;
    }
    public virtual int GetTagTime()
    {
        return 0;
    }
}

public class CArtifactSword : CArtifactBase
{
    public CArtifactSword(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.SWORD;
    }
    public override int GetAmount()
    {
        return GetDamage();
    }

    /// <summary>
    /// Five per level: level 3 gives 15.
    /// </summary>
    public override int GetDamage()
    {
        return m_Level * 5;
    }
}

public class CArtifactTimer : CArtifactBase
{
    public CArtifactTimer(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.TIMER;
    }

    public override int GetAmount()
    {
        return GetTagTime();
    }

    /// <summary>
    /// Five per level: level 2 gives 10.
    /// </summary>
    public override int GetTagTime()
    {
        return m_Level * 5;
    }
}

public class CArtifactWheel : CArtifactBase
{
    public CArtifactWheel(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.WHEEL;
    }

    public override int GetAmount()
    {
        return GetGold();
    }

    /// <summary>
    /// Ten per level: level 4 gives 40.
    /// </summary>
    public override int GetGold()
    {
        return m_Level * 10;
    }
}

public class CArtifactClover : CArtifactBase
{
    public CArtifactClover(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.CLOVER;
    }

    /// <summary>
    /// Returns the level itself, which GetString shows as a fixed-point percentage: level 2 reads
    /// 2.00%.
    /// </summary>
    public override int GetAmount()
    {
        return m_Level;
    }

    public override float GetBoxUnique()
    {
        return (m_Level);
    }
}


public class CArtifactPickax : CArtifactBase
{
    public CArtifactPickax(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.PICKAX;
    }

    /// <summary>
    /// Returns the level itself, shown by GetString as a fixed-point percentage, like the clover.
    /// </summary>
    public override int GetAmount()
    {
        return m_Level;
    }

    public override float GetFindBoxBox()
    {
        return m_Level;
    }
}
public class CArtifactArrow : CArtifactBase
{
    public CArtifactArrow(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.ARROWHEAD;
    }
    public override int GetAmount()
    {
        return GetCriDamage();
    }

    /// <summary>
    /// Twenty per level: level 2 gives 40.
    /// </summary>
    public override int GetCriDamage()
    {
        return m_Level * 20;
    }
}

public class CArtifactBoots : CArtifactBase
{
    public CArtifactBoots(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.BOOTS;
    }
    public override int GetAmount()
    {
        return GetMoveSpeed();
    }

    /// <summary>
    /// Five per level; GetString shows this one without a percent sign.
    /// </summary>
    public override int GetMoveSpeed()
    {
        return m_Level * 5;
    }
}
public class CArtifactScale : CArtifactBase
{
    public CArtifactScale(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.SCALE;
    }
    public override int GetAmount()
    {
        return GetDefence();
    }

    /// <summary>
    /// Five per level: level 5 gives 25.
    /// </summary>
    public override int GetDefence()
    {
        return m_Level * 5;
    }
}
public class CArtifactBelt : CArtifactBase
{
    public CArtifactBelt(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.BELT;
    }
    public override int GetAmount()
    {
        return GetHp();
    }

    /// <summary>
    /// Five per level: level 4 gives 20.
    /// </summary>
    public override int GetHp()
    {
        return m_Level * 5;
    }
}
public class CArtifactMugCup : CArtifactBase
{
    public CArtifactMugCup(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.MUGCUP;
    }
    public override int GetAmount()
    {
        return GetPower();
    }

    /// <summary>
    /// Five per level: level 1 gives 5.
    /// </summary>
    public override int GetPower()
    {
        return (m_Level * 5);
    }
}
public class CArtifactGauntlet : CArtifactBase
{
    public CArtifactGauntlet(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.GAUNTLET;
    }
    public override int GetAmount()
    {
        return GetStrong();
    }

    /// <summary>
    /// Five per level: level 3 gives 15.
    /// </summary>
    public override int GetStrong()
    {
        return m_Level * 5;
    }
}
public class CArtifactRing : CArtifactBase
{
    public CArtifactRing(int level = 1)
    {
        m_Level = level;
        m_Type = eArtifactType.RING;
    }
    public override int GetAmount()
    {
        return GetPotion();
    }

    /// <summary>
    /// One per level, so the amount equals the level.
    /// </summary>
    public override int GetPotion()
    {
        return m_Level * 1;
    }
}
