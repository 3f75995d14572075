// Stand-in for the Google Play Games plugin's PlayGamesPlatform: a local player who always signs in
// (unless a test says otherwise), and leaderboard scores kept in memory where a test can read them (saved games:
// SavedGame.cs). Sign-in, scores and achievements answer through the callback on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;

		/// <summary>The platform; made on first use.</summary>
		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_Instance == null)
					s_Instance = new PlayGamesPlatform();
				return s_Instance;
			}
		}

		/// <summary>The configuration changes nothing here: the platform is made on first use and kept until Reset.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		/// <summary>Makes this platform Social.Active, so Social.localUser is its local player.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>For tests: forgets the platform and everything it holds; the next use makes a fresh one.</summary>
		public static void Reset()
		{
			s_Instance = null;
		}

		public readonly LocalPlayer Player = new LocalPlayer();
		public readonly ISavedGameClient SavedGame;
		/// <summary>Last score reported per leaderboard id.</summary>
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		PlayGamesPlatform()
		{
			SavedGame = new SavedGameClient(Player);
		}

		public ILocalUser localUser
		{
			get { return Player; }
		}

		public string GetUserId()
		{
			return Player.authenticated ? Player.id : null;
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Answer(callback, Player.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Answer(callback, Player.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = Player.authenticated;
			if (ok)
				Scores[board] = score;
			Answer(callback, ok);
		}

		internal static void Answer(Action<bool> callback, bool ok)
		{
			if (callback != null)
				Engine.NextFrame(() => callback(ok));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames: achievements UI");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGames: leaderboard UI");
		}
	}

	/// <summary>The local player: Authenticate signs in while SignInSucceeds is true (the default); the answer comes on the next frame.</summary>
	public class LocalPlayer : ILocalUser
	{
		public bool SignInSucceeds = true;
		bool m_Authenticated;

		public void Authenticate(Action<bool> callback)
		{
			m_Authenticated = SignInSucceeds;
			Debug.Log("PlayGames: sign-in " + (m_Authenticated ? "succeeded" : "failed"));
			PlayGamesPlatform.Answer(callback, m_Authenticated);
		}

		public bool authenticated
		{
			get { return m_Authenticated; }
		}

		public string userName
		{
			get { return "Player"; }
		}

		public string id
		{
			get { return "local-player"; }
		}
	}
}
