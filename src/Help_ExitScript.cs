/*
 * Draws the top-right IMGUI buttons (sound, replay, help, home) and a full-screen help panel with
 * its own close button. Start must run first: it loads the textures, builds the styles that
 * reference them, and sizes the rects from the screen size at that moment. On each GUI pass, OnGUI
 * asks GetTrackerState which tracked page is visible, which updates ContentID, then picks the
 * "Target1"-tagged object whose ContentIDScript matches. It uses that object's "enter" animation
 * to decide whether replay and sound are live. The public flags are the shared state that other
 * scripts read, for example JoyStickScript reads help_onclick.
 */
using UnityEngine;
using Vuforia;

public class Help_ExitScript : MonoBehaviour {

	private Texture2D ReplayA;
	private Texture2D ReplayD;
	private Texture2D HelpA;
	private Texture2D HelpD;
	private Texture2D HomeA;
	private Texture2D HomeD;
	private Texture2D SoundA;
	private Texture2D SoundD;
	private Texture2D SoundOffA;
	private Texture2D SoundOffD;
	private Texture2D HelpHome;
	private Texture2D HelpMain;
	private Texture2D CloseA;
	private Texture2D CloseD;

	private GUIStyle ReplayStyle;
	private GUIStyle bReplayStyle;
	private GUIStyle HelpStyle;
	private GUIStyle HomeStyle;
	private GUIStyle HelpHomeStyle;
	private GUIStyle HelpMainStyle;
	private GUIStyle SoundStyle;
	private GUIStyle SoundOffStyle;
	private GUIStyle CloseStyle;

	private Rect ReplayRect;
	private Rect HelpRect;
	private Rect HomeRect;
	private Rect HelpHomeRect;
	private Rect CloseRect;
	private Rect SoundRect;
	private Rect SoundOffRect;

	private GameObject[] Targets;
	private GameObject Target;

	private ContentIDScript script_ContentId;

	private CheckMarkerScript checkMarkerScript;

	/// <summary>
	/// True while the help panel is open. OnGUI then hides every other button, and JoyStickScript
	/// suspends joystick input.
	/// </summary>
	public bool help_onclick = false;
	/// <summary>
	/// Both replay flags are only set here, when the active replay button is pressed; this class
	/// never clears them.
	/// </summary>
	public bool replay_onclick = false;
	public bool replay_onclick1 = false;
	public bool replay_ing = false;
	/// <summary>
	/// The help home image is drawn only when this equals 1, its starting value.
	/// </summary>
	private int PageCnt = 1;

	/// <summary>
	/// Latch that makes Sound_onclick be forced true only on the first pass after the marker starts
	/// showing, not on every pass.
	/// </summary>
	private bool isChangeState = false;
	/// <summary>
	/// True shows the sound-on icon. It is forced true each time the marker reappears and forced
	/// false whenever the marker is not showing.
	/// </summary>
	public bool Sound_onclick = true;

	/// <summary>
	/// Overwritten by GetTrackerState with the pageID of the first found marker, and used by OnGUI
	/// to choose Target.
	/// </summary>
	public int ContentID;

	/// <summary>
	/// The order matters: MakeBtnStyle reads the textures loaded just before it. Rects are computed
	/// once, so a later change in resolution is not picked up.
	/// </summary>
	void Start () {
		Targets = GameObject.FindGameObjectsWithTag ("Target1");
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript> ();
		GetButtonTextureFromResource();
		MakeBtnStyle ();
		GetButtonRect ();
	}

