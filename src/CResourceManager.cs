/*
 * Provides a lazily created, shared table of data sheets. On first access it reads a count and
 * then that many sheet names from "Datas/sheetnames", and creates one CDataExcel per name. It then
 * builds one CEquipData per gear type from the WEAPON, HEAD, ARMOR and SHIELD sheets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CResourceManager
{
    public static CResourceManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CResourceManager();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
	#region singletone
    private static CResourceManager m_Instance = null;
	#endregion
    Dictionary<string, CDataExcel> m_Datas = new Dictionary<string, CDataExcel>();
    /// <summary>
    /// Throws KeyNotFoundException for a sheet name that was not in the list.
    /// </summary>
    public CDataExcel this[string key]
    {
        get
        {
            return m_Datas[key];
        }
    }

    CEquipData[] m_EquipData = new CEquipData[(int)CGearInfo.eGearType.GEAR_TYPE_END];
    public CEquipData this[CGearInfo.eGearType type]
    {
        get
        {
            return m_EquipData[(int)type];
        }
    }

    public void Init()
    {
        CFile file = new CFile("Datas/sheetnames");
        BinaryReader reader = file.File;
        int iCount = reader.ReadInt32();
        for (int i = 0; i < iCount; ++i)
        {
            string s = reader.ReadString();
            m_Datas[s] = new CDataExcel(s);
        }

        // Names map by position to the eGearType values, so GEAR_TYPE_END must be at most 4, and
        // each of these sheets must be listed.
        string[] check = { "WEAPON", "HEAD", "ARMOR", "SHIELD" };
        for (int i = 0; i < (int)CGearInfo.eGearType.GEAR_TYPE_END; ++i)
        {
            m_EquipData[i] = new CEquipData();
            m_EquipData[i].Init(m_Datas[check[i]]);
        }
    }
}
