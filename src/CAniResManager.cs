/*
 * Caches CAniRes objects by resource path in one static dictionary. A repeated request returns the
 * cached object after raising its m_RefCnt. Destroy drops every entry whose bIsRemoveChangeMap
 * flag is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class CAniResManager
{
    public static Dictionary<string, CAniRes> m_Items = new Dictionary<string, CAniRes>();
    
    public CAniResManager()
    {

    }

    public static CAniRes GetSpriteDic(string resPath, bool bIsRemoveChangeMap)
    {
        // A matching key is found by walking every entry rather than by a keyed lookup; the first
        // match is reused.
        foreach (var item in m_Items)
        {
            if (item.Key == resPath)
            {
                item.Value.m_RefCnt++;
                return item.Value;
            }
        }

        // A new entry is stored without changing its m_RefCnt here, and later requests for the
        // same path reuse it.
        var ret = new CAniRes(resPath, bIsRemoveChangeMap);
        m_Items.Add(resPath, ret);
        return ret;
    }

    public static void Destroy()
    {
        // Keys are gathered first because removing entries from a Dictionary while enumerating it
        // throws.
        List<string> items = new List<string>();
        foreach (var item in m_Items)
        {
            if(item.Value.bIsRemoveChangeMap)
            {
                items.Add(item.Key);
            }
        }
        for (int i = 0; i < items.Count; i++)
        {
            m_Items.Remove(items[i]);
        }
    }
}
