/*
 * Draws the Sound, Replay, Help and Home buttons along the top right and a full-screen help page,
 * and keeps public click flags such as help_onclick, which ObdatraJoyStickScript reads. Start must
 * load the textures before building the styles, since MakeBtnStyle reads the texture fields. The
 * rects are then laid out from the screen size. Each OnGUI pass asks the objects tagged "Target"
 * which page is tracked and stores it in ContentID. That ID picks the matching "Target1" object,
 * whose "enter" animation decides whether Replay and Sound are live. While help_onclick is set,
 * the four buttons are hidden and only the help page and its Close button are drawn.
 */
using UnityEngine;
using Vuforia;

public class ObdatraHelp_ExitScript : MonoBehaviour
{
		/// <summary>
		/// In each pair, the A texture is the normal background and the D texture is the pressed
		/// background of that button's style.
		/// </summary>
		private Texture2D ReplayA, ReplayD;
		private Texture2D HelpA, HelpD;
		private Texture2D HomeA, HomeD;
		private Texture2D SoundA, SoundD;
		private Texture2D SoundOffA, SoundOffD;
		private Texture2D HelpHome, HelpMain, CloseA, CloseD;
		/// <summary>
		/// bReplayStyle shows the pressed Replay image as its normal background and is drawn with
		/// no action, as the disabled Replay button.
		/// </summary>
		private GUIStyle ReplayStyle, bReplayStyle, HelpStyle, HomeStyle, HelpHomeStyle, HelpMainStyle, SoundStyle, SoundOffStyle, CloseStyle;
		private Rect ReplayRect, HelpRect, HomeRect, HelpHomeRect, HelpMainRect, CloseRect, SoundRect, SoundOffRect;


		/// <summary>
		/// Targets is filled once in Start from objects tagged "Target1". Target keeps the last
		/// match across frames.
		/// </summary>
		private GameObject[] Targets;
		private GameObject Target;

		private ContentIDScript script_ContentId;
		private ObdatraCheckMarkerScript checkMarkerScript;
		/// <summary>
		/// No method here changes PageCnt, so only the first help page is drawn.
		/// </summary>
		private int PageCnt = 1;
		/// <summary>
		/// Page ID of the first tracked target, written by GetTrackerState. It keeps its last value
		/// while nothing is tracked.
		/// </summary>
		public int ContentID;
		public bool help_onclick = false;

		/// <summary>
		/// Both replay flags are set together on a Replay click, and this class never clears them.
		/// </summary>
		public bool replay_onclick = false;
		public bool replay_onclick1 = false;
		public bool replay_ing = false;

		/// <summary>
		/// Forced false whenever no marker is shown or "enter" is playing, and set back to true on
		/// the first pass after that ends.
		/// </summary>
		public bool Sound_onclick = true;
		/// <summary>
		/// Marks that the Sound button is already in its shown state, so Sound_onclick is reset to
		/// true only on the pass where it first appears.
		/// </summary>
		private bool isChangeState;
	
		// Use this for initialization
		void Start ()
		{
				Targets = GameObject.FindGameObjectsWithTag ("Target1");
				checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<ObdatraCheckMarkerScript> ();
				GetButtonTextureFromResource ();
				MakeBtnStyle ();
				GetButtonRect ();
		}

		public void GetButtonTextureFromResource ()
		{
				ReplayA = Resources.Load ("Images/Princess/ObdatraReplayA") as Texture2D;
				ReplayD = Resources.Load ("Images/Princess/ObdatraReplayD") as Texture2D;
				HelpA = Resources.Load ("Images/Princess/Que_ObdatraA") as Texture2D;
				HelpD = Resources.Load ("Images/Princess/Que_ObdatraD") as Texture2D;
				HomeA = Resources.Load ("Images/Princess/Home_ObdatraA") as Texture2D;
				HomeD = Resources.Load ("Images/Princess/Home_ObdatraD") as Texture2D;
				SoundA = Resources.Load ("Images/Princess/ObdatraSoundA") as Texture2D;
				SoundD = Resources.Load ("Images/Princess/ObdatraSoundD") as Texture2D;
		  		SoundOffA = Resources.Load ("Images/Princess/ObdatraSoundOffA") as Texture2D;
		  		SoundOffD = Resources.Load ("Images/Princess/ObdatraSoundOffD") as Texture2D;
				HelpHome = Resources.Load ("Images/Princess/helpBox_Obdatra") as Texture2D;
				HelpMain = Resources.Load ("Images/GUI/helpBox_main") as Texture2D;
				CloseA = Resources.Load ("Images/GUI/close") as Texture2D;
				CloseD = Resources.Load ("Images/GUI/close_gray") as Texture2D;
		}

		public void MakeBtnStyle ()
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

