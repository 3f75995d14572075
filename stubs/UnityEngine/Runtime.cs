// Stand-in for Unity's static services (UnityEngine.Time, Debug, GUI, Application, Screen, Handheld, Input, LayerMask,
// Resources, Social, SceneManagement.SceneManager, SocialPlatforms): Resources reads files under Engine.ResourcesPath,
// Application reads its settings from environment variables, the rest hold state or write to the console.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Engine.s_ErrorCount++;
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Engine.s_ErrorCount++;
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public enum SystemLanguage
	{
		Korean
	}

	public static class Application
	{
		// GAME_SAVE_DIR, read on every access; else a folder under the temp dir. Created if missing.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Path.GetTempPath(), "GameStandIn", "persistent");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		// A Korean phone.
		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.Korean; }
		}

		public static void OpenURL(string url)
		{
			Engine.OpenedUrl = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		internal static int s_Width = 1280;
		internal static int s_Height = 720;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Handheld
	{
		// There is no motor to run.
		public static void Vibrate()
		{
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>();

		// Each name gets its own number the first time it is asked for, and keeps it.
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!s_Layers.TryGetValue(layerName, out layer))
			{
				layer = s_Layers.Count;
				s_Layers[layerName] = layer;
			}
			return layer;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> s_Texts = new Dictionary<string, TextAsset>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

		// <path>.bytes as a TextAsset, else <path>.prefab as a prefab, else null.
		public static Object Load(string path)
		{
			Object asset = LoadText(path);
			if (asset == null)
			{
				asset = LoadPrefab(path);
			}
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject))
			{
				return LoadPrefab(path) as T;
			}
			if (typeof(T) == typeof(Sprite))
			{
				return File.Exists(FullPath(path) + ".sprite") ? MakeSprite(path) as T : null;
			}
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				return LoadText(path) as T;
			}
			return null;
		}

		// Sprites are not shipped: each empty marker file <folder>/<name>.sprite gives a blank Sprite named <name>.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> result = new List<T>();
			string dir = FullPath(path);
			if (typeof(T) == typeof(Sprite) && Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*.sprite");
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					result.Add(MakeSprite(Path.GetFileNameWithoutExtension(file)) as T);
				}
			}
			return result.ToArray();
		}

		static Sprite MakeSprite(string path)
		{
			Sprite s = new Sprite();
			s.name = Path.GetFileName(path);
			return s;
		}

		static string FullPath(string path)
		{
			return Path.Combine(Engine.ResourcesPath, path.Replace('\\', '/'));
		}

		static TextAsset LoadText(string path)
		{
			string file = FullPath(path) + ".bytes";
			TextAsset asset;
			if (s_Texts.TryGetValue(file, out asset))
			{
				return asset;
			}
			if (!File.Exists(file))
			{
				return null;
			}
			asset = new TextAsset();
			asset.m_Bytes = File.ReadAllBytes(file);
			asset.name = Path.GetFileName(path);
			s_Texts[file] = asset;
			return asset;
		}

		// Each non-empty line of <path>.prefab names one component type to add to the prefab root. The prefab is a
		// scene-less template: never found or updated; Instantiate clones it into the scene.
		static GameObject LoadPrefab(string path)
		{
			string file = FullPath(path) + ".prefab";
			GameObject prefab;
			if (s_Prefabs.TryGetValue(file, out prefab))
			{
				return prefab;
			}
			if (!File.Exists(file))
			{
				return null;
			}
			prefab = new GameObject(Path.GetFileName(path), false);
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//"))
				{
					continue;
				}
				Type type = Engine.FindType(line);
				if (type == null || !typeof(Component).IsAssignableFrom(type))
				{
					Debug.LogError("Prefab " + path + ": unknown component type " + line);
					continue;
				}
				prefab.AddComponent(type);
			}
			s_Prefabs[file] = prefab;
			return prefab;
		}

		internal static void Clear()
		{
			foreach (GameObject prefab in s_Prefabs.Values)
			{
				Engine.DestroyNow(prefab);
			}
			s_Prefabs.Clear();
			s_Texts.Clear();
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Scenes are not rebuilt: the name is logged and kept in Engine.LoadedScene, where the start picks it up and
		// builds the scene (example/Scene.cs).
		public static void LoadScene(string sceneName)
		{
			Engine.LoadedScene = sceneName;
			Debug.Log("SceneManager.LoadScene: " + sceneName);
		}
	}
}
