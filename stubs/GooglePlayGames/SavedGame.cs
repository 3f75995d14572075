// Stand-in for the Google Play Games plugin's saved-games client (GooglePlayGames.BasicApi.SavedGame): bytes kept in
// memory per file name, refused while the player is signed out. Each answer comes on the next frame (Engine.Step), as on
// a phone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate();
			}
		}
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public enum SavedGameRequestStatus
	{
		Success,
		AuthenticationError
	}

	/// <summary>The client behind PlayGamesPlatform.SavedGame; Files holds the bytes last committed per file name.
	/// A file never committed opens and reads as empty.</summary>
	public class SavedGameClient : ISavedGameClient
	{
		readonly LocalPlayer m_Player;
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

		public SavedGameClient(LocalPlayer player)
		{
			m_Player = player;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			Answer(callback, new Metadata(filename));
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			byte[] data;
			Answer(completedCallback, Files.TryGetValue(metadata.Filename, out data) ? (byte[])data.Clone() : new byte[0]);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (m_Player.authenticated)
				Files[metadata.Filename] = (byte[])updatedBinaryData.Clone();
			Answer(callback, metadata);
		}

		/// <summary>On the next frame: Success and the value while signed in, else AuthenticationError and nothing.</summary>
		void Answer<T>(Action<SavedGameRequestStatus, T> callback, T value)
		{
			bool ok = m_Player.authenticated;
			Engine.NextFrame(() => callback(ok ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, ok ? value : default(T)));
		}

		class Metadata : ISavedGameMetadata
		{
			public Metadata(string filename)
			{
				Filename = filename;
			}

			public string Filename { get; private set; }
		}
	}
}
