/*
 * Drives the MainPrincess scene with the GameTest script commands (scene, frames, marker
 * found/lost, hold/release, press) and checks what the player records: trace lines for animation,
 * audio, particles and intents, drawn textures, button rects, visibility and transforms. Most
 * tests start from Found, which loads the scene and lets the entrance run out, so later input
 * meets the character at rest. Several tests clear Player.TraceLines just before the step under
 * test, so Traced and Count see only what that step produced. Every lookup goes through
 * Player.Find by object name, so renaming a scene object breaks the tests that name it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PrincessTests : GameTest
{
	// The stick's centre is at (288, 918) on 1920x1080; this point is up and to the right of it.
	const string Stick = "hold 328 878";

	/// <summary>A fresh scene, card N found, then the entrance (2 s) has ended.</summary>
	static void Found(int page)
	{
		// The single frame lets the scene start before the marker event, and the 70 frames after
		// it outlast the entrance.
		Run("scene MainPrincess", "frames 1", "marker " + page + " found", "frames 70");
	}

	static GameObject Find(string name) { return Player.Find(name); }
	static string Position(string name) { return Find(name).transform.position.ToString(); }
	static ObdatraCheckMarkerScript Check() { return Find("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>(); }
	/// <summary>
	/// Lines must match in full, so a trace with a suffix such as " (loop)" is not counted under
	/// the shorter text.
	/// </summary>
	static int Count(string line) { return Player.TraceLines.FindAll(l => l == line).Count; }
	/// <summary>
	/// Takes the first drawn rectangle with the bar background texture, so that texture must be
	/// drawn when this is called.
	/// </summary>
	static float BarX() { return Player.Drawn.Find(d => d.Texture == "Obdatra_Bt_bg").Rect.x; }

	[Fact]
	public void CardFoundShowsOnlyItsPageAndSetsAutofocusAtStartAndOnResume()
	{
		// Pausing right after loading leaves exactly one autofocus line from startup, and the
		// pause/resume pair later must add a second one.
		Run("scene MainPrincess", "pause", "frames 1");
		Assert.Equal(1, Count("focus FOCUS_MODE_CONTINUOUSAUTO"));
		Run("marker 2 found", "frames 2");
		// Only page 2's character is shown and clickable, while the other two stay hidden with
		// their colliders off.
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i == 2, Visible("Character_" + i));
			Assert.Equal(i == 2, Find("Character_" + i).GetComponent<Collider>().enabled);
		}
		Run("pause", "resume");
		Assert.Equal(2, Count("focus FOCUS_MODE_CONTINUOUSAUTO"));
	}

	[Fact]
	public void LostCardKeepsThePageAndGlidesContentAndLightToScreenMode()
	{
		// With no card yet, content and light wait at their screen poses.
		Run("scene MainPrincess", "frames 21");
		Assert.Equal(Position("ScreenMode"), Position("Content"));
		Assert.Equal(Position("ScreenMode_Light"), Position("Light"));
		Assert.Equal(Find("ScreenMode_Light").transform.rotation.eulerAngles.ToString(), Find("Light").transform.rotation.eulerAngles.ToString());

		Found(2);
		Run("marker 2 lost", "frames 10");
		// Ten frames after the loss, content is at an intermediate pose checked exactly, and ten
		// more frames bring it to ScreenMode.
		Assert.Equal("(0, -0.25, 1)", Position("Content"));
		Run("frames 10");
		Assert.Equal(Position("ScreenMode"), Position("Content"));
		Assert.Equal(Position("ScreenMode_Light"), Position("Light"));
		Assert.Equal(Find("ScreenMode_Light").transform.rotation.eulerAngles.ToString(), Find("Light").transform.rotation.eulerAngles.ToString());
		// Losing the card does not hide its page's character.
		Assert.True(Visible("Character_2"));
	}

	[Fact]
	public void ParticlePositionFollowsItsTargetAndShowsOnlyWithItsPage()
	{
		Found(2);
		// Walking moves the character off the origin first, so the particle match below cannot
		// pass just because both sit at zero.
		Run(Stick, "frames 10", "release");
		Assert.NotEqual("(0, 0, 0)", Position("Character_2"));
		Assert.Equal(Position("Character_2"), Position("Particle_Position"));
		Assert.True(Visible("Particle_Position_fx"));
		// Switching to page 3 hides page 2's particle effect.
		Run("marker 2 lost", "marker 3 found", "frames 3");
		Assert.False(Visible("Particle_Position_fx"));
	}

	[Fact]
	public void FirstSightPlaysEnterWithItsParticlesThenLoopsWait()
	{
		// Thirty frames falls inside the entrance, and the later 40 frames carry it past the end
		// into the wait loop.
		Run("scene MainPrincess", "frames 1", "marker 2 found", "frames 30");
		Assert.DoesNotContain(Player.TraceLines, l => l.StartsWith("exception"));
		Assert.True(Traced("animation Character_2 plays enter"));
		Assert.True(Traced("audio Character_2 plays 0_enter"));
		Assert.True(Traced("particles PTC_bell_fx play"));
		Assert.True(Visible("PTC_bell_fx"));
		Assert.Equal(Position("Character_2"), Position("PTC_bell"));
		// Page 2 uses the bell particles, so the cinderella set must stay idle.
		Assert.False(Traced("particles PTC_cinderella_fx play"));
		Run("frames 40");
		Assert.True(Traced("animation Character_2 plays wait"));
		Assert.True(Traced("audio Character_2 plays 1_wait (loop)"));
		Assert.True(Traced("particles PTC_bell_fx stop"));
		Assert.False(Visible("PTC_bell_fx"));
	}

	[Fact]
	public void SparklePlaysTouchWithTouchParticlesThenWait()
	{
		Found(2);
		// Clearing the entrance traces means the later wait check only passes if wait starts again
		// after the touch.
		Player.TraceLines.Clear();
		Run("press Sparkle", "frames 5");
		Assert.True(Traced("animation Character_2 plays touch"));
		Assert.True(Traced("audio Character_2 plays 3_touch"));
		Assert.True(Traced("particles PTC_bellTouch_fx play"));
		Assert.True(Visible("PTC_bellTouch_fx"));
		Run("frames 30");
		Assert.True(Traced("animation Character_2 plays wait"));
		Assert.True(Traced("particles PTC_bellTouch_fx stop"));
		// roar is false once the touch has finished.
		Assert.False(Find("GUI_base").GetComponent<ObdatraBasebuttonScript>().roar);
	}

	[Fact]
	public void ReplayAfterTheEntranceRestartsEnterFromPoseZero()
	{
		Run("scene MainPrincess", "frames 1", "marker 2 found", "frames 30");
		// During the entrance, ObdatraReplayA has no button rect, while the D variant does.
		Assert.Null(Player.ButtonRect("ObdatraReplayA"));
		Assert.NotNull(Player.ButtonRect("ObdatraReplayD"));
		// Walking first moves the character, so the replay check can see its local position reset
		// to zero.
		Run("frames 40", Stick, "frames 10", "release", "frames 2");
		Player.TraceLines.Clear();
		Run("press ObdatraReplayA", "frames 1");
		Assert.Equal("(0, 0, 0)", Find("Character_2").transform.localPosition.ToString());
		Assert.True(Traced("animation Character_2 plays enter"));
		Assert.True(Traced("audio Character_2 plays 0_enter"));
	}

	[Fact]
	public void HelpOpensTheHelpBoxAndCloseShutsIt()
	{
		Found(2);
		// The help box replaces the Sparkle button until close is pressed.
		Run("press Que_ObdatraA", "frames 1");
		Assert.True(Drawn("helpBox_Obdatra"));
		Assert.False(Drawn("Sparkle"));
		Run("press close", "frames 1");
		Assert.False(Drawn("helpBox_Obdatra"));
		Assert.True(Drawn("Sparkle"));
	}

	[Fact]
	public void HomeLoadsMenuPrincess()
	{
		Found(1);
		Run("press Home_ObdatraA");
		Assert.Equal("MenuPrincess", Player.SceneName);
	}

	[Fact]
	public void NarrationPlaysOnceAfterTheEntranceAndTheToggleStopsAndRestartsIt()
	{
		// Fifty-five frames after the find is still before the narration, and the next 15 frames
		// cross its start, where it plays exactly once.
		Run("scene MainPrincess", "frames 1", "marker 3 found", "frames 55");
		Assert.False(Traced("audio Narration_3 plays music3"));
		Run("frames 15");
		Assert.Equal(1, Count("audio Narration_3 plays music3"));
		// ObdatraSoundA stops the narration, and ObdatraSoundOffA restarts it, giving a second
		// play; page 1's narration never plays.
		Run("press ObdatraSoundA", "frames 1");
		Assert.True(Traced("audio Narration_3 stops music3"));
		Run("frames 1", "press ObdatraSoundOffA", "frames 90");
		Assert.Equal(2, Count("audio Narration_3 plays music3"));
		Assert.False(Traced("audio Narration_1 plays music1"));
	}

	[Fact]
	public void HoldingTheStickTurnsAndWalksAndReleaseWaitsButNotDuringEnterOrTouch()
	{
		Run("scene MainPrincess", "frames 1", "marker 2 found", "frames 5");
		// The stick is drawn hidden during the entrance and shown once it is over.
		Assert.True(Drawn("ObdatraJoyHide"));
		Run("frames 65");
		Assert.True(Drawn("ObdatraJoyBg"));
		Player.TraceLines.Clear();
		// The hold point is 40 px right of and 40 px above the stick centre (328 − 288, 878 −
		// 918), and that point turns the character to 225 degrees about y.
		Run(Stick, "frames 10");
		Assert.True(Traced("animation Character_2 plays walk"));
		Assert.True(Traced("audio Character_2 plays 2_walk (loop)"));
		Assert.Equal(225f, Find("Character_2").transform.localEulerAngles.y, 2);
		Assert.NotEqual("(0, 0, 0)", Position("Character_2"));
		Run("release", "frames 2");
		Assert.True(Traced("animation Character_2 plays wait"));
		Assert.True(Traced("audio Character_2 plays 1_wait (loop)"));
		// A touch hides the stick again.
		Run("press Sparkle", "frames 2");
		Assert.True(Drawn("ObdatraJoyHide"));
	}

	[Fact]
	public void MenuBarSlidesOutAndInAndTheScanGuideHidesOnceACardIsFound()
	{
		Run("scene MainPrincess", "frames 2");
		Assert.True(Traced("animation Scan plays ani01"));
		Assert.True(Visible("Scan_guide"));
		Run("marker 1 found", "frames 20");
		Assert.False(Visible("Scan_guide"));
		// 1524.4 is the bar's resting x, and 1920 is the right edge of the 1920-wide screen.
		Assert.Equal(1524.4f, BarX(), 1);
		Run("press Prinshow_btn", "frames 10");
		Assert.Equal(1920f, BarX(), 1);
		Run("press Prinhidden_btn", "frames 4");
		// Four frames into the ten-frame return, the bar is between its two ends.
		Assert.InRange(BarX(), 1530f, 1910f);
		Run("frames 6");
		Assert.Equal(1524.4f, BarX(), 1);
	}

	/// <summary>The photo file that the media-scan intent names, under /mnt/sdcard (the code's folder).</summary>
	static string PhotoFile()
	{
		// Uses the last broadcast, so an earlier capture in the same run is not picked up.
		string intent = Player.TraceLines.FindLast(l => l.StartsWith("intent sendBroadcast"));
		Assert.Contains("android.intent.action.MEDIA_SCANNER_SCAN_FILE", intent);
		int at = intent.IndexOf("file:///sdcard/");
		return "/mnt/sdcard/" + intent.Substring(at + 15, intent.IndexOf(".png", at) + 4 - at - 15);
	}

	[Fact]
	public void CameraThenSaveWritesAPngAndSendsTheMediaScan()
	{
		Found(2);
		Run("press Camera", "frames 20");
		Assert.True(Traced("audio GUI_base plays shutter"));
		Assert.True(Drawn("captureBack"));
		Run("press captureSaveA");
		string file = PhotoFile();
		byte[] png = File.ReadAllBytes(file);
		// The photo is removed before the assertions, so a failing check does not leave it behind.
		File.Delete(file);
		// These are the first four bytes of the PNG signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, new[] { png[0], png[1], png[2], png[3] });
		Assert.True(Drawn("captureSave_ok"));
	}

	[Fact]
	public void ShareSendsTheShareIntentAndCloseResumesTheCharacter()
	{
		Found(2);
		Run("press Camera", "frames 20", "press captureShareA");
		// Share also writes a photo, which is removed before the checks.
		File.Delete(PhotoFile());
		Assert.Contains(Player.TraceLines, l => l.StartsWith("intent startActivity") && l.Contains("ACTION_SEND") && l.Contains("setType(image/png)"));
		// The stick is not drawn while the share screen is up. Close brings it back with PlayIndex
		// 1, and the stick can make the character walk again.
		Assert.False(Drawn("ObdatraJoyBg"));
		Run("press close", "frames 1");
		Assert.False(Drawn("captureBack"));
		Assert.True(Drawn("ObdatraJoyBg"));
		Assert.Equal(1, Find("Character_2").GetComponent<GlobalScript_12>().PlayIndex);
		Player.TraceLines.Clear();
		Run(Stick, "frames 3");
		Assert.True(Traced("animation Character_2 plays walk"));
	}

	[Fact]
	public void BStartIsSetOnlyWhenPreScriptNumAlreadyEqualsThePage()
	{
		// On the frame the marker is found, preScriptNum already holds 2, but the character
		// appears only one frame later; a page switch likewise keeps the old page for one frame.
		Run("scene MainPrincess", "frames 1", "marker 2 found", "frames 1");
		Assert.False(Visible("Character_2"));
		Assert.Equal(2, Check().preScriptNum);
		Run("frames 1");
		Assert.True(Visible("Character_2"));
		Run("frames 70", "marker 2 lost", "marker 3 found", "frames 1");
		Assert.True(Visible("Character_2"));
		Assert.False(Visible("Character_3"));
		Run("frames 1");
		Assert.False(Visible("Character_2"));
		Assert.True(Visible("Character_3"));
	}

	[Fact]
	public void GetFoundContentIDAnswersTheLastTrackedPage()
	{
		Run("scene MainPrincess", "frames 2");
		ObdatraCheckMarkerScript check = Check();
		// Before any marker is found, no page answers true.
		Assert.False(check.GetFoundContentID(1) || check.GetFoundContentID(2) || check.GetFoundContentID(3));
		Run("marker 2 found", "frames 2");
		Assert.True(check.GetFoundContentID(2));
		Assert.False(check.GetFoundContentID(1) || check.GetFoundContentID(3));
		Run("marker 2 lost", "frames 2");
		// Losing the card keeps page 2 as the answer, and only finding another page changes it.
		Assert.True(check.GetFoundContentID(2));
		Run("marker 3 found", "frames 2");
		Assert.True(check.GetFoundContentID(3));
		Assert.False(check.GetFoundContentID(2));
	}

	[Fact]
	public void EachTouchParticleSetAnswersItsOwnPage()
	{
		// Ordered by page, so page N's set is at index N − 1.
		string[] touch = { "PTC_cinderellaTouch_fx", "PTC_bellTouch_fx", "PTC_RapunzelTouch_fx" };
		for (int page = 1; page <= 3; page++)
		{
			Found(page);
			Player.TraceLines.Clear();
			Run("press Sparkle", "frames 5");
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(i == page - 1, Traced("particles " + touch[i] + " play"));
				Assert.Equal(i == page - 1, Visible(touch[i]));
			}
		}
	}
}
