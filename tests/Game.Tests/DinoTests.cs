/*
 * Checks the globalsmart scene after host commands, through the trace, the drawn textures,
 * transforms and component state. Helpers read a named object's script, local position, world
 * rotation or yaw, and InOrder checks that trace lines come in a given order. Most tests begin
 * with FoundAndIdle, so they start with one creature standing idle on its card. Menu fetches
 * BasebuttonScript from GUI_base anew on each use, so it always reads the current scene's
 * instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Dino AR scene globalsmart: cards, creatures, menu bar, photo, top bar, joystick,
/// particles and light, through the real scripts.</summary>
public class DinoTests : GameTest
{
	/// <summary>
	/// The photo test lists this folder before and after saving to find the one new file.
	/// </summary>
	const string PhotoFolder = "/mnt/sdcard/DCIM/ARCard/";

	static T Script<T>(string name) where T : Component { return Player.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Local position as its ToString text, so it compares with literals such as "(0, 0, 0)"; Rot
	/// does the same for the world rotation.
	/// </summary>
	static string Pos(string name) { return Player.Find(name).transform.localPosition.ToString(); }
	static string Rot(string name) { return Player.Find(name).transform.rotation.ToString(); }
	static float Yaw(string name) { return Player.Find(name).transform.localEulerAngles.y; }
	static BasebuttonScript Menu { get { return Script<BasebuttonScript>("GUI_base"); } }

	/// <summary>The lines appear in the trace in this order (others may come between).</summary>
	static void InOrder(params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			// Each search starts at the index of the previous match, so a line traced only before
			// it is not found; IndexOf then returns -1 and the assertion fails with that line's
			// text.
			at = Player.TraceLines.IndexOf(line, at);
			Assert.True(at >= 0, "not traced in order: " + line);
		}
	}

	/// <summary>Card N is found and its creature's entrance (3 s) is over.</summary>
	static void FoundAndIdle(int card) { Run("scene globalsmart", "frames 1", "marker " + card + " found", "frames 100"); }

	[Fact]
	public void ScanGuideUntilACardIsFoundThenContentFollowsTheCardOrTheScreen()
	{
		// After 21 frames a pause traces normal focus and the resume traces continuous autofocus
		// after it.
		Run("scene globalsmart", "frames 21", "pause", "resume");
		InOrder("focus FOCUS_MODE_NORMAL", "focus FOCUS_MODE_CONTINUOUSAUTO");
		// With no card yet, content and light wait at their screen poses.
		Assert.Equal(Player.Find("ScreenMode").transform.position.ToString(), Pos("Content"));
		Assert.Equal(Player.Find("ScreenMode_Light").transform.position.ToString(), Pos("Light"));
		Assert.Equal(Rot("ScreenMode_Light"), Rot("Light"));
		Assert.True(Script<Animation>("Scan").IsPlaying("ani01"));
		Assert.True(Visible("ScanGuide"));

		// Five frames after card 3 is found, the scan animation has stopped, the guide is hidden,
		// and only Dino3 of the ten creatures renders.
		Run("marker 3 found", "frames 5");
		Assert.False(Script<Animation>("Scan").isPlaying);
		Assert.False(Visible("ScanGuide"));
		for (int n = 1; n <= 10; n++) Assert.Equal(n == 3, Visible("Dino" + n));

		// Ten frames after the loss, content and light are partway to their screen poses, at the
		// given local positions; ten more frames put them on those poses.
		Run("marker 3 lost", "frames 10");
		Assert.True(Visible("Dino3"));
		Assert.Equal("(0, 0.5, -0.5)", Pos("Content"));
		Assert.Equal("(0.5, 4.5, -2)", Pos("Light"));
		Run("frames 10");
		Assert.Equal(Player.Find("ScreenMode").transform.position.ToString(), Pos("Content"));
		Assert.Equal(Rot("ScreenMode"), Rot("Content"));
		Assert.Equal(Player.Find("ScreenMode_Light").transform.position.ToString(), Pos("Light"));

		// Found again, 20 frames bring the content back to the origin and the light to (0, 5, 0).
		Run("marker 3 found", "frames 20");
		Assert.Equal("(0, 0, 0)", Pos("Content"));
		Assert.Equal("(0, 5, 0)", Pos("Light"));
	}

	[Fact]
	public void CreatureEntersIdlesEatsRoarsAndStopsWhenItsCardIsGone()
	{
		FoundAndIdle(2);
		// The entrance sound and animation come first, then the wait animation with the looping
		// idle sound; Page2 loops the same idle clip.
		InOrder("audio Dino2 plays 0_enter", "animation Dino2 plays enter", "animation Dino2 plays wait", "audio Dino2 plays 1_idle (loop)");
		Assert.True(Traced("audio Page2 plays 1_idle (loop)"));

		// Seventy frames let each of eat and roar finish, and each action returns to the wait
		// animation.
		Run("press EatA", "frames 70", "press RoarA", "frames 70");
		InOrder("animation Dino2 plays eat", "audio Dino2 plays 4_eat", "animation Dino2 plays wait",
			"animation Dino2 plays roar", "audio Dino2 plays 3_roar", "animation Dino2 plays wait");

		// Lost, the card stays on screen; once another card is found, creature 2 stops.
		Run("marker 2 lost", "marker 5 found", "frames 1");
		Assert.False(Script<Animation>("Dino2").isPlaying);
		Assert.False(Script<AudioSource>("Dino2").isPlaying);
		Assert.False(Script<AudioSource>("Page2").isPlaying);
	}

	[Fact]
	public void MenuBarSlidesAndEventOpensTheEventSceneForTheCard()
	{
		FoundAndIdle(7);
		Assert.True(Drawn("EatA") && Drawn("RoarA"));
		// The menu background's x when open; show slides it to 1920, halfway after 5 frames and
		// all the way after 10, and hide brings it back in 10.
		float open = Player.Drawn.Find(d => d.Texture == "Bt_bg").Rect.x;

		Run("press show_btn", "frames 5");
		Assert.Equal(open + (1920 - open) / 2, Player.Drawn.Find(d => d.Texture == "Bt_bg").Rect.x, 2);
		Run("frames 5");
		Assert.Equal(1920f, Player.Drawn.Find(d => d.Texture == "Bt_bg").Rect.x);
		Run("press hidden_btn", "frames 10");
		Assert.Equal(open, Player.Drawn.Find(d => d.Texture == "Bt_bg").Rect.x);

		// EventA stores the card number under TargetNum and loads smartTOevent at once, with no
		// frame run.
		Run("press EventA");
		Assert.Equal(7, PlayerPrefs.GetInt("TargetNum"));
		Assert.Equal("smartTOevent", Player.SceneName);
	}

	[Fact]
	public void PhotoCapturesThenSavesSharesAndCloses()
	{
		FoundAndIdle(1);
		Player.TraceLines.Clear();
		// The shutter sound, the capture_ing overlay and the hidden menu bar all appear on the
		// first frame.
		Run("press CameraA", "frames 1");
		Assert.True(Traced("audio GUI_base plays shutter"));
		Assert.True(Drawn("capture_ing"));
		Assert.False(Drawn("Bt_bg"));
		Run("frames 15");
		Assert.False(Drawn("capture_ing"));
		Assert.True(Drawn("captureBack"));
		Assert.True(Drawn("")); // the preview: the capture's texture has no name

		// The set of files already present makes Single find exactly one new file; it fails if
		// saving wrote none or more than one.
		HashSet<string> before = new HashSet<string>(Directory.GetFiles(PhotoFolder));
		Run("press captureSaveA", "frames 80");
		string photo = Directory.GetFiles(PhotoFolder).Single(f => !before.Contains(f));
		try
		{
			byte[] head = File.ReadAllBytes(photo).Take(8).ToArray();
			// The saved file's first eight bytes must match this fixed header.
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, head);
			// Saving also sends a media-scan broadcast naming the file, and captureSave_ok is gone
			// 15 frames later.
			Assert.Contains(Player.TraceLines, l => l.StartsWith("intent sendBroadcast") && l.Contains("MEDIA_SCANNER_SCAN_FILE") && l.Contains(Path.GetFileName(photo)));
			Assert.True(Drawn("captureSave_ok"));
			Run("frames 15");
			Assert.False(Drawn("captureSave_ok"));

			// The file is deleted first, so Exists shows that sharing writes it again before it
			// sends the image/png intent.
			File.Delete(photo);
			Run("press captureShareA");
			Assert.True(File.Exists(photo));
			Assert.Contains(Player.TraceLines, l => l.StartsWith("intent startActivity") && l.Contains("ACTION_SEND") && l.Contains("image/png"));
		}
		finally
		{
			// Runs even when an assertion fails, so the test leaves no photo behind in the shared
			// folder.
			File.Delete(photo);
		}

		// Close clears photo_Show, sets walk again and removes the preview, so a hold on the
		// joystick makes the creature walk.
		Run("press close", "frames 1");
		Assert.False(Menu.photo_Show);
		Assert.True(Menu.walk);
		Assert.False(Drawn("captureBack"));
		Player.TraceLines.Clear();
		Run("hold 288 888", "frames 2");
		Assert.True(Traced("animation Dino1 plays walk"));
	}

	[Fact]
	public void TopBarReplaysHelpsAndGoesHome()
	{
		FoundAndIdle(1);
		// The creature walks for five frames, stops and starts eating before ReplayA is pressed.
		Run("hold 288 888", "frames 5", "release", "frames 1", "press EatA", "frames 1");
		Assert.NotEqual("(0, 0, 0)", Pos("Dino1"));
		Player.TraceLines.Clear();
		// Replay puts the creature back at the origin, plays the entrance again and clears eat and
		// roar, leaving walk set.
		Run("press ReplayA", "frames 1");
		InOrder("animation Dino1 plays enter", "audio Dino1 plays 0_enter");
		Assert.Equal("(0, 0, 0)", Pos("Dino1"));
		Assert.False(Menu.eat_1 || Menu.roar);
		Assert.True(Menu.walk);

		// Help hides the menu bar and both joystick textures; close brings back the bar and JoyBg.
		Run("frames 100", "press HelpA", "frames 1");
		Assert.True(Drawn("helpBox_home"));
		Assert.False(Drawn("Bt_bg") || Drawn("JoyBg") || Drawn("JoyHide"));
		Run("press close", "frames 1");
		Assert.False(Drawn("helpBox_home"));
		Assert.True(Drawn("Bt_bg") && Drawn("JoyBg"));

		// HomeA loads MenuDino at once, with no frame run.
		Run("press HomeA");
		Assert.Equal("MenuDino", Player.SceneName);
	}

	[Fact]
	public void NarrationPlaysOnceAfterTheEntranceAndTheSoundToggleStopsOrRestartsIt()
	{
		// Eighty-five frames after the find the narration has not started, and ten frames later it
		// has, so it follows the entrance.
		Run("scene globalsmart", "frames 1", "marker 4 found", "frames 85");
		Assert.False(Traced("audio Narration4 plays narration04"));
		Run("frames 10");
		Assert.True(Traced("audio Narration4 plays narration04"));
		Assert.True(Drawn("SoundA"));

		Run("press SoundA", "frames 1");
		Assert.True(Traced("audio Narration4 stops narration04"));
		// SoundOffA starts the narration from the beginning, a second play, and 70 frames are
		// enough for it to end.
		Run("press SoundOffA", "frames 70");
		Assert.Equal(2, Player.TraceLines.Count(l => l == "audio Narration4 plays narration04"));
		Assert.True(Traced("audio Narration4 ends narration04"));
		Assert.True(Drawn("SoundOffA"));
	}

	[Fact]
	public void JoystickTurnsAndWalksTheIdleCreature()
	{
		// During the entrance only JoyHide is drawn; by frame 100 JoyBg shows and the creature
		// faces a yaw of 340.
		Run("scene globalsmart", "frames 1", "marker 1 found", "frames 30");
		Assert.True(Drawn("JoyHide"));
		Assert.False(Drawn("JoyBg"));
		Run("frames 70");
		Assert.True(Drawn("JoyBg"));
		Assert.Equal(340f, Yaw("Dino1"));

		Player.TraceLines.Clear();
		Run("hold 288 888", "frames 1"); // straight up: 90°, the creature turns from 0° by 8° a frame
		Assert.Equal(262f, Yaw("Dino1"));
		// Two more frames take 16 degrees off the yaw, 262 to 246, and the creature has moved off
		// the origin.
		Run("frames 2");
		Assert.Equal(246f, Yaw("Dino1"));
		Assert.NotEqual("(0, 0, 0)", Pos("Dino1"));
		InOrder("audio Dino1 plays 2_walk (loop)", "animation Dino1 plays walk");

		// Release ends the walk: the idle sound loops again and the wait animation plays after it.
		Run("release", "frames 1");
		InOrder("animation Dino1 plays walk", "audio Dino1 plays 1_idle (loop)", "animation Dino1 plays wait");
	}

	[Fact]
	public void EntranceParticlesShowOnlyWhileTheCreatureEnters()
	{
		// EnterGlow is hidden before any card is found.
		Run("scene globalsmart", "frames 1");
		Assert.False(Visible("EnterGlow"));
		Run("marker 6 found", "frames 3");
		Assert.DoesNotContain(Player.TraceLines, l => l.StartsWith("exception"));
		Assert.True(Visible("EnterGlow"));
		Assert.True(Traced("particles EnterSparks play"));
		Assert.True(Traced("audio EnterParticle plays 0_enter"));
		// By 90 more frames the entrance is over, so the glow is hidden again and the sparks stop.
		Run("frames 90");
		Assert.False(Visible("EnterGlow"));
		Assert.True(Traced("particles EnterSparks stop"));
	}

	[Fact]
	public void SavedLightNumSetsTheShadows()
	{
		foreach (int saved in new[] { 1, 2, 3 })
		{
			// The pref is set before the scene loads so LightControl's Start can read it: 1 and 3
			// expect hard shadows, 2 none.
			Run("prefs LightNum " + saved, "scene globalsmart");
			// The scene's own setting, before LightControl's Start: one that LightNum would change.
			Script<Light>("Light").shadows = saved == 1 ? LightShadows.None : LightShadows.Hard;
			Run("frames 1");
			Assert.Equal(saved == 2 ? LightShadows.None : LightShadows.Hard, Script<Light>("Light").shadows);
		}
	}

	[Fact]
	public void ContentKeepsShowingAfterLossUntilReplay()
	{
		FoundAndIdle(1);
		// After the loss the checker still reports showing; Replay clears it, hides the creature
		// and shows the scan guide.
		CheckMarkerScript check = Script<CheckMarkerScript>("TrackerCheck");
		Run("marker 1 lost", "frames 5");
		Assert.True(check.IsShowing());
		Assert.True(Visible("Dino1"));
		Run("press ReplayA", "frames 2");
		Assert.False(check.IsShowing());
		Assert.False(Visible("Dino1"));
		Assert.True(Visible("ScanGuide"));

		// Found again, the creature enters anew.
		Player.TraceLines.Clear();
		Run("marker 1 found", "frames 2");
		InOrder("audio Dino1 plays 0_enter", "animation Dino1 plays enter");
	}

	[Fact]
	public void SameCardKeepsItsWalkAndADifferentCardStartsOver()
	{
		FoundAndIdle(1);
		Run("hold 288 888", "frames 5", "release", "frames 1");
		string walked = Pos("Dino1");
		Player.TraceLines.Clear();
		// Losing and finding the same card keeps the walked position and plays no new entrance.
		Run("marker 1 lost", "frames 5", "marker 1 found", "frames 5");
		Assert.Equal(walked, Pos("Dino1"));
		Assert.False(Traced("animation Dino1 plays enter"));

		// With card 2 found in between, card 1's creature is back at the origin and enters again.
		Run("marker 1 lost", "marker 2 found", "frames 5", "marker 2 lost", "marker 1 found", "frames 2");
		Assert.Equal("(0, 0, 0)", Pos("Dino1"));
		Assert.True(Traced("animation Dino1 plays enter"));
	}

	[Fact]
	public void EatCancelsRoarAndRoarCancelsEat()
	{
		FoundAndIdle(1);
		// Whichever of eat and roar is pressed last sets its own flag, clears the other and plays
		// its own animation.
		Run("press RoarA", "frames 5", "press EatA", "frames 2");
		Assert.True(Menu.eat_1 && !Menu.roar);
		Assert.True(Script<Animation>("Dino1").IsPlaying("eat"));
		Run("press RoarA", "frames 2");
		Assert.True(Menu.roar && !Menu.eat_1);
		Assert.True(Script<Animation>("Dino1").IsPlaying("roar"));
	}

	[Fact]
	public void JoystickAngleFallsInTheQuadrantOfThePress()
	{
		FoundAndIdle(1);
		JoyStickScript joy = Script<JoyStickScript>("JoyStick");
		// Each row is x, y and the expected angle; a smaller y is higher on screen, so the two y =
		// 888 presses give the upper angles 45 and 135, and the two y = 948 presses give 225 and
		// 315.
		float[,] presses = { { 318, 888, 45 }, { 258, 888, 135 }, { 258, 948, 225 }, { 318, 948, 315 } };
		for (int i = 0; i < 4; i++)
		{
			Run("hold " + presses[i, 0] + " " + presses[i, 1]);
			Assert.True(joy.touchIn);
			// Compared to three decimal places; each press is released before the next one.
			Assert.Equal(presses[i, 2], joy.MoveAngle, 3);
			Run("release");
		}
	}
}
