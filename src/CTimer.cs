using UnityEngine;

/// <summary>
/// Interval timer on Time.time. While playing, checkTimer returns true once per m_Spf seconds.
/// Pause stops it, either for a set delay or until Resume.
/// </summary>
public class CTimer
{
    private float m_StaticStartTime;

    public float m_StartTime;
    public float m_PauseTime;
    //일시정지 지속시간(0이면 무시).
    public float m_PauseDelay;
    private bool m_bIsPlaying;
    int m_Fps = 1;

    public float m_Spf = 1.0f;

    public CTimer()
    {

    }

    public CTimer(int time, bool bIsPlay = true)
    {
        Start(time);
        if (!bIsPlay)
            Stop();
    }

    public CTimer(float time, bool bIsPlay = true)
    {
        Start(time);
        if (!bIsPlay)
            Stop();
    }

    //현재 작동 상태를 체크한다. (타이머 작동여부)
    public bool bIsPlaying
    {
        get { return m_bIsPlaying; }
    }

    public void Start()
    {
        m_bIsPlaying = true;
        m_StartTime = Time.time;
        m_StaticStartTime = Time.time;
    }

    public void Start(int spf)
    {
        m_bIsPlaying = true;
        m_StartTime = Time.time;
        m_StaticStartTime = Time.time;
        // The int is taken as a rate per second: Start(30) gives m_Spf about 0.033 s and m_Fps 30.
        m_Spf = 1 / (float)spf;
        m_Fps = spf;
    }

    public void Start(float time)
    {
        m_bIsPlaying = true;
        m_StartTime = Time.time;
        m_StaticStartTime = Time.time;
        m_Spf = time;
        // The float is an interval in seconds: Start(0.25f) gives m_Fps 4. Any interval over 1 s
        // truncates m_Fps to 0.
        m_Fps = (int)(1 / time);
    }

    public void SetSpeed( float time )
    {
        m_Spf = time;
        m_Fps = (int)(1 / time);
    }

    //타이머 작동 정지
    public void Stop()
    {
        m_bIsPlaying = false;
    }

    //지정한 시간 동안 타이머 일시정지
    public void Pause( float time )
    {
        // A zero time leaves the timer running; Pause() is the pause with no end.
        if(time == 0) return;

        m_PauseDelay = time;

        m_bIsPlaying = false;
        m_PauseTime = Time.time;
    }

    public void Pause()
    {
        m_bIsPlaying = false;
        m_PauseTime = Time.time;
        // With a zero delay, checkTimer never resumes the timer; only Resume restarts it.
        m_PauseDelay = 0.0f;
    }

    //start 했을때 찍히는 타임
    public float PlayTime
    {
        get { return m_StaticStartTime; }
    }

    //timer 재 시작
    public void Resume()
    {
        // Returns early when already playing, so a second Resume cannot shift the start time
        // again.
        if(m_bIsPlaying)
            return;

        //시작 시간
        m_StartTime += (Time.time - m_PauseTime);
        m_StaticStartTime += Time.time - m_PauseTime;

        //시간 초기화
        m_PauseTime = 0;
        m_PauseDelay = 0;

        //작동
        m_bIsPlaying = true;
    }

    #region property//life_time
    public int FPS
    {
        get { return m_Fps; }
        set { 
            m_Spf = 1.0f / value;
            m_Fps = value; 
        }
    }
    #endregion

    #region 기능

    //시간이 되었는지 확인 = timer Check
    //타이머는 spf 기준으로 확인된다.
    //true면 작동 성공, false 면 타이머 대기
    public bool checkTimer()
    {
        float temp = Time.time - m_StartTime;

        //▶지연 delay유무 확인
        if (m_bIsPlaying == false)
        {
            //일시 지속 시간(delay)유무 확인
            if (m_PauseDelay != 0)
            {
                float fTime = Time.time - m_PauseTime;
                //지속시간을 넘었는지 확인(넘었다면)
                if (fTime > m_PauseDelay)
                {
                    //모든 값을 초기화 시킨다.
                    Resume();
                }
            }

            // Also returns false on the call where the delay runs out; the first tick can only
            // come on a later call.
            return false;
        }

        //▶지연 delay가 없을대 (정상일때)
        if (temp >= m_Spf)
        {
            //더 초과된 값
            //정확한 시간을 체크하기 위해
            float dif = temp - m_Spf;
            // Carrying the overshoot keeps the period from drifting: with m_Spf 0.1 and 0.13 s
            // elapsed, the next interval counts from 0.03 s ago.
            m_StartTime = Time.time - dif;

            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
