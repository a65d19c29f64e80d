// Stand-in of the Unity engine's Application, PlayerPrefs, Resources, AssetBundle, AsyncOperation and
// Debug. Levels come from builders the host registers; prefs are kept in a file under
// persistentDataPath; resources are what the host registered, else files under stubs/Resources/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>
		/// Always Android in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return Player.Reachability; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Player.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Player.LoadLevel(name, true); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { mLevel = name };
			Player.sPendingAsync.Add(op);
			return op;
		}

		/// <summary>
		/// Only logs the URL here; Unity opens it on the device.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string mLevel;
		public bool isDone;
		public float progress;
	}

	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is ignored here; in Unity it selects the object the editor highlights
		/// for the message.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }

		private static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			Player.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> sValues;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			sValues = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string value = Uri.UnescapeDataString(p[2]);
				sValues[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? (object)int.Parse(value) : value;
			}
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (sValues == null) Load();
				return sValues;
			}
		}

		private static void Set(string key, object value)
		{
			Values[key] = value;
			// Each set rewrites the whole file at once here; Unity keeps changes in memory until
			// Save or quit.
			Save();
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kv.Value is int ? "i" : "s").Append('\t').Append(Uri.EscapeDataString(kv.Value.ToString())).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
	}

	public static class Resources
	{
		private static string sFolder;

		private static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

		// stubs/Resources/ of the checkout that this runs from (looked for upwards from the working folder, the program's and this file's).
		private static string Folder
		{
			get
			{
				if (sFolder != null) return sFolder;
				foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, SourceFolder() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "stubs", "Resources"))) return sFolder = Path.Combine(d.FullName, "stubs", "Resources");
				return sFolder = "";
			}
		}

		public static Object Load(string path)
		{
			Object asset;
			if (Player.sResources.TryGetValue(path, out asset)) return asset;
			foreach (string ext in new string[] { ".png", ".jpg", ".wav" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (Folder.Length == 0 || !File.Exists(file)) continue;
				byte[] bytes = File.ReadAllBytes(file);
				asset = ext == ".wav" ? (Object)WWW.MakeClip(bytes) : WWW.MakeTexture(bytes);
				asset.name = Path.GetFileName(path);
				return asset;
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Unloads nothing and returns an operation that is already done; Unity frees unreferenced
		/// assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	// A bundle file of the stand-in is a text file holding the Resources path of its main asset.
	public class AssetBundle : Object
	{
		internal string mMainPath;

		public Object mainAsset { get { return mDestroyed ? null : Resources.Load(mMainPath); } }
		/// <summary>
		/// Only marks the bundle unloaded and ignores the argument; in Unity, true also destroys
		/// the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { mDestroyed = true; }
	}
}
