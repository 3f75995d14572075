/// <summary>
/// Reports new users and purchases to statistics, with amount, product, currency and market.
/// </summary>
public interface IGLinkStatistics
{
  void sendNewUser(string gameUserId, string market);

  void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market);
}
