/*
 * Fetches a billing code and the server time over HTTP, then answers GetTickCount with the server
 * time plus the local milliseconds since the fetch. Instance reuses an object named webcallmanager
 * if one exists, or creates it. Start fetches only the billing code; the server time needs Init,
 * and Update retries a failed fetch after 60 seconds.
 */
using System.Collections;
using UnityEngine;

public class CWebCallManager : MonoBehaviour {

    bool m_bIsBillingCede = false;
    bool m_bIsConnected = false;
    
    long m_MyTime = 0;
    long m_ServerTime = 0;

    float m_TimeForReConnect = 0f;

    static CWebCallManager m_Instance;
    public bool bIsHaveBillingCode { get { return m_bIsBillingCede; } }
    public bool bIsConnected { get { return m_bIsConnected; } }

    public static CWebCallManager Instance
    {
        get {
            if (m_Instance == null)
            {
                GameObject go = GameObject.Find("webcallmanager");
                if (go == null)
                {
                    go = new GameObject();
                    go.name = "webcallmanager";
                    m_Instance = go.AddComponent<CWebCallManager>();
                }
                else {
                    m_Instance = go.GetComponent<CWebCallManager>();
                }
            }
            return m_Instance; 
        }
    }

    // Use this for initialization
    void Start () {
        InitBillingCode();
    }
	
	// Update is called once per frame
	void Update () {
        // Once connected no retry runs; a zero timer means none is pending.
        if (m_bIsConnected)
        {
            return;
        }

        if (m_TimeForReConnect != 0f)
        {
            m_TimeForReConnect -= Time.deltaTime;
            if (m_TimeForReConnect <= 0f)
            {
                m_TimeForReConnect = 0f;
                Init();
            }
        }
    }

    public void InitBillingCode() {
        StartCoroutine("GetBillingCode");
    }

    public void Init() {
        StartCoroutine("GetServerTime");
    }

    IEnumerator GetBillingCode() {
        
        WWW www = new WWW("https://www.gameserver.example/billingcode.php");
        yield return www;

        // Billing counts as ready only when the request had no error; a failure is not retried.
        if (www.error == null || www.error.Length == 0)
        {
            CBillingManager.Instance.Init(www.text);
            m_bIsBillingCede = true;
        }
    }

    IEnumerator GetServerTime() {
        m_bIsConnected = false;
        // The retry timer is set before the request. If the request never finishes, or
        // Convert.ToInt64 throws on the reply, the coroutine stops with the flag false and Update
        // calls Init again after 60 seconds.
        m_TimeForReConnect = 60f;
        WWW www = new WWW("https://www.gameserver.example/getTickCount.php");
        yield return www;
        m_ServerTime = System.Convert.ToInt64( www.text);
        m_MyTime = CUtile.GetTickCount() ;
        m_bIsConnected = true;
        m_TimeForReConnect = 0f;
    }

    public long GetTickCount() {

        if (bIsConnected == false)
        {
            // 0 means no server time is known.
            return 0;
        }
        
        // Taken as an unsigned 32-bit count, so the local int tick counter wrapping negative
        // (about 24.9 days of uptime) still gives the elapsed milliseconds.
        long mOffset = (uint)(CUtile.GetTickCount() - m_MyTime);
        return m_ServerTime + mOffset;
    }
}
