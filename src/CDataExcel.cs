/*
 * Loads one binary table from the Datas folder and answers string and numeric lookups by row key
 * and column name. The file holds an int column count, that many column names, an int row count,
 * then each row's cells as strings. The first cell becomes the row key and the rest are stored
 * under their column names. Lookups return null or 0 when the table is empty or the row key is
 * absent, but a missing column name makes the dictionary throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CDataExcel
{
	public Dictionary<string, Dictionary<string, string>> m_StringList = new Dictionary<string, Dictionary<string, string>>();

    private Dictionary<string, CDataLoadBase> m_DataList = new Dictionary<string, CDataLoadBase>();	
	public CDataExcel(string fn)
	{
        CFile file = new CFile("Datas/" + fn);
        BinaryReader fp = file.File;

        int col = fp.ReadInt32();
        List<string> attributeList = new List<string>();
		for(int c = 0; c < col; c++)
		{
			string attribute = fp.ReadString();
            attributeList.Add(attribute);

        }

		// A table with rows needs at least one column, since each row's key is cell 0.
		int row = fp.ReadInt32();
        for(int r = 0; r<row; r++)
		{
            Dictionary<string, string> dataList = new Dictionary<string, string>();
			string[] dataString = new string[col];

            for (int c = 0; c < col; c++)
			{
                dataString[c] = fp.ReadString();
			}

            // A repeated row key replaces the earlier row. The inner dictionary is filled after it
            // is registered, which works because the same instance is stored. The first column's
            // name is never used as a key.
            m_StringList[dataString[0]] = dataList;

            //인덱스가1부터 시작하는 이유는 0은 첫값 id값이나 아이템네임과 같은 페러미터를 적어서 읽기 쉽게 구현한것임
            for (int c = 1; c < dataString.Length; c++)
                dataList[attributeList[c]] = dataString[c];
        }

        file.Close();
    }

    public void Add(string key, CDataLoadBase data)
    {
        // Registers a loader under a key, replacing any loader already there.
        m_DataList[key] = data;
    }

    public string this[string key]
    {
        get {
			if (m_StringList.Count <= 0)
				return null;

			if (!m_StringList.ContainsKey (key))
				return null;

			// The column is picked by the name of the current language setting.
			return m_StringList[key][CGameInfo.Instance.m_LanguageType.ToString()];
		}
    }

    public string this[string key, string value]
    {
        get {
			if (m_StringList.Count <= 0)
				return null;

			if (!m_StringList.ContainsKey (key))
				return null;

			return m_StringList[key][value];
		}
    }

    public int ToInt(string key, string value)
    {
        if (m_StringList.Count <= 0)
            return 0;

        if (!m_StringList.ContainsKey(key))
            return 0;

        return Convert.ToInt32(m_StringList[key][value]);
    }

    public float ToSingle(string key, string value)
    {
        if (m_StringList.Count <= 0)
            return 0;

        if (!m_StringList.ContainsKey(key))
            return 0;

        // Invariant culture makes a decimal point parse the same on every device locale.
        return Convert.ToSingle(m_StringList[key][value], System.Globalization.CultureInfo.InvariantCulture);
    }

    public double ToDouble(string key, string value)
    {
        if (m_StringList.Count <= 0)
            return 0;

        if (!m_StringList.ContainsKey(key))
            return 0;

        return Convert.ToDouble(m_StringList[key][value], System.Globalization.CultureInfo.InvariantCulture);
    }

    public double ToUInt32(string key, string value)
    {
        if (m_StringList.Count <= 0)
            return 0;

        if (!m_StringList.ContainsKey(key))
            return 0;

        // Parsed as an unsigned 32-bit integer, then returned widened to double.
        return Convert.ToUInt32(m_StringList[key][value]);
    }


}
