// Stand-in for Unity's Application, AsyncOperation, PlayerPrefs, WWW and the coroutine yield
// instructions: the Unity engine cannot be had here. Scene loads go through the host's registry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The scene switches at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.LoadLater(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			Player.LoadAsync(op);
			return op;
		}

		/// <summary>No browser here: the URL is printed.</summary>
		public static void OpenURL(string url) { Player.Trace("url " + url); }

		public static string streamingAssetsPath { get { return Path.Combine(Resources.Root, "StreamingAssets"); } }

		/// <summary>The folder named by GAME_DATA_PATH, else one under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".arcard");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
		}
	}

	/// <summary>A scene load in the background: progress rises over a few frames, then the switch.</summary>
	public class AsyncOperation
	{
		readonly string scene;

		internal AsyncOperation(string scene) { this.scene = scene; }

		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Step()
		{
			if (progress < 0.9f - 1e-4f)
			{
				progress = Math.Min(0.9f, progress + 0.3f);
				return;
			}
			progress = 1f;
			isDone = true;
			Player.LoadLater(scene);
		}
	}

	/// <summary>Saved settings, kept in a small file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) return values;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
			}
			return values;
		}

		public static int GetInt(string key)
		{
			int v;
			return Read().TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Read();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>Reads file:// URIs and plain paths; error is set when the file is missing.</summary>
	public class WWW
	{
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else error = "file not found: " + path;
		}

		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Imported by a script but unused; present so the namespace exists.</summary>
	public static class SceneManager
	{
	}
}

namespace UnityEngine.UI
{
	/// <summary>Imported by a script but unused; present so the namespace exists.</summary>
	public class Button
	{
	}
}
