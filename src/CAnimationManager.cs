/*
 * Keeps one shared list of CAniClipManager clips and passes pause, resume and speed changes on to
 * every clip in it. A play flag holds the global paused state, so a clip added while paused is
 * paused at once. Calling Pause or Resume twice in a row does nothing the second time. The single
 * instance is created on the first read of Instance.
 */
using System.Collections.Generic;

public class CAnimationManager
{
    private bool m_bIsPlay = true;
    private List<CAniClipManager> m_DataList = new List<CAniClipManager>();
    private static CAnimationManager m_Instance;

    public CAnimationManager()
    {
    }

    public static CAnimationManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CAnimationManager();
            }
            return m_Instance;
        }
    }

    public void Add(CAniClipManager data)
    {
        this.m_DataList.Add(data);
        // A clip joining while everything is paused is paused too, so it matches the clips already
        // in the list.
        if (!this.m_bIsPlay)
        {
            data.Pause();
        }
    }

    public void Pause()
    {
        if (this.m_bIsPlay)
        {
            this.m_bIsPlay = false;
            for (int i = 0; i < this.m_DataList.Count; i++)
            {
                this.m_DataList[i].Pause();
            }
        }
    }

    public void Remove(CAniClipManager data)
    {
        this.m_DataList.Remove(data);
    }

    public void Resume()
    {
        if (!this.m_bIsPlay)
        {
            this.m_bIsPlay = true;
            for (int i = 0; i < this.m_DataList.Count; i++)
            {
                this.m_DataList[i].Resume();
            }
        }
    }

    /// <summary>
    /// The speed calls ignore the play flag and reach every listed clip, paused or not.
    /// </summary>
    public void SetSpeed(float sfp)
    {
        for (int i = 0; i < this.m_DataList.Count; i++)
        {
            this.m_DataList[i].SetSpeedInSupervisor(sfp);
        }
    }

    /// <summary>
    /// Overload choice follows the argument type, so SetSpeed(30) runs this int form and
    /// SetSpeed(30f) runs the float form.
    /// </summary>
    public void SetSpeed(int fps)
    {
        for (int i = 0; i < this.m_DataList.Count; i++)
        {
            this.m_DataList[i].SetSpeedInSupervisor(fps);
        }
    }

    public void SpeedMakeDefault()
    {
        for (int i = 0; i < this.m_DataList.Count; i++)
        {
            this.m_DataList[i].SetSpeedMakeDefault();
        }
    }
}
