/*
 * Pairs a callback with one frame number: Tick runs the callback and returns true only when it is
 * given exactly that frame, and returns false otherwise.
 */
using UnityEngine;
using System;

public class CDelegateForCallInAniPlay
{
    public int Frame;
    System.Action m_Callback;

    public CDelegateForCallInAniPlay(int frame, System.Action callback)
    {
        Frame = frame;
        m_Callback = callback;
    }

    public bool Tick(int frame)
    {
        if (frame != Frame)
        {
            return false;
        }
        if (m_Callback != null)
        {
            m_Callback();
        }

        return true;
    }
}
