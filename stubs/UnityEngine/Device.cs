// Stand-in for the Unity engine: the device and the OS (log, keys, screen, application, saved preferences).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static int errorCount;

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			++errorCount;
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> sDown = new HashSet<KeyCode>();

		// The player presses a key; GetKeyDown reports it during the next frame.
		public static void PressKey(KeyCode key)
		{
			sPressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return sDown.Contains(key);
		}

		internal static void BeginFrame()
		{
			sDown = sPressed;
			sPressed = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			sDown.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is a fixed 480 by 800 here, whereas Unity reports the real screen.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Application
	{
		public static bool hasQuit;

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Read from LANG, so only Korean or English, whereas Unity asks the OS and knows
				// many more languages.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			// Only raises a flag, whereas Unity closes the player.
			hasQuit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening " + url);
		}
	}

	// Kept in the text file PLAYERPREFS_FILE (default playerprefs.txt), one `key<TAB>value` a line.
	public static class PlayerPrefs
	{
		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Load()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(Path))
			{
				foreach (string line in File.ReadAllLines(Path))
				{
					string[] kv = line.Split('\t');
					if (kv.Length == 2)
						prefs[kv[0]] = kv[1];
				}
			}
			return prefs;
		}

		static string Get(string key, string defaultValue)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		static void Set(string key, string value)
		{
			// Each set rewrites the file at once, whereas Unity keeps changes in memory until Save
			// or quit.
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in prefs)
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(Path, lines);
		}

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue) { return int.Parse(Get(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue) { return float.Parse(Get(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
