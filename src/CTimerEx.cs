using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Wall-clock countdown built on CUtile.GetCurTicks. It is ready when not running, or once the set
/// hours, minutes and seconds have passed.
/// </summary>
public class CTimerEX
{
    //타이머가 정지 상태 인지 확인함.
    private bool m_bIsPlaying;

    #region s: stopwatch_variable
    int m_Sec;
    int m_Hour;
    public long m_StartTime;
    int m_Min = 5;
    #endregion

    #region property//여기에 scene에 전달할 props들을 선언
    public bool isReady
    {
        // Reading isReady has a side effect: it stops the timer when time is up.
        get
        {
            //작동중이 아니라면 return true
            if (!m_bIsPlaying)
                return true;

            //현재 틱에서 시작시간 틱 빼기
            long elaspedTicks = CUtile.GetCurTicks() - m_StartTime;

            long SetupTicks = CUtile.GetTicks(m_Hour, m_Min, m_Sec);

            //타이머 종료조건
            if(elaspedTicks >= SetupTicks)
            {
                m_bIsPlaying = false;
                return true;
            }
            else if(elaspedTicks < 0)
            {
                // A negative elapsed time also ends the timer, so it cannot wait forever. This
                // happens when a new month starts, because GetCurTicks counts from the day of the
                // month.
                m_bIsPlaying = false;
                return true;
            }

            return false;
        }
        set
        {
            // Setting true stops the timer. Setting false marks it running without resetting
            // m_StartTime.
            m_bIsPlaying = !value;
        }
    }
    #endregion

    #region function
    
    public void Visible(bool bIsVisible)
    {
    }

    public void Init(int hour = 0, int min = 10, int sec = 0)
    {
        m_Hour = hour;
        m_Min = min;
        m_Sec = sec;
        Visible(isReady);
    }
    //10분을 기본으로 함
    public void Init(GameObject obj, int hour = 0, int min = 10, int sec = 0)
    {
        m_Hour = hour;
        m_Min = min;
        m_Sec = sec;

        Visible(isReady);
    }

    public void Start(int hour = 0, int min = 5, int sec = 0)
    {
        m_Hour = hour;
        m_Min = min;
        m_Sec = sec;

        m_StartTime = CUtile.GetCurTicks();
        m_bIsPlaying = true;

        Visible(false);
    }



    /// <summary>
    /// Only the running flag and start ticks are written. Hour, minute and second must be set again
    /// through Init after Load.
    /// </summary>
    public void Save(BinaryWriter fp)
    {
        fp.Write(m_bIsPlaying);
        fp.Write(m_StartTime);
    }

    /// <summary>
    /// Loads the specified fp.
    /// </summary>
    /// <param name="fp">The binary reader.</param>
    public void Load(BinaryReader fp)
    {
        // Reads in the same order Save writes: the bool, then the Int64.
        m_bIsPlaying = fp.ReadBoolean();
        m_StartTime = fp.ReadInt64();
    }

    /// <summary>
    /// Timer틱이 작동할때마다 체크하는 루틴.
    /// 타이머가 종료됬는지 계속 체크해야 하므로 
    /// scene의 update 부분에서 계속 call되줘야 한다.
    /// </summary>
    public void Tick()
    {
        //타이머가 재생중이 아니면 틱처리를 하지 않음.
        if (!m_bIsPlaying)
            return;

        //timer체크하는 루틴은 계속 call 되도 됨.

        //현재 틱에서 시작시간 틱 빼기
        long elaspedTicks = CUtile.GetCurTicks() - m_StartTime;

        long SetupTicks = CUtile.GetTicks(m_Hour, m_Min, m_Sec);

        //타이머 종료조건
        if (elaspedTicks >= SetupTicks || elaspedTicks < 0)
        {
            m_bIsPlaying = false;
            Visible(true);
        }
    }

    private string GetTimeStrByTimeSpan(TimeSpan time)
    {
        string res = string.Empty;

        string strMin = string.Empty;
        string strSec = string.Empty;
        string strHour = string.Empty;

        //hour
        if (time.Hours < 10)
            strHour = "0";

        strHour += time.Hours;

        //minute
        if (time.Minutes < 10)
            strMin = "0";

        strMin += time.Minutes;

        //sec
        if (time.Seconds < 10)
            strSec = "0";

        strSec += time.Seconds;

        // Hours are left out when zero: 0h 5m 7s gives "05 : 07", and 1h 5m 7s gives "01 : 05 :
        // 07". Days are never shown.
        if (0 == time.Hours)
            res = res + strMin + " : " + strSec;
        else
            res = res + strHour + " : " + strMin + " : " + strSec;

        return res;
    }
    #endregion
}
