/*
 * Draws an immediate-mode GUI overlay made of a home button, a menu bar of activity buttons that
 * slides in and out, and timed caption images. Start reads the target number from PlayerPrefs,
 * loads the textures, and then builds the styles that hold them. Update rebuilds every rectangle
 * from the screen size and advances the slide counter cnt. OnGUI draws the buttons in those
 * rectangles. Clicking a button sets the public mode flags and plays the click sound.
 */
using UnityEngine;

public class EventbuttonScript : MonoBehaviour {

	/// <summary>
	/// True while the bar slides into view or rests there, and false while it slides out or stays
	/// hidden. Starting at true with cnt at 0 makes the bar slide in when the scene opens.
	/// </summary>
	public bool menu_open = true;
	/// <summary>
	/// Once true, the bar background and the menu toggle are no longer drawn, and for targets 1, 2,
	/// 4, 5, 6 and 11 neither are the puzzle and activity buttons. Only the puzzle button sets it,
	/// and nothing here clears it.
	/// </summary>
	public bool menu_show;
	public bool onclick;

	/// <summary>
	/// Each mode button sets its own flag and clears the others, except the habitat button, which
	/// also sets wait.
	/// </summary>
	public bool threat;
	public bool play;
	public bool wait;
	public bool even;
	public bool habitat;
	/// <summary>
	/// Gates the identification caption for targets 8 and 9. Every button here sets it false, and
	/// none sets it true.
	/// </summary>
	public bool even_text;

	//instant index
	public int targetNum;
	/// <summary>
	/// cnt rises by one per Update, so a slide lasts FRAME_RATE updates, not a fixed time.
	/// </summary>
	private float FRAME_RATE = 10; // cnt/FRAME_RATE = 추가되는 값 (ex. 메뉴창이 나타나는 시간 = FRAME_RATE)
	/// <summary>
	/// Slide progress from 0 to FRAME_RATE. For example, cnt 5 puts the bar halfway. The menu
	/// toggle resets it to 0.
	/// </summary>
	public float cnt = 0;
	/// <summary>
	/// Seconds each caption has been shown, counted at repaint events only.
	/// </summary>
	private float play_cnt = 0;
	private float even_cnt = 0;
	private bool eventTime = false;

	/// <summary>
	/// In each pair, A is the idle background and D the pressed one. MenuA and MenuD are the
	/// exception: menu_open picks between them.
	/// </summary>
	private Texture2D MenuA;
	private Texture2D MenuD;
	private Texture2D FinishA;
	private Texture2D FinishD;
	private Texture2D Menubar;
	private Texture2D ThreatA;
	private Texture2D ThreatD;
	private Texture2D PlayA;
	private Texture2D PlayD;
	private Texture2D WaitA;
	private Texture2D WaitD;
	private Texture2D FossilA;
	private Texture2D FossilD;
	private Texture2D IdenA;
	private Texture2D IdenD;
	private Texture2D PuzzleA;
	private Texture2D PuzzleD;
	private Texture2D StudyA;
	private Texture2D StudyD;
	private Texture2D HabitatA;
	private Texture2D HabitatD;

	private Texture2D text_fossil;
	private Texture2D text_play;
	private Texture2D text_identy1;
	private Texture2D text_identy2;

	private Rect MenuRect;
	private Rect FinishRect;
	private Rect MenubarRect;
	private Rect ThreatRect;
	private Rect PlayRect;
	private Rect WaitRect;
	private Rect EventRect;
	private Rect HabitatRect;

	private Rect text_fossilRect;
	private Rect text_playRect;
	private Rect text_identy1Rect;
	private Rect text_identy2Rect;

	private GUIStyle MenuStyle;
	private GUIStyle FinishStyle;
	private GUIStyle MenubarStyle;
	private GUIStyle ThreatStyle;
	private GUIStyle PlayStyle;
	private GUIStyle WaitStyle;
	private GUIStyle IdenStyle;
	private GUIStyle PuzzleStyle;
	private GUIStyle StudyStyle;
	private GUIStyle FossilStyle;
	private GUIStyle HabitatStyle;

	private GUIStyle text_fossilStyle;
	private GUIStyle text_playStyle;
	private GUIStyle text_identy1Style;
	private GUIStyle text_identy2Style;

