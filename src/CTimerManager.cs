/*
 * Runs delayed callbacks on a fixed pool of 30 timer slots that Init creates. Add takes the first
 * free slot from the open list, starts its timer and moves it to the closed list. Each frame,
 * Update polls the closed slots, fires those whose delay has passed, and returns them to the open
 * list. Init must run before Add, because the pool starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTimerManager : MonoBehaviour {

    public delegate void noReturnNoArg();

    private class CTimerInfo
    {
        private noReturnNoArg m_Function;
        private CTimer m_Timer = new CTimer();

        public void Start(float time, noReturnNoArg func)
        {
            m_Timer.Start(time);
            m_Function = func;
        }

        /// <summary>
        /// Returns true once the delay has elapsed. The timer is stopped and the callback is run
        /// once, after which the manager moves the slot back to the open list.
        /// </summary>
        public bool Update()
        {
            if (true == m_Timer.checkTimer())
            {                
                m_Timer.Stop();
                
                if (m_Function != null)
                {
                    m_Function();
                }
                
                return true;
            }

            return false;
        }

        public void Reset()
        {
            m_Timer.Stop();
            m_Function = null;
        }
    }

    private List<CTimerInfo> m_TimerList = new List<CTimerInfo>();
    private List<CTimerInfo> m_CloseTimer = new List<CTimerInfo>();
    private List<CTimerInfo> m_OpenTimer = new List<CTimerInfo>();

    private List<CTimerInfo> m_TInfoForRemove = new List<CTimerInfo>();

    public void Init()
    {
        for (int i = 0; i < 30; ++i)
        {
            var new_timer = new CTimerInfo();
            m_TimerList.Add(new_timer);
        }

        Reset();
    }

    private void Reset()
    {
        m_CloseTimer = new List<CTimerInfo>();
        m_OpenTimer = new List<CTimerInfo>();

        for(int i = 0; i < m_TimerList.Count; ++i )
        {
            m_OpenTimer.Add(m_TimerList[i]);
            m_TimerList[i].Reset();
        }
    }

    public void Add(float time, noReturnNoArg arg)
    {
        // When every slot is busy, the request is dropped and its callback never runs.
        if (m_OpenTimer.Count == 0)
        {
            return;
        }

        var timer_info = m_OpenTimer[0];
            timer_info.Start(time, arg);
        m_CloseTimer.Add(timer_info);
        m_OpenTimer.Remove(timer_info);
    }

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Finished slots are gathered first and moved afterwards, so removals do not shift indices
        // during the loop over m_CloseTimer.
        m_TInfoForRemove.Clear();

        for(int i = 0; i < m_CloseTimer.Count; ++i)
        {
            if (true == m_CloseTimer[i].Update())
            {
                m_TInfoForRemove.Add(m_CloseTimer[i]);
            }
        }

        for (int i = 0; i < m_TInfoForRemove.Count; ++i)
        {
            m_OpenTimer.Add(m_TInfoForRemove[i]);
            m_CloseTimer.Remove(m_TInfoForRemove[i]);
        }
	}
}
