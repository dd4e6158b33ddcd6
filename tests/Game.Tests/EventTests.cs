/*
 * Checks the globalevent scene, which takes its card from the TargetNum pref set before loading.
 * It covers the creature shown, drag rotation and pinch scaling, the sliding menu, the timed
 * captions, the event button per card, Korean captions, the wait wrap modes and the touch-reject
 * rectangles. Textures gives the drawn textures in draw order, and Bar gives the menu background's
 * rectangle.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class EventTests : GameTest
{
	static Transform Model(int k) { return Player.Find("Dino" + k).transform; }

	static string[] Textures() { return Player.Drawn.ConvertAll(d => d.Texture).ToArray(); }

	static Rect Bar() { return Player.Drawn.Find(d => d.Texture == "Bt_bg").Rect; }

	static void AssertEuler(float x, float y, float z, Vector3 e)
	{
		Assert.Equal(x, e.x, 2);
		Assert.Equal(y, e.y, 2);
		Assert.Equal(z, e.z, 2);
	}

	[Fact]
	public void ViewerShowsTheCardsCreatureWaitingAndTouchTurnsAndScalesIt()
	{
		Run("prefs TargetNum 3", "scene globalevent", "frames 10");
		Assert.Equal(new[] { "scene globalevent", "audio Creature3 plays 1_idle (loop)", "animation Dino3 plays wait", "audio Dino3 plays 1_idle (loop)" }, Player.TraceLines.ToArray());
		List<string> visible = new List<string>();
		// Gathers the names of every object whose Renderer is enabled, so the check also proves
		// that no other creature shows.
		foreach (GameObject go in Player.AllObjects()) if (go.GetComponent<Renderer>() != null && go.GetComponent<Renderer>().enabled) visible.Add(go.name);
		Assert.Equal(new[] { "Dino3" }, visible.ToArray());

		// 0.8 degrees a pixel. Pitch first: the yaw is then still about the world Y axis, and the
		// second pitch about the model's own X axis; either one the other way would tilt about Z.
		Run("drag 0 25", "drag 50 0", "drag 0 25");
		// Each 25-pixel pitch drag is 20 degrees, 40 in all, and the 50-pixel yaw drag is 40
		// degrees the other way, read back as 320.
		AssertEuler(40, 320, 0, Model(3).rotation.eulerAngles);

		Run("pinch 100", "pinch 100", "pinch -100");
		// Each pinch steps the scale by 0.05 whatever its size, so two pinches out and one in
		// leave 1 + 0.05 = 1.05.
		Assert.Equal(1.05f, Model(3).localScale.x, 3);
	}

	[Fact]
	public void EventMenuSlidesShowsCaptionsForAboutTwoSecondsAndGoesHome()
	{
		Run("prefs TargetNum 3", "scene globalevent", "frames 10");
		// The 924-pixel bar rests flush with the right edge, is halfway out after 5 frames of
		// show, fully off at 1920 after 10, and hide returns it in 10.
		Assert.Equal(1920 - 924, Bar().x, 1);

		Run("press show_btn", "frames 5");
		Assert.Equal(1920 - 924 / 2, Bar().x, 1);
		Run("frames 5");
		Assert.Equal(1920, Bar().x, 1);
		Run("press hidden_btn", "frames 10");
		Assert.Equal(1920 - 924, Bar().x, 1);

		foreach (string button in new[] { "PlayA", "FossilA" })
		{
			string caption = button == "PlayA" ? "text_play" : "text_fossil";
			// The caption is still drawn after 57 frames and gone by 63, about two seconds.
			Run("press " + button, "frames 57");
			Assert.True(Drawn(caption));
			Run("frames 6");
			Assert.False(Drawn(caption));
		}

		Player.TraceLines.Clear();
		Run("press HomeA");
		Assert.Equal("audio GUI_base plays click", Player.TraceLines[0]);
		Assert.Equal("eventTOsmart", Player.SceneName);
	}

	[Fact]
	public void TouchRejectBlocksOnlyPointsStrictlyInsideItsRects()
	{
		TouchRejectScript reject = new TouchRejectScript();
		reject.noneTouchRects.Clear();
		Assert.False(reject.TouchRejectCheckFromTouchPosition(new Vector2(50, 30)));

		// The rectangle spans x 10 to 110 and y 10 to 60: points on its left, right or bottom edge
		// are not rejected, and only (50, 30) inside it is.
		reject.noneTouchRects.Add(new Rect(10, 10, 100, 50));
		Assert.True(reject.TouchRejectCheckFromTouchPosition(new Vector2(50, 30)));
		Assert.False(reject.TouchRejectCheckFromTouchPosition(new Vector2(10, 30)));
		Assert.False(reject.TouchRejectCheckFromTouchPosition(new Vector2(110, 30)));
		Assert.False(reject.TouchRejectCheckFromTouchPosition(new Vector2(50, 60)));
		Assert.False(reject.TouchRejectCheckFromTouchPosition(new Vector2(200, 200)));
		reject.noneTouchRects.Clear();
	}

	[Fact]
	public void TheCardDecidesTheEventButtonAndPuzzleHidesTheMenu()
	{
		// Indexed by card number, so entry 0 is unused: cards 3, 7 and 10 get FossilA, 8 and 9 get
		// IdenA, the rest PuzzleA.
		string[] button = { null, "PuzzleA", "PuzzleA", "FossilA", "PuzzleA", "PuzzleA", "PuzzleA", "FossilA", "IdenA", "IdenA", "FossilA" };
		for (int k = 1; k <= 10; k++)
		{
			Run("prefs TargetNum " + k, "scene globalevent", "frames 10");
			Assert.Equal(new[] { "HomeA", "Bt_bg", button[k], "ThreatA", "PlayA", "WaitA", "HabitatA", "show_btn" }, Textures());
		}

		// Pressing PuzzleA leaves only the home button drawn.
		Run("prefs TargetNum 1", "scene globalevent", "frames 10", "press PuzzleA", "frames 1");
		Assert.Equal(new[] { "HomeA" }, Textures());
	}

	[Fact]
	public void KoreanSystemsGetTheKoreanCaptions()
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		// The culture is set process-wide and restored in finally, so later tests run with the
		// culture they had before.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		try
		{
			Run("prefs TargetNum 3", "scene globalevent", "frames 10", "press PlayA", "frames 1");
			Assert.True(Drawn("ko_text_play"));
			Run("press FossilA", "frames 1");
			Assert.True(Drawn("ko_text_fossil"));
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void FirstTwoCreaturesLoopWaitAndTheOthersHoldItsLastFrame()
	{
		Run("prefs TargetNum 1", "scene globalevent", "frames 1");
		for (int k = 1; k <= 10; k++)
		{
			// Only cards 1 and 2 loop their wait animation; 3 to 10 hold its last frame.
			Assert.Equal(k <= 2 ? WrapMode.Loop : WrapMode.ClampForever, Model(k).GetComponent<Animation>()["wait"].wrapMode);
		}
	}

	[Fact]
	public void ScaleStopsAtItsLimits()
	{
		Run("prefs TargetNum 1", "scene globalevent", "frames 1");
		for (int i = 0; i < 15; i++) Run("pinch 50");
		// Only x is checked before a step, and ten float steps from 1 end just under 1.5: one more.
		Assert.Equal(1.55f, Model(1).localScale.x, 3);
		// Twenty-five pinches in from 1.55 stop at the lower limit of 0.5.
		for (int i = 0; i < 25; i++) Run("pinch -50");
		Assert.Equal(0.5f, Model(1).localScale.x, 3);
	}
}