	// Use this for initialization
	void Start () {

		// GetInt returns 0 for a missing key, and 0 matches no target group, which leaves only the
		// home button, the bar and the toggle.
		targetNum = PlayerPrefs.GetInt("TargetNum");

		// Each style keeps the texture reference it was given when built, so the textures must
		// load first.
		GetButtonTextureFromResource ();
		MakeBtnStyle ();

		transform.GetComponent<AudioSource> ().loop = false;
		transform.GetComponent<AudioSource> ().Stop ();
	}

	// Update is called once per frame
	void Update () {
		GetButtonRect ();
	}

	/// <summary>
	/// makeButtons needs OnGUI context, so it is called here; it draws the home button too.
	/// </summary>
	public void OnGUI () {

		makeButtons ();
	}

	public void makeButtons () {
		if (GUI.Button(FinishRect, string.Empty, FinishStyle)) {
			transform.GetComponent<AudioSource>().Play();
			Application.LoadLevel("eventTOsmart");
		}

		// IMGUI draws in call order, so the buttons drawn after this background appear on top of
		// it.
		if (!menu_show) {
			GUI.Label (MenubarRect, string.Empty, MenubarStyle);
		}

		if (play) {
			// The play caption stays up for about 2 seconds after play is selected.
			// It resets only when play is cleared, so choosing play again while it is still set
			// does not show the caption again.
			if (play_cnt <= 2) {
				GUI.Label(text_playRect, string.Empty, text_playStyle);
				// OnGUI can run several times per frame, so deltaTime is added at repaint only.
				if (Event.current.type == EventType.Repaint)
					play_cnt += Time.deltaTime;
			}
		} else {
			play_cnt = 0;
		}

		// Clicking the puzzle button sets menu_show, which hides this branch, the bar background
		// and the toggle from then on.
		if (targetNum == 1 || targetNum == 2 || targetNum == 4 || targetNum == 5 || targetNum == 6 || targetNum == 11) {
			if (!menu_show) {
				if (GUI.Button (EventRect, string.Empty, PuzzleStyle)) {
					wait = false;
					threat = false;
					play = false;
					even = true;
					habitat = false;
					onclick = true;
					menu_show = true;
					transform.GetComponent<AudioSource> ().Play ();
				}
				MakeActivityButtons ();
			}
		} else if (targetNum == 3 || targetNum == 7 || targetNum == 10 || targetNum == 12) {

			// For targets 3, 7, 10 and 12, the fossil caption stays up for about 2 seconds after
			// even is set. Choosing another mode clears even and resets the timer.
			if (even) {
				if (even_cnt <= 2) {
					if (Event.current.type == EventType.Repaint)
						even_cnt += Time.deltaTime;
					GUI.Label(text_fossilRect, string.Empty, text_fossilStyle);
				}
			} else {
				even_cnt = 0;
			}

			if (GUI.Button (EventRect, string.Empty, FossilStyle)) {
				wait = false;
				threat = false;
				play = false;
				even = true;
				habitat = false;
				onclick = true;
				transform.GetComponent<AudioSource> ().Play ();
			}
			MakeActivityButtons ();
		} else if (targetNum == 8 || targetNum == 9) {
			if (GUI.Button (EventRect, string.Empty, IdenStyle)) {
				wait = false;
				threat = false;
				play = false;
				even = true;
				habitat = false;
				onclick = true;
				even_text = false;
				transform.GetComponent<AudioSource> ().Play ();
			}
			MakeActivityButtons ();
			
			if (even_text && targetNum == 8) {
				GUI.Label (text_identy1Rect, string.Empty, text_identy1Style);
			} else if (even_text && targetNum == 9) {
				GUI.Label (text_identy2Rect, string.Empty, text_identy2Style);
			}
		}

		// The toggle flips menu_open and resets cnt, so the slide starts again from the other end.
		// Closing a fully open bar starts it flush right and moves it off-screen.
		if (!menu_show) {
			if (GUI.Button (MenuRect, string.Empty, MenuStyle)) {
				if (!menu_open) {
					cnt = 0;
					menu_open = true;
				} else {
					cnt = 0;
					menu_open = false;
				}
				transform.GetComponent<AudioSource> ().Play ();
			}
		}

		// The texture is swapped after the button is drawn, so the change shows from the next GUI
		// pass.
		if (!menu_open) {
			MenuStyle.normal.background = MenuA;
		} else {
			MenuStyle.normal.background = MenuD;
		}
	}

