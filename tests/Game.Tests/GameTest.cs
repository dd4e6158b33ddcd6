using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh data folder, the default screen and an empty trace, and
/// drives the player through the example's commands.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath;

	protected GameTest()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("GAME_OBB_SOURCE", null);
		Player.Echo = false;
		Player.SetScreen(1920, 1080);
		Scenes.RegisterAll();
		Player.TraceLines.Clear();
	}

	public void Dispose()
	{
		Directory.Delete(DataPath, true);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	protected static bool Traced(string line) { return Player.TraceLines.Contains(line); }

	protected static bool Drawn(string texture)
	{
		return Player.Drawn.Exists(d => d.Texture == texture);
	}

	protected static bool Visible(string name)
	{
		return Player.Find(name).GetComponent<Renderer>().enabled;
	}

	/// <summary>Runs the example as a child process with these commands on standard input.</summary>
	protected (int ExitCode, string Output) RunExample(string commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		info.Environment["GAME_DATA_PATH"] = DataPath;
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(commands);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return (p.ExitCode, output);
		}
	}
}
