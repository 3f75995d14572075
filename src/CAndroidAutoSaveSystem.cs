using System;
using GooglePlayGames;

/// <summary>
/// Cloud save of the whole game data (CGameInfo.ToByteArray) in the Google Play Games saved games.
/// Every call answers through the callbacks it is given, on success and on failure.
/// </summary>
public class CAndroidAutoSaveSystem
{
    const string m_FileName = "autosave";

    static CAndroidAutoSaveSystem m_Instance;

    public static CAndroidAutoSaveSystem Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CAndroidAutoSaveSystem();
            }
            return m_Instance;
        }
    }

    public void Save(byte[] data, Action<bool> callback)
    {
        PlayGamesPlatform.Instance.SavedGame.Write(m_FileName, data, (bool success) => {
            if (callback != null)
                callback(success);
        });
    }

    /// <summary>
    /// onLoaded gets the saved data first, then result tells whether there was any.
    /// </summary>
    public void Load(Action<byte[]> onLoaded, Action<bool> result)
    {
        PlayGamesPlatform.Instance.SavedGame.Read(m_FileName, (bool success, byte[] data) => {
            if (success)
                onLoaded(data);
            if (result != null)
                result(success);
        });
    }
}
