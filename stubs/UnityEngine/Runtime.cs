// Stand-in for the Unity engine's runtime services: Application (levels), Time, Debug (standard
// output), PlayerPrefs (in memory for the run), Resources (no assets written: blank placeholders, and
// the prefabs a test adds), WWW (a real HTTP GET), the yield instructions, Input (a stand-in
// keyboard) and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace UnityEngine
{
	public static class Application
	{
		static readonly List<string> levels = new List<string>();

		public static string loadedLevelName { get; internal set; }

		/// <summary>Each level's index, in the order levels are first loaded (no build settings here).</summary>
		internal static int LevelIndex(string name)
		{
			lock (levels)
			{
				if (!levels.Contains(name)) levels.Add(name);
				return levels.IndexOf(name);
			}
		}

		/// <summary>Loads the level at the end of this frame: every root object not kept by DontDestroyOnLoad goes.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			Player.pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			return new AsyncOperation { isDone = true };
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedTime { get { return time; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float dt)
		{
			deltaTime = dt * scale;
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Debug
	{
		static readonly object gate = new object();

		public static void Log(object message)
		{
			lock (gate) Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			lock (gate) Console.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { lock (prefs) return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (prefs) prefs.Remove(key); }
		public static void DeleteAll() { lock (prefs) prefs.Clear(); }
		public static void SetInt(string key, int value) { lock (prefs) prefs[key] = value; }
		public static void SetString(string key, string value) { lock (prefs) prefs[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			lock (prefs) return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			lock (prefs) return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		/// <summary>
		/// For the host and tests, which build the editor-made prefabs: makes prefab the asset at
		/// Resources/path, out of the scene as a prefab is, until Player.Reset.
		/// </summary>
		public static void Add(string path, GameObject prefab)
		{
			Player.Unregister(prefab);
			lock (prefabs) prefabs[path] = prefab;
		}

		internal static void Clear() { lock (prefabs) prefabs.Clear(); }

		/// <summary>The prefab added at path; none is written, so otherwise null.</summary>
		public static Object Load(string path)
		{
			Object o;
			lock (prefabs) return prefabs.TryGetValue(path, out o) ? o : null;
		}

		/// <summary>Missing art: a blank placeholder of the component type asked for.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
			GameObject asset = new GameObject(Path.GetFileName(path), true);
			return asset.AddComponent(systemTypeInstance);
		}

		/// <summary>The prefabs added in the folder path.</summary>
		public static Object[] LoadAll(string path)
		{
			lock (prefabs) return prefabs.Where(p => Path.GetDirectoryName(p.Key) == path).Select(p => p.Value).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool isDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	/// <summary>A real HTTP GET on a worker thread; text once isDone.</summary>
	public sealed class WWW
	{
		volatile bool done;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return done; } }

		public WWW(string url)
		{
			new Thread(() =>
			{
				try
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
					request.Proxy = null;
					using (WebResponse response = request.GetResponse())
					using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						text = reader.ReadToEnd();
				}
				catch (Exception e) { error = e.Message; text = ""; }
				done = true;
			}) { IsBackground = true }.Start();
		}
	}

	public enum KeyCode { Escape = 27, P = 112 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { lock (Player.sync) return Player.keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
