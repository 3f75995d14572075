/*
 * Represents one equipment piece: slot type, grade, level, upgrade count, equipped flag and a list
 * of sub-options. The grade constructor rolls sub-options through CItemOptionFactory, and the
 * stream constructor rebuilds them from saved value and type pairs. Save writes the same layout
 * that Load reads. Subclasses such as CRingInfo reach this layout through the parameterless
 * constructor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class CGearInfo : CInfoBase
{
    public enum eGearType
    {
        WEAPON,
        HEAD,
        ARMOR,
        SHIELD,
        RING,
        MAX,
        /// <summary>
        /// An alias of RING, so the last real slot is 4 while MAX is 5.
        /// </summary>
        GEAR_TYPE_END = RING,
    }

    public CGameInfo.eGrade m_Grade = CGameInfo.eGrade.NORMAL;


    public eGearType m_Type;

    public bool m_bIsEquiped;
    public int m_Level;

    public List<CItemSubOptionBase> m_SubOptions = new List<CItemSubOptionBase>();

    public int m_UpgradeCnt;

    public CGearInfo()
    {
    }

    public CGearInfo(BinaryReader fp)
    {
        this.Load(fp);
    }

    public CGearInfo(eGearType type, CGameInfo.eGrade grade, int level, int idx)
    {
        m_Type = type;
        m_Grade = grade;
        m_Idx = idx;
        // 옵션, 등급 설정하기
        m_Level = level;
        // 등급에 따라 옵션 개수는 매번 다르게 셋팅 하는 방식으로 하자

        if (grade == CGameInfo.eGrade.RARE)
        {
            // RARE rolls one sub-option, EPIC and UNIQUE roll two below, and any other grade gets
            // none.
            if (type == eGearType.WEAPON)
            {
                m_SubOptions.Add(CItemOptionFactory.CreateWeaponSecoudOption(level, grade));
            }
            else
            {
                m_SubOptions.Add(CItemOptionFactory.CreateArmorOption(grade, level,
                    type == eGearType.SHIELD, CItemSubOptionBase.eItemOption.NONE));
            }
        }
        else if (grade == CGameInfo.eGrade.EPIC || grade == CGameInfo.eGrade.UNIQUE)
        {
            if (type == eGearType.WEAPON)
            {
                m_SubOptions.Add(CItemOptionFactory.CreateWeaponFirstOption(level, grade));
                m_SubOptions.Add(CItemOptionFactory.CreateWeaponSecoudOption(level, grade));
            }
            else
            {
                var first =
                    CItemOptionFactory.CreateArmorOption(grade, level, type == eGearType.SHIELD,
                        CItemSubOptionBase.eItemOption.NONE);
                m_SubOptions.Add(first);
                // The second armor roll passes the first option's type where the first roll passed
                // NONE.
                m_SubOptions.Add(CItemOptionFactory.CreateArmorOption(grade, level, type == eGearType.SHIELD,
                    first.m_Type));
            }
        }
    }

    public override void Load(BinaryReader fp)
    {
        base.Load(fp);
        m_Type = (eGearType)fp.ReadByte();
        m_bIsEquiped = fp.ReadBoolean();
        m_Grade = (CGameInfo.eGrade)fp.ReadByte();
        // Level, upgrade count and option count take one byte each, and Save's byte casts keep
        // only the low 8 bits, so a level of 300 is read back as 44.
        m_Level = fp.ReadByte();
        m_UpgradeCnt = fp.ReadByte();

        int optionCnt = fp.ReadByte();
        // Each option record is a single-precision value followed by a type byte, so every
        // sub-option's Save must write them in that order. Options are appended to the existing
        // list rather than replacing it.
        for (int i = 0; i < optionCnt; i++)
        {
            float value = fp.ReadSingle();
            CItemSubOptionBase.eItemOption type = (CItemSubOptionBase.eItemOption)fp.ReadByte();

            var option = CItemOptionFactory.CreateByOptionType(type, value);
            m_SubOptions.Add(option);
        }
    }

    public override void Save(BinaryWriter fp)
    {
        base.Save(fp);
        fp.Write((byte)m_Type);
        fp.Write(m_bIsEquiped);
        fp.Write((byte)m_Grade);
        fp.Write((byte)m_Level);
        fp.Write((byte)m_UpgradeCnt);
        fp.Write((byte)m_SubOptions.Count);
        for (int i = 0; i < m_SubOptions.Count; i++)
        {
            m_SubOptions[i].Save(fp);
        }
    }

    public virtual int CostumeIdx
    {
        // Looks up the table named after the slot type, for example WEAPON, at the row keyed by
        // the index, and reads its idx column.
        get { return CResourceManager.Instance[m_Type.ToString()].ToInt(m_Idx.ToString(), "idx"); }
    }

    public string GetSubOptionStr()
    {
        // Joins option strings with commas and no trailing comma: options "a" and "b" give "a,b",
        // and an empty list gives an empty string.
        string subOptions = string.Empty;
        for (int i = 0; i < m_SubOptions.Count; i++)
        {
            subOptions += m_SubOptions[i].GetString();
            if (i < m_SubOptions.Count - 1)
            {
                subOptions += ",";
            }
        }

        return subOptions;
    }
}
