/*
 * Covers the Splash and MainSelect scenes: the expansion-file popup and its yes/no buttons,
 * copying the dataset after a download, the menu rows that load each menu scene, and the
 * Escape-key exit popup. Tests that stay in the process use Run and inspect Player. Tests whose
 * steps end the process use RunExample and check its echoed commands and exit code.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashWithoutExpansionFileShowsThePopup()
	{
		Run("scene Splash", "frames 10");
		Assert.True(Drawn("popup"));
		Assert.NotNull(Player.ButtonRect("yesN"));
		Assert.NotNull(Player.ButtonRect("noN"));
	}

	[Fact]
	public void SplashYesDownloadsCopiesTheDatasetAndLoadsMainSelect()
	{
		// GAME_OBB_SOURCE points the download at a local folder holding a fake expansion file, and
		// the trace shows it fetched from the obb folder under DataPath.
		string source = Path.Combine(DataPath, "store");
		Directory.CreateDirectory(source);
		File.WriteAllText(Path.Combine(source, "main.1.card.obb"), "expansion");
		System.Environment.SetEnvironmentVariable("GAME_OBB_SOURCE", source);

		Run("scene Splash", "frames 10", "press yesN", "frames 60");

		Assert.True(File.Exists(Path.Combine(DataPath, "Vuforia", "iFunSand.dat")));
		Assert.True(File.Exists(Path.Combine(DataPath, "Vuforia", "iFunSand.xml")));
		Assert.True(Traced("log downloading = file://" + Path.Combine(DataPath, "obb", "main.1.card.obb")));
		Assert.Equal("MainSelect", Player.SceneName);
	}

	[Fact]
	public void SplashYesWithNothingToDownloadStaysOnTheSplash()
	{
		// With nothing to fetch, yes clears the popup but leaves the splash loaded.
		Run("scene Splash", "frames 10", "press yesN", "frames 60");
		Assert.Equal("Splash", Player.SceneName);
		Assert.False(Drawn("popup"));
	}

	[Fact]
	public void SplashWithExpansionFileLoadsMainSelectWithoutPopup()
	{
		Directory.CreateDirectory(Path.Combine(DataPath, "obb"));
		File.WriteAllText(Path.Combine(DataPath, "obb", "main.1.card.obb"), "expansion");
		Run("scene Splash");
		// Runs up to 40 single frames and checks on each one that the popup never appears before
		// the scene changes.
		for (int i = 0; i < 40 && Player.SceneName == "Splash"; i++)
		{
			Run("frames 1");
			Assert.False(Drawn("popup"));
		}
		Assert.Equal("MainSelect", Player.SceneName);
	}

	[Fact]
	public void SplashNoEndsTheProcess()
	{
		var run = RunExample("frames 10\npress noN\nframes 1\n");
		Assert.Contains("> press noN", run.Output);
		// The trailing newline pins the check to the command after noN, so the run must end on the
		// press.
		Assert.DoesNotContain("> frames 1\n", run.Output);
		Assert.NotEqual(0, run.ExitCode);
	}

	[Fact]
	public void MainSelectRowsClickThenLoadTheirMenus()
	{
		string[,] rows = { { "MainSelectDinoA", "MenuDino" }, { "MainSelectObdatraA", "MenuPrincess" }, { "MainSelectPinkA", "MenuBelletro" } };
		for (int i = 0; i < rows.GetLength(0); i++)
		{
			Run("scene MainSelect", "frames 1");
			Player.TraceLines.Clear();
			Run("press " + rows[i, 0], "frames 4");
			// During the four frames after the press, the click is the only trace, and the load
			// comes two frames later.
			Assert.Equal(new[] { "audio MainSelect plays click" }, Player.TraceLines.ToArray());
			Run("frames 2");
			Assert.Equal(rows[i, 1], Player.SceneName);
		}

		// The Octo row clicks but loads nothing within 30 frames.
		Run("scene MainSelect", "frames 1", "press MainSelectOctoA", "frames 30");
		Assert.True(Traced("audio MainSelect plays click"));
		Assert.Equal("MainSelect", Player.SceneName);
	}

	static float ExitPopupAlpha()
	{
		Drawn d = Player.Drawn.Find(x => x.Texture == "exit_Pop");
		// The drawn text reads "alpha <value>", and it is parsed with the invariant culture so a
		// decimal-comma locale still reads it.
		return float.Parse(d.Text.Substring("alpha ".Length), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void OneBackFadesTheExitPopupInThenOutAfterThreeSeconds()
	{
		Run("scene MainSelect", "frames 1");
		Assert.Equal(0f, ExitPopupAlpha());
		Run("key Escape", "frames 30");
		Assert.Equal(1f, ExitPopupAlpha());
		// After full fade-in, the popup fades back to zero without leaving the scene.
		Run("frames 90");
		Assert.Equal(0f, ExitPopupAlpha());
		Assert.Equal("MainSelect", Player.SceneName);
	}

	[Fact]
	public void SecondBackWithinThreeSecondsEndsTheProcess()
	{
		var run = RunExample("scene MainSelect\nframes 1\nkey Escape\nframes 60\nkey Escape\nframes 1\n");
		Assert.Contains("> key Escape", run.Output);
		// Only output after the last Escape is searched, because an earlier "frames 1" is echoed
		// before it.
		Assert.DoesNotContain("> frames 1", run.Output.Substring(run.Output.LastIndexOf("> key Escape")));
		Assert.NotEqual(0, run.ExitCode);
	}
}
