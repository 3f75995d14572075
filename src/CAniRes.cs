/*
 * Loads every sprite under one Resources path into a dictionary keyed by sprite name, and keeps a
 * reference count that is one after construction. Close lowers the count and reports when the
 * resource may be released.
 */
using System.Collections.Generic;
using UnityEngine;

public class CAniRes
{
    public Dictionary<string, Sprite> m_Items = new Dictionary<string, Sprite>();
    public int m_RefCnt;
    private bool m_bIsRemoveChangeMap;

    public CAniRes(string resPath, bool removeMapChange)
    {
        if (m_RefCnt < 0)
        {
            m_RefCnt = 0;
        }
        m_bIsRemoveChangeMap = removeMapChange;
        Sprite[] spriteArray = Resources.LoadAll<Sprite>(resPath);
        for (int i = 0; i < spriteArray.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so sprite names under the path must be
            // unique.
            m_Items.Add(spriteArray[i].name, spriteArray[i]);
        }
        m_RefCnt++;
    }

    public bool bIsRemoveChangeMap
    {
        get
        {
            return m_bIsRemoveChangeMap;
        }
    }

    public Sprite this[string resName]
    {
        get
        {
            return m_Items[resName];
        }
    }


    public bool Close()
    {
        m_RefCnt--;
        if (!m_bIsRemoveChangeMap)
        {
            return false;
        }
        // For example, a count of 1 drops to 0 on Close and returns true, but only when the
        // removal flag was set.
        return (m_RefCnt == 0);
    }
}
