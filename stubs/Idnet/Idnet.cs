// Stand-in for the id.net SDK (sign-in and cloud save). Auto-login answers "not logged in";
// LoginRegister logs in the player that I.nickname names; Post and Get keep each player's values
// in the file that I.dataPath names (a missing key answers with an exception); high scores and
// achievements are only logged. No server is called.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Idnet
{
	public enum GameMode { LocalSave, OnlineSave }

	public class User
	{
		public static User Current;

		public string Nickname;

		public static bool LoggedIn() { return Current != null; }
	}

	public class AchievementUnlocker
	{
		public readonly string Name;

		public AchievementUnlocker(string name, string id)
		{
			Name = name;
		}
	}

	public static class I
	{
		/// <summary>Settings: the file of the stored values, and the player LoginRegister logs in.</summary>
		public static string dataPath = "idnet.data";
		public static string nickname = "player";

		public static GameMode CurrentMode;

		public static void Initialize(string appId, bool debug) { Debug.Log("id.net: initialized " + appId); }

		public static void AutoLogin(Action<User, Exception> callback)
		{
			callback(User.Current, User.LoggedIn() ? null : new Exception("not logged in"));
		}

		public static void LoginRegister(Action<Exception> callback)
		{
			User.Current = new User();
			User.Current.Nickname = nickname;
			callback(null);
		}

		public static bool IsShowingGui() { return false; }

		static Dictionary<string, string> load()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (!File.Exists(dataPath)) return values;
			foreach (string line in File.ReadAllLines(dataPath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
			return values;
		}

		public static void Post<T>(string key, T value, Action<Exception> callback)
		{
			Dictionary<string, string> values = load();
			values[User.Current.Nickname + "/" + key] = Convert.ToString(value);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(dataPath, lines);
			if (callback != null) callback(null);
		}

		public static void Get<T>(string key, Action<KeyValuePair<string, T>, Exception> callback)
		{
			string value;
			if (load().TryGetValue(User.Current.Nickname + "/" + key, out value))
			{
				callback(new KeyValuePair<string, T>(key, (T)Convert.ChangeType(value, typeof(T))), null);
			}
			else
			{
				callback(new KeyValuePair<string, T>(key, default(T)), new Exception("no value for " + key));
			}
		}

		public static void PostHighscore(int score, Action<Exception> callback)
		{
			Debug.Log("id.net: high score " + score);
			if (callback != null) callback(null);
		}

		public static void UnlockAchievement(AchievementUnlocker achievement, Action<Exception> callback)
		{
			Debug.Log("id.net: achievement " + achievement.Name);
			if (callback != null) callback(null);
		}
	}
}
