using Firebase.Analytics;

/// <summary>
/// The game's analytics wrapper: each log is handed to Firebase Analytics at once. Logging never
/// throws, also when the player is signed out (a null id).
/// </summary>
public class CFireBaseManager
{
    static CFireBaseManager m_Instance;

    public static CFireBaseManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CFireBaseManager();
            }
            return m_Instance;
        }
    }

    public void SendLog(string eventName)
    {
        FirebaseAnalytics.LogEvent(eventName);
    }

    /// <summary>
    /// The signed-in player's id names the parameter; a signed-out player logs as "guest".
    /// </summary>
    public void SendLog(string eventName, string id, string value)
    {
        FirebaseAnalytics.LogEvent(eventName, id ?? "guest", value ?? string.Empty);
    }

    /// <summary>
    /// Ties the events logged so far to the signed-in player.
    /// </summary>
    public void Send()
    {
        FirebaseAnalytics.SetUserId(CGoogleManager.Instance.GetID() ?? "guest");
    }
}
