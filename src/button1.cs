/*
 * Shows a loading bar while the "globalevent" scene loads asynchronously. Start lays out the
 * background and bar from the screen size and starts StartLoad. StartLoad's first step runs
 * immediately and assigns async, so OnGUI can read it from its first call. OnGUI widens the bar
 * with async.progress; once loading is done it counts calls up to DELAY and hides the bar when the
 * count reaches 60.
 */
using UnityEngine;
using System.Collections;

public class button1 : MonoBehaviour {
	
	Texture2D loadbar;
	Texture2D loadbarbg;
	Rect barRect;
	Rect barbgRect;
	
	int DELAY = 60;
	
	GUIStyle barStyle;
	GUIStyle barbgStyle;

	bool isLoadScene = false;
	public AsyncOperation async;
	public int complete=0;

	void Awake() {
	}
	
	// Use this for initialization
	void Start () 
	{
		float barX =(Screen.width - Screen.width *0.55f)/2+Screen.height *0.015f;
		float barY =Screen.height /1.9f+Screen.height *0.015f;
		
		float barbgX = (Screen.width - Screen.width *0.55f)/2;
		float barbgY = Screen.height /1.9f;
		float bw = Screen.width*0.45f;
		float bh = Screen.height*0.035f;
		
		float bgw = Screen.width * 0.55f;
		float bgh= Screen.height *0.07f;
		
		loadbar = Resources.Load("Images/GUI/bar") as Texture2D;
		loadbarbg = Resources.Load("Images/GUI/bar_bg") as Texture2D;
		
		barStyle = new GUIStyle ();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;
		
		barbgStyle = new GUIStyle ();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;
		
		barRect = new Rect (barX, barY, bw, bh);
		barbgRect = new Rect (barbgX, barbgY, bgw, bgh);
		StartCoroutine("StartLoad", "globalevent");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	IEnumerator StartLoad(string scene) {
		
		if (!isLoadScene) { 
			
			isLoadScene = true;
			async = Application.LoadLevelAsync(scene);		
			while (!async.isDone) {
				yield return true;
			}
		}
	}
	
	void OnGUI()
	{	
		if(async.isDone){
			complete += 1;
			if(complete > DELAY)
			{
				complete = DELAY;
			}
		}
			
		if(complete < DELAY)
		{
			GUI.depth = -10;
			GUI.Label (barbgRect, string.Empty, barbgStyle);
			
			if(isLoadScene)
			{
				// The width is 59% of the screen width times progress; at 1280 px and progress 0.5
				// that is 377.6 px.
				barRect.width = Screen.width*0.59f * async.progress;
				GUI.Label (barRect, string.Empty, barStyle);
			}
		}
	}
}
