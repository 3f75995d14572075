/*
 * Converts each row of a loaded table into a CData holding its "idx" cell and one integer per
 * eSpell stat, reading columns named after the enum members. Init appends without clearing, so a
 * second call duplicates every entry.
 */
using System;
using System.Collections.Generic;
public class CEquipData : CDataLoadBase
{
    public enum eSpell
    {
        damage = 0,        //공격력
        critical,  //치명타 확률
        power,     //파워
        defence,       //방어력
        dodge,     //회피
        strong,	   //힘
        block,     //방패
        health,    //체력
        MAX
    }

public class CData
    {
        public int m_Idx;
        public int[] m_Seplls = new int[(int)eSpell.MAX];
    }

    public List<CData> m_DataList = new List<CData>();

       

    public CEquipData()
	{

	}

    public override void Init(CDataExcel dic)
    {
        foreach(KeyValuePair<string, Dictionary<string, string>> pair in dic.m_StringList)
        {
            CData data = new CData();
            data.m_Idx = Convert.ToInt32(pair.Value["idx"]);
            for(int i=0; i< (int)eSpell.MAX; i++)
            {
                // The column name comes from the enum; i equal to 3 reads the "defence" cell.
                data.m_Seplls[i] = Convert.ToInt32(pair.Value[((eSpell)i).ToString()]);
            }

            m_DataList.Add(data);
        }
    }


}
