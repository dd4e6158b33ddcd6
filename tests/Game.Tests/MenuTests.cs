/*
 * Checks the three menu scenes, the loading scenes and the Home handler through host commands.
 * Taps and clicks hit the menus' 3D start and help objects, and presses hit the drawn buttons.
 * Open loads a scene, runs one frame and clears the trace, so each check sees only what follows.
 * The Back test runs the example as a child process, since a second Back ends that process, and
 * reads its echoed output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// The menus' 3D buttons, in GUI coordinates (see Scenes.Menus.cs), and a point off them.
	const string TapStart = "tap 1300 680", TapHelp = "tap 600 680", TapNothing = "tap 100 540", ClickStart = "click 1300 680";
	/// <summary>
	/// The three menus, shared by the tests that must behave the same on each of them.
	/// </summary>
	static readonly string[] Menus = { "MenuDino", "MenuPrincess", "MenuBelletro" };
	/// <summary>Each menu and the loading scene its Start leads to.</summary>
	static readonly string[,] LoadingScenes = { { "MenuDino", "Loading" }, { "MenuPrincess", "LoadingPrincess" }, { "MenuBelletro", "LoadingBelletro" } };

	static void Open(string scene)
	{
		Run("scene " + scene, "frames 1");
		Player.TraceLines.Clear();
	}

	static GameObject StartObject() { return Player.Find("Start"); }

	[Fact]
	public void StartTapPlaysClickAndClipThenLoadsTheLoadingScene()
	{
		string[,] rows = LoadingScenes;
		for (int i = 0; i < rows.GetLength(0); i++)
		{
			string menu = rows[i, 0];
			Open(menu);
			Run(TapStart);
			Assert.Equal(new[] { "audio " + menu + " plays click", "animation " + menu + " plays start" }, Player.TraceLines.ToArray());
			Run("frames 5");
			Assert.Equal(menu, Player.SceneName);
			Run("frames 1");
			Assert.Equal(rows[i, 1], Player.SceneName);
		}
	}

	[Fact]
	public void MouseClickOnStartLoadsTheLoadingScene()
	{
		for (int i = 0; i < LoadingScenes.GetLength(0); i++)
		{
			Open(LoadingScenes[i, 0]);
			Run(ClickStart, "frames 6");
			Assert.Equal(LoadingScenes[i, 1], Player.SceneName);
		}
	}

	[Fact]
	public void DinoHelpOpensTheOverlayAndCloseShutsIt()
	{
		Open("MenuDino");
		Run(TapHelp);
		// Help traces the click and the help animation, then draws the help box instead of HomeA;
		// close traces a second click.
		Assert.Equal(new[] { "audio MenuDino plays click", "animation MenuDino plays help" }, Player.TraceLines.ToArray());
		Assert.True(Drawn("helpBox_home"));
		Assert.False(Drawn("HomeA"));

		Run("press close", "frames 1");
		Assert.False(Drawn("helpBox_home"));
		Assert.True(Drawn("HomeA"));
		Assert.Equal(2, Player.TraceLines.Count(l => l == "audio MenuDino plays click"));
	}

	[Fact]
	public void HomeButtonsClickThenLoadMainSelect()
	{
		// Each menu with its home button texture; as with start, MainSelect loads on the sixth
		// frame.
		string[,] rows = { { "MenuDino", "HomeA" }, { "MenuPrincess", "Home_ObdatraA" }, { "MenuBelletro", "Home_ObdatraA" } };
		for (int i = 0; i < rows.GetLength(0); i++)
		{
			Open(rows[i, 0]);
			Run("press " + rows[i, 1], "frames 5");
			Assert.Equal(new[] { "audio " + rows[i, 0] + " plays click" }, Player.TraceLines.ToArray());
			Run("frames 1");
			Assert.Equal("MainSelect", Player.SceneName);
		}
	}

	[Fact]
	public void PrincessHelpHidesTheStartObjectUntilClosed()
	{
		Open("MenuPrincess");
		Run(TapHelp);
		Assert.Equal(new[] { "audio MenuPrincess plays click", "animation MenuPrincess plays help" }, Player.TraceLines.ToArray());
		// Princess deactivates its Start object while the help box is open, and close activates it
		// again.
		Assert.True(Drawn("helpBox_Obdatra"));
		Assert.False(StartObject().activeSelf);

		Run("press close", "frames 1");
		Assert.True(StartObject().activeSelf);
		Assert.False(Drawn("helpBox_Obdatra"));
		Assert.True(Drawn("Home_ObdatraA"));
	}

	[Fact]
	public void BelletroHelpOpensOnlyThroughItsHandler()
	{
		Open("MenuBelletro");
		// The touch switch has no Help case: a tap on the 3D Help object does nothing.
		Run(TapHelp, "frames 10");
		Assert.Empty(Player.TraceLines);
		Assert.False(Drawn("helpBox_Pink"));

		// The call command runs the handler by name, which opens the help the same way the missing
		// tap case would.
		Run("call MenuBelletro HelpClickFunction", "frames 1");
		Assert.Equal(new[] { "audio MenuBelletro plays click" }, Player.TraceLines.ToArray());
		Assert.True(Drawn("helpBox_Pink"));
		Assert.False(StartObject().activeSelf);

		Run("press close", "frames 1");
		Assert.False(Drawn("helpBox_Pink"));
		Assert.True(StartObject().activeSelf);
	}

	[Fact]
	public void LoadingScreensDrawAGrowingBarThenSwitch()
	{
		// scene, bar background, bar, bar width at full progress (share of the screen), next scene
		object[][] rows =
		{
			new object[] { "Loading", "bar_bg", "bar", 0.59, "globalsmart" },
			new object[] { "LoadingPrincess", "bar_bg_obdatra", "bar_obdatra", 0.59, "MainPrincess" },
			new object[] { "LoadingBelletro", "bar_bg_pink", "bar_pink", 0.543, "MainBelletro" },
			new object[] { "smartTOevent", "bar_bg", "bar", 0.59, "globalevent" },
			new object[] { "eventTOsmart", "bar_bg", "bar", 0.59, "globalsmart" },
		};
		foreach (object[] row in rows)
		{
			string scene = (string)row[0];
			List<double> shares = new List<double>();
			Run("scene " + scene);
			// Runs up to ten frames while the scene stays the same and stops on the frame it
			// changes, so only frames still in the loading scene are sampled.
			for (int i = 0; i < 10 && Player.SceneName == scene; i++)
			{
				Run("frames 1");
				if (Player.SceneName != scene) break;
				Assert.True(Drawn((string)row[1]), scene);
				Drawn bar = Player.Drawn.Find(d => d.Texture == (string)row[2]);
				Assert.NotNull(bar);
				// Share of the full bar width: for Loading the full width is 0.59 × 1920 = 1132.8
				// pixels, so a share of 0.3 is a bar of about 340 pixels.
				shares.Add(Math.Round(bar.Rect.width / (1920 * (double)row[3]), 2));
			}
			// The bar's share of its full width is the load's progress, which rises each frame.
			Assert.Equal(new[] { 0, 0.3, 0.6, 0.9 }, shares);
			Assert.Equal((string)row[4], Player.SceneName);
		}
	}

	[Fact]
	public void HomeHandlerPlaysClickThenLoadsMenu()
	{
		Open("MenuDino");
		// The handler traces the click at once and loads Menu on the sixth frame, as the menus'
		// own buttons do.
		Run("call Home Home_Onclick", "frames 5");
		Assert.Equal(new[] { "audio Home plays click" }, Player.TraceLines.ToArray());
		Assert.Equal("MenuDino", Player.SceneName);
		Run("frames 1");
		Assert.Equal("Menu", Player.SceneName);
	}

	[Fact]
	public void TapOnNothingDoesNothing()
	{
		foreach (string menu in Menus)
		{
			Open(menu);
			// The point (100, 540) hits none of the 3D buttons, so even ten frames trace nothing.
			Run(TapNothing, "frames 10");
			Assert.Empty(Player.TraceLines);
			Assert.Equal(menu, Player.SceneName);
		}
	}

	[Fact]
	public void TapsWhileHelpIsOpenAreIgnored()
	{
		Open("MenuDino");
		Run(TapHelp, "frames 10");
		Player.TraceLines.Clear();
		// With the help open, further taps on help and start trace nothing.
		Run(TapHelp, TapStart);
		Assert.Empty(Player.TraceLines);
		Assert.True(Drawn("helpBox_home"));
		// Dino keeps its Start object on screen behind the overlay: a tap or click on it waits too.
		Run(ClickStart, "frames 10");
		Assert.Equal("MenuDino", Player.SceneName);

		Open("MenuPrincess");
		Run(TapHelp, "frames 10");
		Player.TraceLines.Clear();
		Run(TapHelp, TapStart, "frames 10");
		Assert.Empty(Player.TraceLines);
		Assert.Equal("MenuPrincess", Player.SceneName);

		Open("MenuBelletro");
		Run("call MenuBelletro HelpClickFunction", "frames 10");
		Player.TraceLines.Clear();
		// Belletro's help, opened through its handler, blocks a start tap just as the other menus'
		// help does.
		Run(TapStart, "frames 10");
		Assert.Empty(Player.TraceLines);
		Assert.Equal("MenuBelletro", Player.SceneName);
	}

	[Fact]
	public void EveryMenuExitsOnASecondBackWithinThreeSeconds()
	{
		foreach (string menu in Menus)
		{
			// Back at 0 s shows the notice; 3 s later its window has closed, so the next Back only
			// opens a new window, and a Back 1 s into that one ends the process.
			var run = RunExample("scene " + menu + "\nframes 1\nkey Escape\nframes 30\nshow\nframes 60\nkey Escape\nframes 30\nkey Escape\nframes 1\n");
			Assert.Contains("exit_Pop \"alpha 1\"", run.Output);
			Assert.Contains("> frames 30", run.Output.Substring(run.Output.IndexOf("> frames 60")));
			Assert.EndsWith("> key Escape\n", run.Output);
			Assert.NotEqual(0, run.ExitCode);
		}
	}
}
