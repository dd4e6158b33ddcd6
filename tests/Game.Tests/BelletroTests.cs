/*
 * Drives the MainBelletro scene through host commands and checks the trace and the drawn textures.
 * A found card opens its video link one frame later, and again after each three-second wait while
 * it stays found. The last two tests set the card number on checkMarkerScript and start the
 * MoveToYoutube coroutine by hand.
 */
using UnityEngine;
using Xunit;

public class BelletroTests : GameTest
{
	const string Card2 = "url https://www.youtube.com/watch?v=M2cgndHuG04";

	/// <summary>
	/// Counts whole-line matches in the shared trace, so each repeat of the same link raises the
	/// count by one.
	/// </summary>
	static int Count(string line) { return Player.TraceLines.FindAll(l => l == line).Count; }

	static PinkBasebuttonScript Buttons() { return Player.Find("GUI_base").GetComponent<PinkBasebuttonScript>(); }

	[Fact]
	public void FoundCardOpensItsVideoAgainEveryThreeSecondsWhileInView()
	{
		Run("scene MainBelletro", "frames 3", "marker 2 found", "frames 1");
		Assert.Equal(1, Count(Card2));
		// Ninety frames after the first link keep the count at one, and the 91st frame adds the
		// second; once the card is lost, 120 frames add none.
		Run("frames 90");
		Assert.Equal(1, Count(Card2));
		Run("frames 1");
		Assert.Equal(2, Count(Card2));
		Run("marker 2 lost", "frames 120");
		Assert.Equal(2, Count(Card2));
	}

	[Fact]
	public void EachCardOpensItsOwnVideoAndPairedCardsShareOne()
	{
		string[] ids = { "761ae_KDg_Q&t=28s", "M2cgndHuG04", "GnHgEa0PMP4", "F2ORcoBoEe4&list=RDF2ORcoBoEe4", "oj-ZWXBzXBQ&t=40s", "F2ORcoBoEe4&list=RDF2ORcoBoEe4", "761ae_KDg_Q&t=28s", "oj-ZWXBzXBQ&t=40s" };
		// Each pass reloads the scene and clears the trace, so the trace holds only the marker
		// line and one link; entries 4 and 6, 1 and 7, and 5 and 8 of ids are equal.
		for (int card = 1; card <= 8; card++)
		{
			Run("scene MainBelletro", "frames 1");
			Player.TraceLines.Clear();
			Run("marker " + card + " found", "frames 1");
			Assert.Equal(new[] { "marker ImageTarget_" + card + " TRACKED", "url https://www.youtube.com/watch?v=" + ids[card - 1] }, Player.TraceLines.ToArray());
		}
	}

	[Fact]
	public void ContinuousAutofocusIsSetWhenTrackingStartsAndOnResume()
	{
		Run("scene MainBelletro", "frames 1");
		Assert.Equal(new[] { "scene MainBelletro", "focus FOCUS_MODE_CONTINUOUSAUTO" }, Player.TraceLines.ToArray());
		Player.TraceLines.Clear();
		// A pause traces normal focus and a resume sets continuous autofocus again, in that order.
		Run("pause", "resume");
		Assert.Equal(new[] { "focus FOCUS_MODE_NORMAL", "focus FOCUS_MODE_CONTINUOUSAUTO" }, Player.TraceLines.ToArray());
	}

	[Fact]
	public void HelpOpensTheOverlayCloseShutsItHomeLoadsTheMenu()
	{
		Run("scene MainBelletro", "frames 1");
		Player.TraceLines.Clear();
		Run("press Que_ObdatraA", "frames 1");
		Assert.Equal(new[] { "audio GUI_base plays click" }, Player.TraceLines.ToArray());
		Assert.True(Drawn("helpBox_Pink"));
		Assert.False(Drawn("Que_ObdatraA") || Drawn("Home_ObdatraA"));

		Run("press close", "frames 1");
		Assert.False(Drawn("helpBox_Pink") || Drawn("close"));
		Assert.True(Drawn("Que_ObdatraA") && Drawn("Home_ObdatraA"));

		Player.TraceLines.Clear();
		Run("press Home_ObdatraA");
		Assert.Equal("audio GUI_base plays click", Player.TraceLines[0]);
		Assert.Equal("MenuBelletro", Player.SceneName);
	}

	[Fact]
	public void MoveToYoutubeClearsTheCardNumberAndFoundFlagThenWaitsThreeSeconds()
	{
		Run("scene MainBelletro", "frames 1");
		PinkBasebuttonScript buttons = Buttons();
		buttons.checkMarkerScript.MarkerNum = 3;
		buttons.checkMarkerScript.markerfindFlag = true;
		// The coroutine's first step runs at once, before any frame, so the link, the cleared
		// number and flag, and the still-false YoutubeFlag are all checked right after it; 90
		// frames later the flag is set.
		buttons.StartCoroutine(buttons.MoveToYoutube());

		Assert.True(Traced("url https://www.youtube.com/watch?v=GnHgEa0PMP4"));
		Assert.Equal(0, buttons.checkMarkerScript.MarkerNum);
		Assert.False(buttons.checkMarkerScript.markerfindFlag);
		Assert.False(buttons.YoutubeFlag);
		Run("frames 90");
		Assert.True(buttons.YoutubeFlag);
	}

	[Fact]
	public void NumberOutsideOneToEightOpensNothing()
	{
		Run("scene MainBelletro", "frames 1");
		PinkBasebuttonScript buttons = Buttons();
		// 0 and 9 lie just outside one to eight: neither traces a link, yet each leaves the number
		// at 0.
		foreach (int n in new[] { 0, 9 })
		{
			buttons.checkMarkerScript.MarkerNum = n;
			buttons.StartCoroutine(buttons.MoveToYoutube());
			Assert.Equal(0, buttons.checkMarkerScript.MarkerNum);
		}
		Assert.DoesNotContain(Player.TraceLines, l => l.StartsWith("url "));
	}
}
