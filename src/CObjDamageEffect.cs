/*
 * Per-object hit feedback driven by its owner's CObjectBase animation. SetPause freezes the
 * animation for a given time and SetDamageEffectColor tints it red. Tick, which the owner must
 * call each frame, counts both timers down and resumes the animation, or restores white after 0.2
 * s.
 */
using UnityEngine;

public class CObjDamageEffect
{
    CObjectBase m_Parent;
    bool m_bIsDamageEffectColorShow;
    float m_TimerForCheckDamageEffectDelete;
    float m_PauseTime;

    public CObjDamageEffect(CObjectBase obj)
    {
        m_Parent = obj;
    }

    public void SetPause(float time)
    {
        m_PauseTime = time;
        m_Parent.m_Anim.Pause();
    }

    public  void Tick()
    {
        // A pause time of zero means no pause is running. On expiry the time is clamped back to
        // exactly zero so this check stays off.
        if (m_PauseTime != 0)
        {
            m_PauseTime -=  Time.deltaTime;

            if (m_PauseTime <= 0)
            {
                m_PauseTime = 0;
                m_Parent.m_Anim.Resume();
            }
        }

        if (m_bIsDamageEffectColorShow)
        {
            m_TimerForCheckDamageEffectDelete += Time.deltaTime;
            if (m_TimerForCheckDamageEffectDelete > 0.2f)
                ClearDamageEffectColor();
        }
    }

    public virtual void SetDamageEffectColor()
    {
        m_Parent.m_Anim.SetColor((byte)255, 0, 0, 255);
        m_TimerForCheckDamageEffectDelete = 0f;
        m_bIsDamageEffectColorShow = true;
    }

    public void ClearDamageEffectColor()
    {
        m_bIsDamageEffectColorShow = false;
        m_Parent.m_Anim.SetColor((byte)255, 255, 255, 255);
        m_TimerForCheckDamageEffectDelete = 0f;
    }
}
