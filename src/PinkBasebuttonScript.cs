/*
 * Draws help and home buttons with IMGUI and replaces them with a full-screen help image and a
 * close button while Help_onclick is set. It also opens a video page when the assigned marker
 * checker reports a find. Start loads textures, builds styles from them and computes screen rects,
 * in that order, because the styles reference the loaded textures. MoveToYoutube clears
 * YoutubeFlag for three seconds, so each detection opens a single page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PinkBasebuttonScript : MonoBehaviour
{
	public PinkCheckMarkerScript checkMarkerScript;

	private Texture2D ReplayA;
	private Texture2D ReplayD;
	private Texture2D HelpA;
	private Texture2D HelpD;
	private Texture2D HomeA;
	private Texture2D HomeD;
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
	private Rect HelpMainRect;
	private Rect CloseRect;
	private Rect SoundRect;
	private Rect SoundOffRect;

	public bool Help_onclick;

	/// <summary>
	/// Starts false unless set elsewhere. MoveToYoutube sets it back to true after its wait.
	/// </summary>
	public bool YoutubeFlag;

	void Start ()
	{
		GetButtonTextureFromResource ();
		MakeBtnStyle ();

		GetButtonRect ();
	}

	void Update ()
	{
		//For Youtube
		if (checkMarkerScript.markerfindFlag && YoutubeFlag) {
			// The coroutine clears YoutubeFlag before its first yield, so later frames do not
			// start another coroutine while it waits.
			StartCoroutine(MoveToYoutube());
		}
	}

	public void OnGUI ()
	{
		if (!Help_onclick) {
			// GUI.Button returns true on the frame of the click. Each button plays this object's
			// AudioSource as click feedback.
			if (GUI.Button (HelpRect, string.Empty, HelpStyle)) {
				Help_onclick = true;
				transform.GetComponent<AudioSource> ().Play ();
			}
			if (GUI.Button (HomeRect, string.Empty, HomeStyle)) {
				transform.GetComponent<AudioSource> ().Play ();
				Application.LoadLevel ("MenuBelletro");
			}
		}

		
		if (Help_onclick) {
			// The help image fills the whole screen rect, and the close button is drawn on top of
			// it.
			GUI.Label (HelpHomeRect, string.Empty, HelpHomeStyle);

			if (GUI.Button (CloseRect, string.Empty, CloseStyle)) {
				transform.GetComponent<AudioSource> ().Play ();
				Help_onclick = false;
			}
		}
	}

	public void GetButtonTextureFromResource ()
	{
		// Resources.Load returns null for a missing path, and the as cast yields null for a
		// non-texture asset, leaving that style without a background.
		ReplayA = Resources.Load ("Images/Princess/ObdatraReplayA") as Texture2D;
		ReplayD = Resources.Load ("Images/Princess/ObdatraReplayD") as Texture2D;
		
		HelpA = Resources.Load ("Images/Princess/Que_ObdatraA") as Texture2D;
		HelpD = Resources.Load ("Images/Princess/Que_ObdatraD") as Texture2D;		
		
		HomeA = Resources.Load ("Images/Princess/Home_ObdatraA") as Texture2D;
		HomeD = Resources.Load ("Images/Princess/Home_ObdatraD") as Texture2D;
		
		HelpHome = Resources.Load ("Images/Belletro/helpBox_Pink") as Texture2D;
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
		// Worked at 1920 pixels wide, bw is 115.2. Help sits at x 1659.6 and Home at x 1784.8,
		// both at y 20, with a 10-pixel gap between them. Close sits at x 1785.6, y 19.2. The
		// rects are computed only once in Start.
		float margin = 10.0f;
		
		float bw = Screen.width;
		float bh = Screen.height;
		float bx = 0.0f;
		float by = 0.0f;
		
		HelpHomeRect = new Rect (bx, by, bw, bh);
		HelpMainRect = new Rect (bx, by, bw, bh);
		
		bw = Screen.width * 0.06f;
		bh = bw;
		bx = Screen.width - (bw * 2.0f) - (margin * 3.0f);
		by = margin * 2.0f;
		HelpRect = new Rect (bx, by, bw, bh);
		
		bw = Screen.width * 0.06f;
		bh = bw;
		bx = Screen.width - (bw) - (margin * 2);
		by = margin * 2.0f;
		HomeRect = new Rect (bx, by, bw, bh);
		
		bw = Screen.width * 0.06f;
		bh = bw;
		
		bx = Screen.width * 0.93f;
		by = Screen.width * 0.01f;
		CloseRect = new Rect (bx, by, bw, bh);
	}
	public IEnumerator MoveToYoutube ()
	{
		YoutubeFlag = false;
		
		// MarkerNum values 1 to 8 each open a fixed address, and several values share one. Any
		// other value opens nothing but still resets the checker.
		if(checkMarkerScript.MarkerNum == 1){
			Application.OpenURL ("https://www.youtube.com/watch?v=761ae_KDg_Q&t=28s");
		}
		else if(checkMarkerScript.MarkerNum == 2){
			Application.OpenURL ("https://www.youtube.com/watch?v=M2cgndHuG04");
		}
		else if(checkMarkerScript.MarkerNum == 3){
			Application.OpenURL ("https://www.youtube.com/watch?v=GnHgEa0PMP4");
		}
		else if(checkMarkerScript.MarkerNum == 4){
			Application.OpenURL ("https://www.youtube.com/watch?v=F2ORcoBoEe4&list=RDF2ORcoBoEe4");
		}
		else if(checkMarkerScript.MarkerNum == 5){
			Application.OpenURL ("https://www.youtube.com/watch?v=oj-ZWXBzXBQ&t=40s");
		}
		else if(checkMarkerScript.MarkerNum == 6){
			Application.OpenURL ("https://www.youtube.com/watch?v=F2ORcoBoEe4&list=RDF2ORcoBoEe4");
		}
		else if(checkMarkerScript.MarkerNum == 7){
			Application.OpenURL ("https://www.youtube.com/watch?v=761ae_KDg_Q&t=28s");
		}
		else if(checkMarkerScript.MarkerNum == 8){
			Application.OpenURL ("https://www.youtube.com/watch?v=oj-ZWXBzXBQ&t=40s");
		}
		// Clearing these stops Update from triggering again right away. The checker rewrites both
		// fields every frame from its scan.
		checkMarkerScript.MarkerNum = 0;
		checkMarkerScript.markerfindFlag = false;
		
		// After three seconds the flag is restored. If a marker is still found, the next Update
		// opens the page again.
		yield return new WaitForSeconds (3f);
		YoutubeFlag = true;
	}
}
