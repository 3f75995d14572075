/*
 * Wraps a particle effect that is reused rather than destroyed. When idle it is parked at a far
 * negative x. The Create and Play methods move it into place and replay it, and Stop parks it
 * again. A coroutine started by name, EndCallback, waits one main duration after a play, then
 * stops the effect and runs a stored callback. Start and the Init variants set the sorting layer
 * and GameObject layer on every child renderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class CHeroParticle : MonoBehaviour
{
    /// <summary>
    /// The callback is kept after it runs, so it fires again at the end of every later timed play
    /// until another call replaces it.
    /// </summary>
    [HideInInspector] System.Action m_ParticleEndCallback = null;

    ParticleSystem m_ParticleSystem = null;
    Vector2 m_CurPos;

    public string m_SortLayerName = "effect";
    public string m_LayerName = "effect";
    
    public Vector2 Pos
    {
        set { m_CurPos = value; }
    }

    public void InitWithLayer(string layer)
    {
        Renderer[] ren = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < ren.Length; i++)
        {
            ren[i].sortingLayerName = layer;
            ren[i].gameObject.layer = LayerMask.NameToLayer(layer);
        }
        m_ParticleSystem = GetComponent<ParticleSystem>();
        
    }

    public void Init()
    {
        Renderer[] ren = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < ren.Length; i++)
        {
            ren[i].sortingLayerName = "heroeff";
            ren[i].gameObject.layer = LayerMask.NameToLayer("effect");
        }
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    void Start()
    {
        Renderer[] ren = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < ren.Length; i++)
        {
            ren[i].sortingLayerName = m_SortLayerName;
            ren[i].gameObject.layer = LayerMask.NameToLayer(m_LayerName);
        }
        m_ParticleSystem = GetComponent<ParticleSystem>();

        // Starts parked at x = -10000 until a Create or PlayAt call moves it into place.
        this.transform.localPosition = new Vector3(-10000, 0);
    }

    public void Stop()
    {
        try
        {
            // Stops child systems too. Any exception is logged with the object's name, and the
            // move below still happens.
            m_ParticleSystem.Stop(true);
        }
        catch
        {
            Debug.Log(name);
        }
        // Only x changes, so the y from the last Create is kept for a later Create(float, bool).
        m_CurPos.x = -8000;
        this.transform.localPosition = m_CurPos;
    }

    public void Create(Vector2 pos)
    {
        m_CurPos = pos;
        this.transform.localPosition = m_CurPos;
        
        this.Play();
    }

    public void Create(float posx, bool bIsLeft)
    {
        if (bIsLeft)
        {
            // Facing left is a 180-degree turn about Y, which mirrors the effect horizontally.
            this.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            this.transform.eulerAngles = Vector2.zero;
        }

        m_CurPos.x = posx;
        this.transform.localPosition = m_CurPos;

        this.Play();
    }

    public void Create(Vector2 pos, bool bIsLeft)
    {
        if (bIsLeft)
        {
            this.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            this.transform.eulerAngles = Vector2.zero;
        }

        m_CurPos = pos;
        this.transform.localPosition = m_CurPos;

        this.Play();
    }
   
    public void PlayAtXZero(System.Action callback = null)
    {
        m_ParticleEndCallback = callback;

        m_ParticleSystem.Play(true);
        m_CurPos.x = 0;
        this.transform.localPosition = m_CurPos;
        if (m_ParticleSystem.main.loop == false)
        {
            // A coroutine started by name can only be stopped by that name, which is why both
            // calls pass the string. A looping system gets no end timer here and runs until Stop.
            StopCoroutine("EndCallback");
            StartCoroutine("EndCallback");
        }
    }

    public void PlayAtZero()
    {
        m_ParticleSystem.Play(true);
        m_CurPos = Vector2.zero;
        this.transform.localPosition = m_CurPos;
        if (m_ParticleSystem.main.loop == false)
        {
            StopCoroutine("EndCallback");
            StartCoroutine("EndCallback");
        }
    }

    /// <summary>
    /// Sets the callback and plays but starts no end timer, so the callback runs only when a later
    /// timed play finishes.
    /// </summary>
    public void Play(System.Action callback)
    {
        m_ParticleEndCallback = callback;
        m_ParticleSystem.Play(true);
    }

    public void Play()
    {
        if (m_ParticleSystem == null)
        {
            m_ParticleSystem = GetComponent<ParticleSystem>();
        }
        m_ParticleSystem.Play(true);
        // Starts even for looping systems, which then stop after one main.duration; an earlier
        // play's wait is dropped, so only the last play ends the effect.
        StopCoroutine("EndCallback");
        StartCoroutine("EndCallback");
    }

    IEnumerator EndCallback()
    {
        // WaitForSeconds uses scaled time, so the wait stretches when Time.timeScale is below 1.
        yield return new WaitForSeconds(m_ParticleSystem.main.duration);
        Stop();
        if (m_ParticleEndCallback != null)
        {
            m_ParticleEndCallback();
        }
    }
}
