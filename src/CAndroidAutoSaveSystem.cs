using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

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
        Open((SavedGameRequestStatus status, ISavedGameMetadata game) => {
            if (status == SavedGameRequestStatus.Success)
            {
                PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(), data,
                    (SavedGameRequestStatus written, ISavedGameMetadata saved) => {
                        if (callback != null)
                            callback(written == SavedGameRequestStatus.Success);
                    });
            }
            else if (callback != null)
                callback(false);
        });
    }

    /// <summary>
    /// onLoaded gets the saved data first, then result tells whether there was any.
    /// </summary>
    public void Load(Action<byte[]> onLoaded, Action<bool> result)
    {
        Open((SavedGameRequestStatus status, ISavedGameMetadata game) => {
            if (status == SavedGameRequestStatus.Success)
            {
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (SavedGameRequestStatus read, byte[] data) => {
                    // A file never written opens and reads as empty: no cloud save yet.
                    bool success = read == SavedGameRequestStatus.Success && data.Length > 0;
                    if (success)
                        onLoaded(data);
                    if (result != null)
                        result(success);
                });
            }
            else if (result != null)
                result(false);
        });
    }

    void Open(Action<SavedGameRequestStatus, ISavedGameMetadata> opened)
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(m_FileName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, opened);
    }
}
