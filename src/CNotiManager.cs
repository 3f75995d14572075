/*
 * Shows queued in-game messages one at a time through an EasyTween open-close animation, and
 * schedules Android system notifications. In one message cycle, Show takes the oldest string and
 * opens the panel, and OnDownEndCallback starts a two-second hold. Update then counts the hold
 * down and toggles the tween closed, and OnUpEndCallback clears the busy flag and shows the next
 * string. The static AddNoti overloads build and schedule delayed notifications unless the PUSH
 * game option is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Area730.Notifications;

public class CNotiManager : MonoBehaviour {

    public Text m_Text;
    EasyTween m_Tween;
    List<string> m_NotiString = new List<string>();
    float m_DelayTime;
    bool m_bIsPlaying = false;


    static CNotiManager m_Instance;

    public static CNotiManager Instance
    {        
        get
        {
            if (m_Instance == null)
            {
                // Found by the scene object name NotiManager on first access. GameObject.Find
                // returns null when no active object has that name.
                m_Instance = GameObject.Find("NotiManager").GetComponent<CNotiManager>();
            }
           
            return m_Instance;
        }
    }
	// Use this for initialization
	void Start () {
        m_Tween = GetComponent<EasyTween>();
	}

    void Update()
    {
        // Zero means no hold is running. Clamping to zero below makes the close fire only once.
        if (m_DelayTime != 0)
        {
            m_DelayTime -= Time.deltaTime;
            if (m_DelayTime <= 0)
            {
                m_DelayTime = 0;
                // close
                m_Tween.OpenCloseObjectAnimation();             
            }
        }
    }

	public void AddNoti (string str) {
        m_NotiString.Add(str);
        Show();
        
	}

    public void OnDownEndCallback()
    {
        
        m_DelayTime = 2;        
    }
    public void OnUpEndCallback()
    {
        m_bIsPlaying = false;
        Show();
    }

    public void Show()
    {
        // The busy flag stops a new message from replacing one still on screen. The new message
        // stays queued until OnUpEndCallback.
        if (m_NotiString.Count > 0 && m_bIsPlaying == false)
        {
            m_Text.text = m_NotiString[0];
            m_NotiString.RemoveAt(0);
            m_Tween.OpenCloseObjectAnimation();
            m_bIsPlaying = true;
        }
    }

    public static void AddNoti(int id, string title, string body, string ticker, long delay)
    {
        if (CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.PUSH])
        {
            return;
        }

        var nb = new NotificationBuilder(id, title, body);
        // Clears any notification already using this id before the new one is scheduled under it.
        AndroidNotifications.clear(id);

        nb.setTicker(ticker)
            .setDefaults(1)
            .setAlertOnlyOnce(true)
            .setDelay(delay * 1000)
            .setRepeating(false)
            .setAutoCancel(true)
            .setGroup("group_" + id) // if no group it will not group with others messages                       
            .setLargeIcon("myLargeIcon")
            .setSmallIcon("mySmallIcon")
            .setSound("ses");

        AndroidNotifications.scheduleNotification(nb.build());
    }

    public static void AddNoti(int id, string title, string body, string ticker, int hour, int min, int sec)
    {
        if (CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.PUSH])
        {
            return;
        }

        // The delay is worked out in seconds, then turned into milliseconds below. For example, 1
        // h 30 min 0 s gives 5400 s, scheduled 5,400,000 ms ahead.
        long delay = hour * 3600 + min * 60 + sec;

        var nb = new NotificationBuilder(id, title, body);
        AndroidNotifications.clear(id);

        nb.setTicker(ticker)
            .setDefaults(1)
            .setAlertOnlyOnce(true)
            .setDelay(delay * 1000)
            .setRepeating(false)
            .setAutoCancel(true)
            .setGroup("group_" + id) // if no group it will not group with others messages                       
            .setLargeIcon("myLargeIcon")
            .setSmallIcon("mySmallIcon")
            .setSound("ses");

        AndroidNotifications.scheduleNotification(nb.build());
    }    
}
