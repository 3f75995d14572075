/*
 * Loads one named animation clip from a binary stream and passes calls on to its clip data. The
 * constructor reads the name and the key-frame count, then hands the same reader to m_Item to load
 * the rest, so the read order fixes the stream layout. Color, alpha, order, effect, costume and
 * per-frame updates go to each entry of m_Items, while visibility goes only to m_Item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CAniClip 
{
    string name = "test";

    public int m_MaxKeyFrameCnt;

    public bool m_bIsShadow;
    public System.Action<string> m_AniEndDelegate;
    public System.Action<GameObject> m_AniEndCallback;

    public CAniClipData m_Item = new CAniClipData();
    public List<CAniClipData> m_Items = new List<CAniClipData>();

    public CAniClip(Transform parent, BinaryReader fp, CAniClipManager root)
    {
        // Reads must stay in this order: a string name, then an Int32 count, then whatever
        // m_Item.Load consumes; reordering them misaligns the stream.
        name = fp.ReadString();
        m_MaxKeyFrameCnt = fp.ReadInt32();


        m_Item.Load(parent, fp, root, this);
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    /// <summary>
    /// Returns the count read in the constructor.
    /// </summary>
    public int KeyFrameLentght
    {
        get
        {
            return m_MaxKeyFrameCnt; 
        }
    }


    public void InitFrameAndChild()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].InitFrameAndChild();
        }
    }

    public void SetColor()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetColor();
        }
    }

    public void SetAlpha(float alpha)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetAlpha(alpha);
        }
    }

    public void SetOrder(int idx)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetOrder(idx);
        }
    }
   
    public void SetFxExceptPart(int partsIdx, CFxManager.eFxType fxType)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetFxExceptPart(partsIdx,fxType);
        }
    }

    public void SetFx(int partsIdx, CFxManager.eFxType fxType)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetFx(partsIdx, fxType);
        }
    }

    public void SetCostume(int partsIdx, int idx)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetCostume(partsIdx,idx);
        }
    }

    public void Visible(bool bIsVisible)
    {
        m_Item.Visible(bIsVisible);
    }

    /// <summary>
    /// Passes the frame to every entry in m_Items; with an empty list nothing happens.
    /// </summary>
    public void Update(int frame)
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].Calculation_(frame);
        }
    }
}
