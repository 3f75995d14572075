// Stand-in for the Google Play Games plugin's BasicApi types: the client configuration the game builds,
// the data source the saved-games client takes, and the two types src/GooglePlayGames/IClientImpl.cs names
// (nothing calls into them).
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public readonly bool SavedGamesEnabled;

		PlayGamesClientConfiguration(bool savedGames)
		{
			SavedGamesEnabled = savedGames;
		}

		public class Builder
		{
			bool m_SavedGames;

			public Builder EnableSavedGames()
			{
				m_SavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration(m_SavedGames);
			}
		}
	}

	public enum DataSource
	{
		ReadCacheOrNetwork
	}

	public enum CommonStatusCodes
	{
		Success
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