	public void GetButtonTextureFromResource()
	{
		ReplayA = Resources.Load("Images/GUI/ReplayA") as Texture2D;
		ReplayD = Resources.Load("Images/GUI/ReplayD") as Texture2D;
		HelpA = Resources.Load("Images/GUI/HelpA") as Texture2D;
		HelpD = Resources.Load("Images/GUI/HelpD") as Texture2D;
		HomeA = Resources.Load("Images/GUI/HomeA") as Texture2D;
		HomeD = Resources.Load("Images/GUI/HomeD") as Texture2D;
		SoundA = Resources.Load("Images/GUI/SoundA") as Texture2D;
		SoundD = Resources.Load("Images/GUI/SoundD") as Texture2D;
		SoundOffA = Resources.Load("Images/GUI/SoundOffA") as Texture2D;
		SoundOffD = Resources.Load("Images/GUI/SoundOffD") as Texture2D;

		HelpHome = Resources.Load("Images/GUI/helpBox_home") as Texture2D;
		HelpMain = Resources.Load("Images/GUI/helpBox_main") as Texture2D;

		CloseA = Resources.Load("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load("Images/GUI/close_gray") as Texture2D;
	}

	public void MakeBtnStyle()
	{
		ReplayStyle = new GUIStyle ();
		ReplayStyle.alignment = TextAnchor.MiddleCenter;
		ReplayStyle.normal.background = ReplayA;
		ReplayStyle.active.background = ReplayD;

		SoundStyle = new GUIStyle ();
		SoundStyle.alignment = TextAnchor.MiddleCenter;
		SoundStyle.normal.background = SoundA;
		SoundStyle.active.background = SoundD;
		
		bReplayStyle = new GUIStyle ();
		bReplayStyle.alignment = TextAnchor.MiddleCenter;
		bReplayStyle.normal.background = ReplayD;

		HelpStyle = new GUIStyle ();
		HelpStyle.alignment = TextAnchor.MiddleCenter;
		HelpStyle.normal.background = HelpA;
		HelpStyle.active.background = HelpD;

		HomeStyle = new GUIStyle ();
		HomeStyle.alignment = TextAnchor.MiddleCenter;
		HomeStyle.normal.background = HomeA;
		HomeStyle.active.background = HomeD;

		HelpHomeStyle = new GUIStyle ();
		HelpHomeStyle.alignment = TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background = HelpHome;

		HelpMainStyle = new GUIStyle ();
		HelpMainStyle.alignment = TextAnchor.MiddleCenter;
		HelpMainStyle.normal.background = HelpMain;

		CloseStyle = new GUIStyle ();
		CloseStyle.alignment = TextAnchor.MiddleCenter;
		CloseStyle.normal.background = CloseA;
		CloseStyle.active.background = CloseD;

	}

	/// <summary>
	/// Places four square buttons, each 6% of the width, right to left with 10px gaps, all at y=20.
	/// For a width of 1000: w=60, Home x=920, Help x=850, Replay x=780, Sound x=710, so Home ends
	/// 20px from the edge.
	/// </summary>
	public void GetButtonRect()
	{
		float mar = 10f;
		float w = Screen.width;
		float h = Screen.height;
		float startX = 0;
		float startY = 0;
		// The help panel covers the whole screen.
		HelpHomeRect = new Rect (startX, startY, w, h);

		w = Screen.width * 0.06f;
		h = w;
		startX = Screen.width - (w * 4) - (mar * 5);
		startY = mar * 2;
		SoundRect = new Rect (startX, startY, w, h);


		w = Screen.width * 0.06f;
		h = w;
		startX = Screen.width - (w * 3) - (mar * 4);
		startY = mar * 2;
		ReplayRect = new Rect (startX, startY, w, h);

		w = Screen.width * 0.06f;
		h = w;
		startX = Screen.width - (w * 2) - (mar * 3);
		startY = mar * 2;
		HelpRect = new Rect (startX, startY, w, h);

		w = Screen.width * 0.06f;
		h = w;
		startX = Screen.width - (w * 1) - (mar * 2);
		startY = mar * 2;
		HomeRect = new Rect (startX, startY, w, h);

		// For a width of 1000 the close button is 70px square at x=1000-70-40=890, y=40, inside
		// the panel's top-right corner.
		w = Screen.width * 0.07f;
		h = w;
		startX = HelpHomeRect.width - w - (mar * 4);
		startY = (HelpHomeRect.y + mar*4);
		CloseRect = new Rect (startX, startY, w, h);
	}
	void Update () {
		
	}

	public void OnGUI()
	{
		// Target keeps its last value when no marker is found or no ID matches.
		if (GetTrackerState ()) {
			for(int i=0;i<Targets.Length;i++)
			{
				script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
				if(ContentID == script_ContentId.ContentID)
				{
					Target = Targets[i];
				}
			}
		}

		// Replay is live only when a page is tracked or the marker is showing and the selected
		// target is not playing "enter". Otherwise the grey style is drawn and pressing it does
		// nothing.
		if ((GetTrackerState () || checkMarkerScript.IsShowing ()) &&
		    !Target.transform.GetComponent<Animation> ().IsPlaying ("enter")) {
			if (!help_onclick) {
				if (GUI.Button (ReplayRect, string.Empty, ReplayStyle)) {
					GetComponent<AudioSource> ().Play ();
					replay_onclick = true;
					replay_onclick1 = true;
				}
			}
		} else {
			if (!help_onclick) {
				if (GUI.Button (ReplayRect, string.Empty, bReplayStyle)) {

				}		
			}
		}

		// Help and Home both check help_onclick, so a Help press in this pass already hides Home
		// in the same pass.
		if (!help_onclick) {
			if (GUI.Button (HelpRect, string.Empty, HelpStyle)) {
				help_onclick = true;
				GetComponent<AudioSource> ().Play ();
			}
		}
		if (!help_onclick) {
			if (GUI.Button (HomeRect, string.Empty, HomeStyle)) {
				GetComponent<AudioSource> ().Play ();
				Application.LoadLevel("MenuDino");
			}
		}

		// The sound button appears only when the marker is showing and the entry animation has
		// finished.
		if (checkMarkerScript.IsShowing () && 
		    !Target.transform.GetComponent<Animation> ().IsPlaying ("enter")) {

			if(!isChangeState)
			{
				isChangeState = true;
				Sound_onclick = true;
			}

			if (checkMarkerScript.IsShowing () && !help_onclick) {
				if (GUI.Button (SoundRect, string.Empty, SoundStyle)) {
					if(Sound_onclick)
					{
						Sound_onclick = false;
					}
					else
					{
						Sound_onclick = true;
					}
				}

				// The icon swap happens after the button is drawn, so a toggle shows its new icon
				// from the next GUI pass.
				if(Sound_onclick )
				{
					SoundStyle.normal.background = SoundA;
					SoundStyle.active.background = SoundD;

				}
				else if(!Sound_onclick )
				{
					SoundStyle.normal.background = SoundOffA;
					SoundStyle.active.background = SoundOffD;	
				}
			}

		} else {
			// Losing the marker re-arms the latch and turns the sound icon state off.
			isChangeState = false;
			Sound_onclick = false;
		}

		// While help is open only the panel and the close button are drawn; closing plays the
		// click sound and returns to the normal buttons.
		if (help_onclick) {
			if(PageCnt == 1)
			{
				GUI.Label(HelpHomeRect, string.Empty, HelpHomeStyle);
			}
			if (GUI.Button (CloseRect, string.Empty, CloseStyle)) {
				GetComponent<AudioSource> ().Play ();
				help_onclick = false;
			}
		}
	}

	/// <summary>
	/// Returns true on the first "Target"-tagged object whose handler has markerfindFlag set, and
	/// copies its pageID into ContentID. With no match it returns false and ContentID keeps its
	/// previous value.
	/// </summary>
	public bool GetTrackerState()
	{

		GameObject[] targetObj = GameObject.FindGameObjectsWithTag("Target");
		foreach( GameObject obj in targetObj)
		{
			DefaultTrackableEventHandler script = obj.GetComponentInChildren<DefaultTrackableEventHandler>();
			if(script.markerfindFlag)
			{
				ContentID = script.pageID;
				return true;
			}
		}
		return false;
	}
}