		public void GetButtonRect ()
		{
				float margin = 10.0f;
				float width = Screen.width;
				float height = Screen.height;
				float posX = 0.0f;
				float posY = 0.0f;
				// Both help pages cover the whole screen.
				HelpHomeRect = new Rect (posX, posY, width, height);
				HelpMainRect = new Rect (posX, posY, width, height);

				// Buttons are squares 6% of the screen width, packed leftward from the right edge
				// with 10-pixel gaps. On a 1000-pixel-wide screen each is 60 wide: Home is at x
				// 920, Help at 850, Replay at 780 and Sound at 710, all at y 20.
				width = Screen.width * 0.06f;
				height = width;
		  		posX = Screen.width - width * 4 - margin * 5;
				posY = margin * 2;
		  		SoundRect = new Rect (posX, posY, width, height);

				width = Screen.width * 0.06f;
				height = width;
				posX = Screen.width - width * 3 - margin * 4;
				posY = margin * 2;
				ReplayRect = new Rect (posX, posY, width, height);

				width = Screen.width * 0.06f;
				height = width;
				posX = Screen.width - width * 2 - margin * 3;
				posY = margin * 2;
				HelpRect = new Rect (posX, posY, width, height);

				width = Screen.width * 0.06f;
				height = width;
				posX = Screen.width - width * 1 - margin * 2;
				posY = margin * 2;
				HomeRect = new Rect (posX, posY, width, height);

				width = Screen.width * 0.06f;
				height = width;
				posX = (Screen.width) * 0.92f;
				// The Close button's y is also taken from the screen width, so on a 1000-wide
				// screen it sits at (920, 10), near the Home slot.
				posY = (Screen.width) * 0.01f;
				CloseRect = new Rect (posX, posY, width, height);
		}

		// Update is called once per frame
		void Update ()
		{
		}

		public void OnGUI ()
		{
				// GetTrackerState also writes ContentID, so it has to run before the loop compares
				// against it.
				if (GetTrackerState ()) {

						// If several "Target1" objects carry the same ContentID, the last one in
						// the array wins.
						for (int i=0; i<Targets.Length; i++) {
								script_ContentId = Targets [i].GetComponentInChildren<ContentIDScript> ();
								if (this.ContentID == script_ContentId.ContentID) {
										Target = Targets [i];
								}
						}
				}

				// Replay is live only while a marker is seen and the chosen Target is not playing
				// "enter". Otherwise the disabled style is drawn and a click does nothing.
				if (GetTrackerState () || checkMarkerScript.IsShowing () == true) {
						if (!Target.transform.GetComponent<Animation> ().IsPlaying ("enter") == true) {
								if (!help_onclick) {
										if (GUI.Button (ReplayRect, string.Empty, ReplayStyle)) {
												transform.GetComponent<AudioSource> ().Play ();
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
				} else {
						if (!help_onclick) {
								if (GUI.Button (ReplayRect, string.Empty, bReplayStyle)) {
								}
						}
				}

				if (!help_onclick) {
						// Opening help hides every button from the next check on, until Close
						// clears the flag.
						if (GUI.Button (HelpRect, string.Empty, HelpStyle)) {
								help_onclick = true;
								transform.GetComponent<AudioSource> ().Play ();
						}
				}

				if (!help_onclick) {
						if (GUI.Button (HomeRect, string.Empty, HomeStyle)) {
								transform.GetComponent<AudioSource> ().Play ();
								// Application.LoadLevel replaces this scene with the
								// "MenuPrincess" scene.
								Application.LoadLevel ("MenuPrincess");
						}
				}

				// The Sound button needs checkMarkerScript to report a marker, not merely a
				// tracked target, plus the same "enter" condition as Replay.
				if (checkMarkerScript.IsShowing () && !Target.transform.GetComponent<Animation> ().IsPlaying ("enter") == true) {
						if (isChangeState == false) {
								isChangeState = true;
								Sound_onclick = true;
						}

						if ((checkMarkerScript.IsShowing () && !help_onclick)) {
								if (GUI.Button (SoundRect, string.Empty, SoundStyle)) {
										if (Sound_onclick == true) {
												Sound_onclick = false;
										} else {
												Sound_onclick = true;
										}
								}

								// Swapping backgrounds on the shared style changes the icon from
								// the next draw after the click.
								if (Sound_onclick) {
										SoundStyle.normal.background = SoundA;
										SoundStyle.active.background = SoundD;
								} else {
										SoundStyle.normal.background = SoundOffA;
										SoundStyle.active.background = SoundOffD;
								}
						}
				} else {
						isChangeState = false;
						Sound_onclick = false;
				}
		
				if (help_onclick) {
						if (PageCnt == 1) {
								GUI.Label (HelpHomeRect, string.Empty, HelpHomeStyle);
						}
			
						if (GUI.Button (CloseRect, string.Empty, CloseStyle)) {
								transform.GetComponent<AudioSource> ().Play ();
								help_onclick = false;
						}
				} 	
		}

		/// <summary>
		/// Returns true on the first "Target" object whose handler has markerfindFlag set, and
		/// copies that handler's pageID into ContentID. With none tracked it returns false and
		/// leaves ContentID unchanged.
		/// </summary>
		public bool GetTrackerState ()
		{
				GameObject[] targets = GameObject.FindGameObjectsWithTag ("Target");
				foreach (GameObject targetObject in targets) {
						DefaultTrackableEventHandler trackStateScript = targetObject.GetComponentInChildren<DefaultTrackableEventHandler> ();
						if (trackStateScript.markerfindFlag == true) {
								ContentID = trackStateScript.pageID;
								return true;
						}
				}
				return false;
		}
}