	/// <summary>
	/// Loading with an as-cast gives null for a missing asset. MenuA must load, because
	/// GetButtonRect reads its size.
	/// </summary>
	public void GetButtonTextureFromResource() {

		MenuA = Resources.Load("Images/GUI/hidden_btn") as Texture2D;
		MenuD = Resources.Load("Images/GUI/show_btn") as Texture2D;

		Menubar = Resources.Load("Images/GUI/Bt_bg") as Texture2D;

		FinishA = Resources.Load("Images/GUI/HomeA") as Texture2D;
		FinishD = Resources.Load("Images/GUI/HomeD") as Texture2D;

		ThreatA = Resources.Load("Images/GUI/ThreatA") as Texture2D;
		ThreatD = Resources.Load("Images/GUI/ThreatD") as Texture2D;

		PlayA = Resources.Load("Images/GUI/PlayA") as Texture2D;
		PlayD = Resources.Load("Images/GUI/PlayD") as Texture2D;

		FossilA = Resources.Load("Images/GUI/FossilA") as Texture2D;
		FossilD = Resources.Load("Images/GUI/FossilD") as Texture2D;

		IdenA = Resources.Load("Images/GUI/IdenA") as Texture2D;
		IdenD = Resources.Load("Images/GUI/IdenD") as Texture2D;

		PuzzleA = Resources.Load("Images/GUI/PuzzleA") as Texture2D;
		PuzzleD = Resources.Load("Images/GUI/PuzzleD") as Texture2D;

		StudyA = Resources.Load("Images/GUI/StudyA") as Texture2D;
		StudyD = Resources.Load("Images/GUI/StudyD") as Texture2D;

		WaitA = Resources.Load("Images/GUI/WaitA") as Texture2D;
		WaitD = Resources.Load("Images/GUI/WaitD") as Texture2D;

		HabitatA = Resources.Load("Images/GUI/HabitatA") as Texture2D;
		HabitatD = Resources.Load("Images/GUI/HabitatD") as Texture2D;

		// Only the captions are localized: a Korean system language picks the A_corea set, and
		// every other language gets the default set.
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			text_fossil = Resources.Load("Images/GUI/A_corea/ko_text_fossil") as Texture2D;
			text_play = Resources.Load("Images/GUI/A_corea/ko_text_play") as Texture2D;
			text_identy1 = Resources.Load("Images/GUI/A_corea/ko_text_identy1") as Texture2D;
			text_identy2 = Resources.Load("Images/GUI/A_corea/ko_text_identy2") as Texture2D;
		}
		else
		{
			text_fossil = Resources.Load("Images/GUI/text_fossil") as Texture2D;
			text_play = Resources.Load("Images/GUI/text_play") as Texture2D;
			text_identy1 = Resources.Load("Images/GUI/text_identy1") as Texture2D;
			text_identy2 = Resources.Load("Images/GUI/text_identy2") as Texture2D;
		}
	}

	/// <summary>
	/// Buttons draw an empty string, so the background texture is their whole look: normal at rest,
	/// active while pressed.
	/// </summary>
	public void MakeBtnStyle() {
		MenuStyle = new GUIStyle ();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = MenuD;

		MenubarStyle = new GUIStyle ();
		MenubarStyle.alignment = TextAnchor.MiddleCenter;
		MenubarStyle.normal.background = Menubar;

		FinishStyle = new GUIStyle();
		FinishStyle.alignment = TextAnchor.MiddleCenter;
		FinishStyle.normal.background = FinishA;
		FinishStyle.active.background = FinishD;

		ThreatStyle = new GUIStyle();
		ThreatStyle.alignment = TextAnchor.MiddleCenter;
		ThreatStyle.normal.background = ThreatA;
		ThreatStyle.active.background = ThreatD;

		WaitStyle = new GUIStyle();
		WaitStyle.alignment = TextAnchor.MiddleCenter;
		WaitStyle.normal.background = WaitA;
		WaitStyle.active.background = WaitD;

		PlayStyle = new GUIStyle();
		PlayStyle.alignment = TextAnchor.MiddleCenter;
		PlayStyle.normal.background = PlayA;
		PlayStyle.active.background = PlayD;

		IdenStyle = new GUIStyle();
		IdenStyle.alignment = TextAnchor.MiddleCenter;
		IdenStyle.normal.background = IdenA;
		IdenStyle.active.background = IdenD;

		PuzzleStyle = new GUIStyle();
		PuzzleStyle.alignment = TextAnchor.MiddleCenter;
		PuzzleStyle.normal.background = PuzzleA;
		PuzzleStyle.active.background = PuzzleD;

		StudyStyle = new GUIStyle();
		StudyStyle.alignment = TextAnchor.MiddleCenter;
		StudyStyle.normal.background = StudyA;
		StudyStyle.active.background = StudyD;

		FossilStyle = new GUIStyle();
		FossilStyle.alignment = TextAnchor.MiddleCenter;
		FossilStyle.normal.background = FossilA;
		FossilStyle.active.background = FossilD;

		HabitatStyle = new GUIStyle();
		HabitatStyle.alignment = TextAnchor.MiddleCenter;
		HabitatStyle.normal.background = HabitatA;
		HabitatStyle.active.background = HabitatD;

		text_fossilStyle = new GUIStyle ();
		text_fossilStyle.alignment = TextAnchor.MiddleCenter;
		text_fossilStyle.normal.background = text_fossil;

		text_playStyle = new GUIStyle ();
		text_playStyle.alignment = TextAnchor.MiddleCenter;
		text_playStyle.normal.background = text_play;

		text_identy1Style = new GUIStyle ();
		text_identy1Style.alignment = TextAnchor.MiddleCenter;
		text_identy1Style.normal.background = text_identy1;

		text_identy2Style = new GUIStyle ();
		text_identy2Style.alignment = TextAnchor.MiddleCenter;
		text_identy2Style.normal.background = text_identy2;

	}

	/// <summary>
	/// All sizes are in pixels, taken from the screen size. On a 1000 by 600 screen, the home
	/// button is 60 square at x 930, y 10, and the fossil and play captions are 600 by 90 at x 200,
	/// y 255.
	/// </summary>
	public void GetButtonRect() {

		float offset = 10f;

		float width = Screen.width * 0.06f;
		float height = width;

		float x = Screen.width - width - offset;
		float y = offset;

		FinishRect = new Rect(x, y, width, height); // return Home

		//text_fossil
		width = Screen.width * 0.6f;
		height = Screen.height * 0.15f;

		x = (Screen.width - width)*0.5f;
		y = (Screen.height - height)*0.5f;

		text_fossilRect = new Rect (x, y, width, height);

		//text_play
		width = Screen.width * 0.6f;
		height = Screen.height * 0.15f;
		
		x = (Screen.width - width)*0.5f;
		y = (Screen.height - height)*0.5f;
		
		text_playRect = new Rect (x, y, width, height);

		width = Screen.width * 0.7f;
		height = Screen.height * 0.2f;
		
		x = (Screen.width - width)*0.5f;
		y = offset*2;
		
		text_identy1Rect = new Rect (x, y, width, height);

		width = Screen.width * 0.7f;
		height = Screen.height * 0.2f;
		
		x = (Screen.width - width)*0.5f;
		y = offset*2;
		
		text_identy2Rect = new Rect (x, y, width, height);

		// 0.27 of a third of the width equals 0.09 of the width, which is one button's size, as in
		// the closed branch.
		float menubar_height = Screen.width / 3f;
		float width_height = (float)MenuA.width / MenuA.height;

		// cnt counts 0, 1, up to FRAME_RATE and is then held. At 0 the bar lies just past the
		// right edge, and at FRAME_RATE it sits flush right.
		if (menu_open) {
			if (cnt < FRAME_RATE) {
				cnt++;
			} else {
				cnt = FRAME_RATE;
			}

			offset = 10.0f;
			// Five buttons at 9% of the width plus six 10-pixel gaps. On a 1000-wide screen that
			// is 450 + 60 = 510.
			width = Screen.width * 0.09f * 5 + (offset * 6);
			height = menubar_height * 0.27f;
			x = Screen.width - width * (cnt / FRAME_RATE);
			y = Screen.height - height - offset;

			MenubarRect = new Rect (x, y, width, height);

			width = MenubarRect.height * width_height;
			x = Screen.width - width - (MenubarRect.width * (cnt / FRAME_RATE));

			MenuRect = new Rect (x, y, width, height);

			width = Screen.width * 0.09f;
			height = width;

			// The slots run right to left: Threat, Event, Habitat, Play, Wait. Each is one button
			// width plus 10 pixels further left. Fully open on a 1000-wide screen, they sit at x
			// 900, 800, 700, 600 and 500. While the bar slides, the bar width times (1 − progress)
			// shifts them all right.
			x = Screen.width - width - offset + MenubarRect.width - (MenubarRect.width * (cnt / FRAME_RATE));
			y = Screen.height - height - offset;

			ThreatRect = new Rect (x, y, width, height);

			x = Screen.width - width * 2 - (offset * 2) + MenubarRect.width - (MenubarRect.width * (cnt / FRAME_RATE));

			EventRect = new Rect (x, y, width, height);

			x = Screen.width - width * 3 - (offset * 3) + MenubarRect.width - (MenubarRect.width * (cnt / FRAME_RATE));
			
			HabitatRect = new Rect (x, y, width, height);

			x = Screen.width - width * 4 - (offset * 4) + MenubarRect.width - (MenubarRect.width * (cnt / FRAME_RATE));
			
			PlayRect = new Rect (x, y, width, height);

			x = Screen.width - width * 5 - (offset * 5) + MenubarRect.width - (MenubarRect.width * (cnt / FRAME_RATE));
			
			WaitRect = new Rect (x, y, width, height);

		} else {
			// Close slide: the bar starts flush right at cnt 0 and ends fully past the right edge
			// at FRAME_RATE.
			offset = 10.0f;
			if (cnt < FRAME_RATE) {
				cnt++;
			} else {
				cnt = FRAME_RATE;
			}

			width = Screen.width * 0.09f * 5 + (offset * 6); 
			height = Screen.width * 0.09f;
			x = Screen.width - width + (width * (cnt / FRAME_RATE));
			y = Screen.height - height - offset;

			MenubarRect = new Rect (x, y, width, height);


			height = Screen.width * 0.09f;
			width = height * ((float)MenuA.width / MenuA.height);
			
			// At full progress this gives x = Screen.width − toggle width, so the toggle stays on
			// screen to reopen the bar.
			x = Screen.width - MenubarRect.width - width + (MenubarRect.width * (cnt / FRAME_RATE));
			y = Screen.height - height - offset;
			
			MenuRect = new Rect (x, y, width, height);

			width = Screen.width * 0.09f;
			height = width;

			// At full progress on a 1000-wide screen, Threat sits at 900 + 510 = 1410, off-screen.
			x = Screen.width - width - offset + (MenubarRect.width * (cnt / FRAME_RATE));
			y = Screen.height - height - offset;

			ThreatRect = new Rect (x, y, width, height);

			x = Screen.width - width * 2 - offset*2 + (MenubarRect.width * (cnt / FRAME_RATE));

			EventRect = new Rect (x, y, width, height);

			x = Screen.width - width * 3 - offset*3 + (MenubarRect.width * (cnt / FRAME_RATE));

			HabitatRect = new Rect (x, y, width, height);

			x = Screen.width - width * 4 - offset*4 + (MenubarRect.width * (cnt / FRAME_RATE));

			PlayRect = new Rect (x, y, width, height);

			x = Screen.width - width * 5 - offset*5 + (MenubarRect.width * (cnt / FRAME_RATE));
			
			WaitRect = new Rect (x, y, width, height);

		}
	}


	/// <summary>
	/// Sets menu_open without resetting cnt, so an open bar stays where it is.
	/// </summary>
	private void MakeActivityButtons(){
		if (GUI.Button(ThreatRect, string.Empty, ThreatStyle)) {
			wait = false;
			threat = true;
			play = false;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			
			transform.GetComponent<AudioSource>().Play();
		}
		
		if (GUI.Button(PlayRect, string.Empty, PlayStyle)) {
			wait = false;
			threat = false;
			play = true;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			
			transform.GetComponent<AudioSource>().Play();
		}
		
		if(GUI.Button(WaitRect, string.Empty, WaitStyle)) {
			wait = true;
			threat = false;
			play = false;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			
			transform.GetComponent<AudioSource>().Play();
		}
		
		if (GUI.Button(HabitatRect, string.Empty, HabitatStyle)) {
			wait = true;
			threat = false;
			play = false;
			even = false;
			habitat = true;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			
			transform.GetComponent<AudioSource>().Play();
		}
	}

}
