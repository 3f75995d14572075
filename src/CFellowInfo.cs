/*
 * Describes one fellow through a type, an equipped flag and the behaviour object built for that
 * type. A fellow is created either fresh from a type with a random index or from a save stream. In
 * both cases SetOption maps the type to its option class. Save writes the CInfoBase fields, then
 * the type byte and the equipped flag, which is the order the stream constructor reads back.
 */
using UnityEngine;
using System.IO;
public class CFellowInfo : CInfoBase
{
    private CFellowSubOption.eType m_Type;
    public bool m_bIsEquiped;

    public CFellowSubOption m_Option = null;

    public CFellowInfo(CFellowSubOption.eType type)
    {
        m_Type = type;
        // Random.Range with ints excludes the upper bound, so the index falls between 0 and 42.
        m_Idx = Random.Range(0, 43);
        SetOption();
    }

    public CFellowInfo(BinaryReader fp)
    {
        // Reads the CInfoBase prefix, an int32 index and a lock flag, before this class's two
        // fields.
        base.Load(fp);

        m_Type = (CFellowSubOption.eType)fp.ReadByte();
        m_bIsEquiped = fp.ReadBoolean();
        SetOption();
    }

    public void SetOption()
    {
        // A type with no case here leaves m_Option unchanged, which is null for a new object.
        switch (m_Type)
        {
            case CFellowSubOption.eType.BLOODSUCKING:
                m_Option = new CFellowBloodSucking();
                break;
            case CFellowSubOption.eType.GOLDSTEAL:
                m_Option = new CFellowGoldSteal();
                break;
            case CFellowSubOption.eType.SUPERCRITICAL:
                m_Option = new CFellowSuperCritical();
                break;
            case CFellowSubOption.eType.SHOWALLBOX:
                m_Option = new CFellowShowAllBox();
                break;
            case CFellowSubOption.eType.BOXUNIQUE:
                m_Option = new CFellowBoxUnique();
                break;
            case CFellowSubOption.eType.AUTOCHANGE:
                m_Option = new CFellowAutoChange();
                break;
            case CFellowSubOption.eType.SHAREDAMAGE:
                m_Option = new CFellowShareDamage();
                break;
            case CFellowSubOption.eType.ANGEL:
                m_Option = new CFellowAngel();
                break;
            case CFellowSubOption.eType.ANGELCHANGE:
                m_Option = new CFellowAngelChange();
                break;
            case CFellowSubOption.eType.SUPERSPEED:
                m_Option = new CFellowSuperSpeed();
                break;
            case CFellowSubOption.eType.SUPERALLCRITICAL:
                m_Option = new CFellowSuperAllCirtical();
                break;
        }
    }

    public override void Save(BinaryWriter fp)
    {
        base.Save(fp);

        fp.Write((byte)m_Type);
        fp.Write(m_bIsEquiped);
    }
}
