/*
 * Rings are gear pieces whose grade comes from the index: below 6 keeps the default, 6 to 9 is
 * RARE and 10 or more is EPIC, so index 7 gives RARE.
 */
using System.IO;

public class CRingInfo : CGearInfo
{
    public bool m_bIsShowCostume = true;

    public CRingInfo(int idx)
    {
        m_Idx = idx;

        m_Type = eGearType.RING;
        if (idx < 6)
        {
            //Common
        }
        else if (idx < 10)
        {
            m_Grade = CGameInfo.eGrade.RARE;
        }
        else
        {
            m_Grade = CGameInfo.eGrade.EPIC;
        }
    }

    public CRingInfo(BinaryReader fp, int version)
    {
        // The record starts with its own int32 index. Version 0 stores nothing more, version 1
        // adds the full gear record, and version 2 or later also adds the costume flag. Save
        // always writes the newest layout.
        m_Idx = fp.ReadInt32();

        m_Type = eGearType.RING;
        if (version > 0)
        {
            // The gear record holds the index a second time and overwrites m_Idx, matching Save,
            // which also writes it twice.
            base.Load(fp);
        }

        if (version > 1)
        {
            m_bIsShowCostume = fp.ReadBoolean();
        }


        // Recomputed after loading, so the stored grade is overridden for index 6 and up.
        if (m_Idx < 6)
        {
        }
        else if (m_Idx < 10)
        {
            m_Grade = CGameInfo.eGrade.RARE;
        }
        else
        {
            m_Grade = CGameInfo.eGrade.EPIC;
        }
    }

    public override void Save(BinaryWriter fp)
    {
        fp.Write(m_Idx);
        base.Save(fp);
        fp.Write(m_bIsShowCostume);
    }

    public override int CostumeIdx
    {
        get { return CResourceManager.Instance["ACCESORRY"].ToInt(m_Idx.ToString(), "setidx"); }
    }
}
