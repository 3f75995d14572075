using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
  /// <summary>
  /// Loading is not immediate: the stats can only be read once the returned PendingResult
  /// completes.
  /// </summary>
  public interface Stats
  {
    /// <summary>
    /// Asynchronously retrieves the PlayerStats object for the currently signed-in player.
    /// Snapshots are not synchronized and no new data will be returned if the user is offline.
    /// You must have an authenticated build to see the player stats for a game.
    /// </summary>
    /// <param name="googleApiClient"> the client to use to load the player stats</param>
    /// <param name="forceReload"> if true, this call will clear any locally cached data and
    ///         attempt to fetch the latest data from the server.  This would commonly be used
    ///         for something like a user-initiated refresh. Normally, you should set this to false and
    ///         simply call loadPlayerStats() when your app starts in order to take advantage
    ///         of the local cache and smooth out network usage. </param>
    /// <returns> PendingResult for the Stats_LoadPlayerStatsResult </returns>
    PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient googleApiClient, bool forceReload);
  }
}
