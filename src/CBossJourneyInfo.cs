/*
 * Holds one boss journey entry and writes or reads its five fields in a fixed binary order: int32,
 * bool, int64, int64, int32, which makes 25 bytes per record.
 */
using System.IO;
using UnityEngine;

public class CBossJourneyInfo
{
    public int m_Idx;
    public bool m_bIsOpened;
    public long m_Time;
    public long m_CurHp;
    public int m_Level;

    public long GetRemainTime()
    {
        if (m_Time == 0)
        {
            return 0;
        }
        return 0;
    }

    public void Save(BinaryWriter fp)
    {
        fp.Write(m_Idx);
        fp.Write(m_bIsOpened);
        fp.Write(m_Time);
        fp.Write(m_CurHp);
        fp.Write(m_Level);
    }

    public void Load(BinaryReader fp)
    {
        m_Idx = fp.ReadInt32();
        m_bIsOpened = fp.ReadBoolean();
        m_Time = fp.ReadInt64();
        m_CurHp = fp.ReadInt64();
        m_Level = fp.ReadInt32();
    }
}
