// Stand-in for Unity's engine (UnityEngine): Application, PlayerPrefs (in memory), Debug, Input and GUI.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>The device's language; the host may set it. By default, this machine's.</summary>
		public static SystemLanguage systemLanguage = MachineLanguage();

		/// <summary>Unloads every object that DontDestroyOnLoad did not keep; the host builds the new level's objects.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.keptOnLoad)
					Engine.Destroy(go);
			}
		}

		/// <summary>This machine has no store or browser app: the URL is written to the log.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		static SystemLanguage MachineLanguage()
		{
			SystemLanguage language;
			return System.Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { Engine.labels.Add(text); }
		public static bool Button(Rect position, string text) { return Engine.clickedButton == text; }
	}

	public enum KeyCode { A, Escape }

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Spanish, Thai, Unknown }
}
