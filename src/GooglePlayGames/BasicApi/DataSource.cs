using UnityEngine;

namespace GooglePlayGames.BasicApi
{
  /// <summary>
  ///     Defines the data sources to use when performing a blocked load of data
  /// </summary>
  public enum DataSource
  {
    /// <summary>
    ///     Read from the cache if data is available and not stale, otherwise read from the
    ///     network
    /// </summary>
    ReadCacheOrNetwork,

    /// <summary>
    ///     Only read from the network, never reading data from cache
    /// </summary>
    ReadNetworkOnly
  }

}
