// Stand-in for the store's expansion-file download plugin (the Google Play OBB downloader), which
// cannot be had here. It plays the device: the expansion folder is under persistentDataPath, and
// the "download" copies the main expansion file from the folder named by GAME_OBB_SOURCE.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return true; }

	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>The main.*.obb file in the folder, or null when there is none.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) return null;
		string[] found = Directory.GetFiles(expansionFilePath, "main.*.obb");
		return found.Length > 0 ? found[0] : null;
	}

	/// <summary>Copies the main expansion file from GAME_OBB_SOURCE; nothing arrives when it is unset.</summary>
	public static void FetchOBB()
	{
		string source = Environment.GetEnvironmentVariable("GAME_OBB_SOURCE");
		Player.Trace("download expansion file from " + (string.IsNullOrEmpty(source) ? "(nowhere: GAME_OBB_SOURCE unset)" : source));
		string file = GetMainOBBPath(source);
		if (file == null) return;
		File.Copy(file, Path.Combine(GetExpansionFilePath(), Path.GetFileName(file)), true);
	}
}
