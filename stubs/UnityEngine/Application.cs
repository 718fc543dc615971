// Stand-in for the Unity engine (3.x API): the application, screen, time, log and player prefs.
// The host (Host.cs) plays the editor's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		IPhonePlayer,
	}

	public enum SystemLanguage
	{
		English, French, German, Italian, Spanish, Dutch, Portuguese, Swedish, Russian, Chinese, Japanese, Korean, Unknown,
	}

	public static class Application
	{
		/// <summary>
		/// Set by PERSISTENT_DATA_PATH, else a folder beside the program.
		/// </summary>
		public const string PERSISTENT_DATA_VARIABLE = "PERSISTENT_DATA_PATH";

		// The machine's culture, by its English name: "French (France)" gives French.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage nLang;
				return Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out nLang) ? nLang : SystemLanguage.Unknown;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.OSXEditor; }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static string persistentDataPath
		{
			get
			{
				string sPath = Environment.GetEnvironmentVariable(PERSISTENT_DATA_VARIABLE);
				if (string.IsNullOrEmpty(sPath))
					sPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(sPath);
				return sPath;
			}
		}

		/// <summary>
		/// The level is built at the next frame.
		/// </summary>
		public static void LoadLevel(string sName)
		{
			Host.m_sPendingLevel = sName;
		}

		public static void Quit()
		{
			Host.bQuit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Writes to standard output and keeps the lines in Host.Log.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("" + message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + message);
		}

		static void Write(string sLine)
		{
			Console.WriteLine(sLine);
			Host.Log.Add(sLine);
		}
	}

	/// <summary>
	/// Kept as "key=value" lines in a file under persistentDataPath.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(FilePath))
			{
				foreach (string sLine in File.ReadAllLines(FilePath))
				{
					int nSep = sLine.IndexOf('=');
					if (nSep > 0)
						prefs[sLine.Substring(0, nSep)] = sLine.Substring(nSep + 1);
				}
			}
			return prefs;
		}

		public static int GetInt(string sKey, int nDefault)
		{
			string sValue;
			return Read().TryGetValue(sKey, out sValue) ? int.Parse(sValue) : nDefault;
		}

		public static void SetInt(string sKey, int nValue)
		{
			Dictionary<string, string> prefs = Read();
			prefs[sKey] = nValue.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
