/*
 * Shows four full-width image buttons on a portrait screen. Start loads each button's normal and
 * pressed textures into its own GUIStyle. Update recomputes the stacked rects every frame so they
 * follow the screen size. OnGUI draws the buttons and plays this object's click sound on a press.
 * Three of the buttons then load a scene after a short delay, so the sound can start first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuSelectButton : MonoBehaviour {

	//main texture
	Texture2D MainSelectDinoA;
	/// <summary>
	/// Each pair is an A texture for the idle button and a D texture shown while it is pressed.
	/// </summary>
	Texture2D MainSelectDinoD;

	Texture2D MainSelectObdatraA;
	Texture2D MainSelectObdatraD;

	Texture2D MainSelectPinkA;
	Texture2D MainSelectPinkD;

	Texture2D MainSelectOctoA;
	Texture2D MainSelectOctoD;

	//main style
	GUIStyle MainSelectDinoStyle;
	GUIStyle MainSelectObdatraStyle;
	GUIStyle MainSelectPinkStyle;
	GUIStyle MainSelectOctoStyle;

	//main rect
	Rect MainSelectDinoRect;
	Rect MainSelectObdatraRect;
	Rect MainSelectPinkRect;
	Rect MainSelectOctoRect;

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.Portrait;

		MainSelectDinoA = Resources.Load ("Images/GUI/MainSelect/MainSelectDinoA") as Texture2D;
		MainSelectDinoD = Resources.Load ("Images/GUI/MainSelect/MainSelectDinoD") as Texture2D;
		MainSelectObdatraA = Resources.Load ("Images/GUI/MainSelect/MainSelectObdatraA") as Texture2D;
		MainSelectObdatraD = Resources.Load ("Images/GUI/MainSelect/MainSelectObdatraD") as Texture2D;
		MainSelectPinkA = Resources.Load ("Images/GUI/MainSelect/MainSelectPinkA") as Texture2D;
		MainSelectPinkD = Resources.Load ("Images/GUI/MainSelect/MainSelectPinkD") as Texture2D;
		MainSelectOctoA = Resources.Load ("Images/GUI/MainSelect/MainSelectOctoA") as Texture2D;
		MainSelectOctoD = Resources.Load ("Images/GUI/MainSelect/MainSelectOctoD") as Texture2D;

		MainSelectDinoStyle = new GUIStyle ();
		MainSelectDinoStyle.alignment = TextAnchor.MiddleCenter;
		MainSelectDinoStyle.normal.background = MainSelectDinoA;
		MainSelectDinoStyle.active.background = MainSelectDinoD;

		MainSelectObdatraStyle = new GUIStyle ();
		MainSelectObdatraStyle.alignment = TextAnchor.MiddleCenter;
		MainSelectObdatraStyle.normal.background = MainSelectObdatraA;
		MainSelectObdatraStyle.active.background = MainSelectObdatraD;

		MainSelectPinkStyle = new GUIStyle ();
		MainSelectPinkStyle.alignment = TextAnchor.MiddleCenter;
		MainSelectPinkStyle.normal.background = MainSelectPinkA;
		MainSelectPinkStyle.active.background = MainSelectPinkD;

		MainSelectOctoStyle = new GUIStyle ();
		MainSelectOctoStyle.alignment = TextAnchor.MiddleCenter;
		MainSelectOctoStyle.normal.background = MainSelectOctoA;
		MainSelectOctoStyle.active.background = MainSelectOctoD;
	}
	
	// Update is called once per frame
	void Update () {
		GetGUIRect ();
	}

	public void OnGUI() {
		// GUI.Button returns true only in the event where the press completes. The coroutine then
		// waits 0.2 seconds before loading the scene.
		if (GUI.Button (MainSelectDinoRect, string.Empty, MainSelectDinoStyle)) {
			transform.GetComponent<AudioSource>().Play();
			StartCoroutine (MoveToScene ("MenuDino"));
		}

		if (GUI.Button (MainSelectObdatraRect, string.Empty, MainSelectObdatraStyle)) {
			transform.GetComponent<AudioSource>().Play();
			StartCoroutine (MoveToScene ("MenuPrincess"));
		}

		if (GUI.Button (MainSelectPinkRect, string.Empty, MainSelectPinkStyle)) {
			transform.GetComponent<AudioSource>().Play();
			StartCoroutine (MoveToScene ("MenuBelletro"));
		}

		if (GUI.Button (MainSelectOctoRect, string.Empty, MainSelectOctoStyle)) {
			transform.GetComponent<AudioSource>().Play();
		}
	}

	private IEnumerator MainDelay() {
		yield return new WaitForSeconds (2);
	}

	private IEnumerator MoveToScene(string scene) {
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel (scene);
	}

	private IEnumerator MoveToGoogleStore(string address) {
		yield return new WaitForSeconds (0.2f);
		Application.OpenURL (address);
	}

	private void GetGUIRect() {
		float width = Screen.width;
		float height = Screen.height;
		
		float startPosX = 0;
		float startPosY = 0;

		float marginY = Screen.height * 0.011f;
		// Example for a height of 1920: the margin is 21.12, the top margin 146.19 and the row
		// height 389.76. The rows then start at 167.31, 578.19, 989.07 and 1399.95, and the last
		// one ends near 1789.7.
		float firstMarginY = Screen.height * 0.07614f;
		
		width = Screen.width;
		height = Screen.height * 0.203f;
		
		startPosX = 0;
		startPosY = firstMarginY + marginY;

		// Row order from the top is Pink, Dino, Obdatra, Octo, which differs from the order the
		// buttons are handled in OnGUI.
		MainSelectPinkRect = new Rect(startPosX, startPosY, width, height);
		startPosY +=  height + marginY;

		MainSelectDinoRect = new Rect(startPosX, startPosY, width, height);
		startPosY +=  height + marginY;
		
		MainSelectObdatraRect = new Rect(startPosX, startPosY, width, height);
		startPosY +=  height + marginY;

		MainSelectOctoRect = new Rect(startPosX, startPosY, width, height);
	}
}
