/*
 * CInfoBase holds the index and lock flag shared by saved items and writes them as an int32 and a
 * bool ahead of each subclass's own fields. CPetInfo adds equipped state, grade, upgrade count, an
 * effect type, a list of options and an optional evolution option.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
public class CInfoBase
{
    public int m_Idx = 1;
    public bool m_bIsLocked;

    public virtual void Save(BinaryWriter fp)
    {
        fp.Write(m_Idx);
        fp.Write(m_bIsLocked);
    }

    public virtual void Load(BinaryReader fp)
    {
        m_Idx = fp.ReadInt32();
        m_bIsLocked = fp.ReadBoolean();
    }
}

public class CPetInfo : CInfoBase
{
    public bool m_bIsEquiped;

    public CGameInfo.eGrade m_Grade = CGameInfo.eGrade.NORMAL;
    public List<CPetOptionBase> m_Options = new List<CPetOptionBase>();
    public CPetEvoOption m_SubOption = null;
    public int m_UpgradeCnt = 1;

    public CFxManager.eFxType m_FxType = CFxManager.eFxType.NONE;


    public void SetEvolution()
    {
        // Random.Range with ints excludes MAX, so every real evolution type can be picked, each
        // with value 0.
        m_SubOption =
            CPetEvoOption.Create((CPetEvoOption.eType)UnityEngine.Random.Range(0, (int)CPetEvoOption.eType.MAX), 0);
    }

    public override void Load(BinaryReader fp)
    {
        base.Load(fp);
        m_bIsEquiped = fp.ReadBoolean();
        m_Grade = (CGameInfo.eGrade)fp.ReadByte();
        m_UpgradeCnt = fp.ReadByte();
        // The effect type is written as a byte and read as a signed byte, so a value of -1 is
        // stored as 255 and read back as -1.
        m_FxType = (CFxManager.eFxType)fp.ReadSByte();

        int optionCnt = fp.ReadByte();
        for (int i = 0; i < optionCnt; i++)
        {
            int value = fp.ReadInt32();
            CPetOptionBase.ePetOption type = (CPetOptionBase.ePetOption)fp.ReadByte();
            // Each option record is an int32 value followed by a type byte. The option is created
            // with -1, and that value is then replaced by the saved one.
            var option = CPetOptionFactory.Create(type, -1);
            option.m_Value = value;
            m_Options.Add(option);
        }
    }

    public override void Save(BinaryWriter fp)
    {
        base.Save(fp);
        fp.Write(m_bIsEquiped);
        fp.Write((byte)m_Grade);
        fp.Write((byte)m_UpgradeCnt);
        fp.Write((byte)m_FxType);
        fp.Write((byte)m_Options.Count);
        for (int i = 0; i < m_Options.Count; i++)
        {
            m_Options[i].Save(fp);
        }

        if (m_SubOption == null)
        {
            fp.Write(0);
        }
        else
        {
            fp.Write(1);
            fp.Write((int)m_SubOption.m_Type);
            fp.Write(m_SubOption.m_Value);
        }
    }
}
