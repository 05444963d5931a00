// Stand-in for the Unity engine's static services: Time, Application, Screen, Input, Debug,
// PlayerPrefs (kept in a plain text file whose path PlayerPrefs.path names) and Social (Game
// Center: sign-in answers false, its views are only logged). The host sets what a device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string absoluteURL = "";
		public static int targetFrameRate = -1;

		public static void LoadLevel(string name) { EngineHost.requestLoad(name); }
		public static void Quit() { EngineHost.quitRequested = true; }
		/// <summary>
		/// Unlike Unity, which opens the address in the device's browser, this stub only writes it
		/// to the log.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown }

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum KeyCode { Escape, UpArrow, LeftArrow, RightArrow }

	public static class Input
	{
		static HashSet<KeyCode> _held = new HashSet<KeyCode>();

		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }

		/// <summary>The host's part: a key pressed or released on the device.</summary>
		public static void setKey(KeyCode key, bool down)
		{
			if (down) _held.Add(key);
			else _held.Remove(key);
		}
	}

	public static class Debug
	{
		/// <summary>Where Debug.Log prints: the console unless the host points it elsewhere.</summary>
		public static TextWriter output = Console.Out;

		public static void Log(object message) { output.WriteLine("log: " + message); }
		public static void LogError(object message) { output.WriteLine("log error: " + message); }
	}

	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.prefs";
		static Dictionary<string, string> _values;
		static string _loadedPath;

		static Dictionary<string, string> values
		{
			get
			{
				if (_values == null || _loadedPath != path)
				{
					_values = new Dictionary<string, string>();
					_loadedPath = path;
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return _values;
			}
		}

		/// <summary>
		/// Every call rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void set(string key, string value)
		{
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in _values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { set(key, value); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key)
		{
			string s;
			return values.TryGetValue(key, out s) ? s : "";
		}
	}

	public class LocalUser
	{
		public bool authenticated;

		/// <summary>
		/// The callback runs at once with the stored flag, where Unity calls it later, once the
		/// platform's sign-in finishes.
		/// </summary>
		public void Authenticate(Action<bool> callback) { callback(authenticated); }
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard view"); }
		public static void ShowAchievementsUI() { Debug.Log("Social: achievements view"); }
	}
}
