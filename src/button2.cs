/*
 * Shows a loading bar while the "globalsmart" scene loads asynchronously. Start sets up the rects
 * and starts StartLoad, which assigns async in its first, immediate step, before any OnGUI call
 * reads it. OnGUI grows the bar with progress; once loading is done it counts OnGUI calls up to
 * DELAY, 30 here, then stops drawing.
 */
using UnityEngine;
using System.Collections;

public class button2 : MonoBehaviour {
	
	Texture2D loadbar;
	Texture2D loadbarbg;
	Rect barRect;
	Rect barbgRect;
	
	int DELAY = 30;
	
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
		// Screen.height is an int, so /3 truncates before *2: 720 gives 480, and 721 also gives
		// 480.
		float barY =Screen.height /3*2+Screen.height *0.015f;
		
		float barbgX = (Screen.width - Screen.width *0.55f)/2;
		float barbgY = Screen.height /3*2;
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
		StartCoroutine("StartLoad", "globalsmart");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	IEnumerator StartLoad(string scene) {
		
		// isLoadScene keeps a repeated StartLoad from issuing a second load request.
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
				barRect.width = Screen.width*0.59f * async.progress;
				GUI.Label (barRect, string.Empty, barStyle);
			}
		}
	}
}
