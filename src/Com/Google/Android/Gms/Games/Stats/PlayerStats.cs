using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
  /// <summary>
  /// Read-only snapshot of a player's recent play and predicted spend. The probability scores lie
  /// between 0 and 1. The percentiles compare the player with all players of the same age.
  /// </summary>
  public interface PlayerStats
  {
    /// <summary>
    /// Returns the player's average session length in minutes.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getAverageSessionLength();

    /// <summary>
    /// Returns a unitless score in the range [0, 1] that measures how likely the player is to
    /// churn, defined as not returning to the game within 28 days.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getChurnProbability();

    /// <summary>
    /// Returns the number of days since the player last played this game.
    /// </summary>
    /// <returns>the value</returns>
    int getDaysSinceLastPlayed();

    /// <summary>
    /// Returns the number of in-app purchases this player has made in the past 90 days.
    /// </summary>
    /// <returns>the value</returns>
    int getNumberOfPurchases();
    
    /// <summary>
    /// Returns the number of sessions for this Game in the last 28 days.
    /// </summary>
    /// <returns>the value</returns>
    int getNumberOfSessions();
    
    /// <summary>
    /// Returns the percentile of number of sessions for this player, as compared to all players,
    /// for their given age.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getSessionPercentile();
    
    /// <summary>
    /// Returns the percentile of in-app purchases for this player, as compared to all players,
    /// for their given age.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getSpendPercentile();
    
    /// <summary>
    /// Returns a unitless score in the range [0, 1] that measures whether this player will
    /// make any in-app purchases in the next 28 days.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getSpendProbability();
    
    /// <summary>
    /// Returns a unitless score in the range [0, 1] corresponding to the probability that the
    /// player would rank within the top 10% of spenders.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getHighSpenderProbability();
    
    /// <summary>
    /// Returns the predicted total amount of money the user will spend on this game in USD
    /// over the next 28 days.
    /// </summary>
    /// <returns>the estimated value</returns>
    float getTotalSpendNext28Days();
  }
}
