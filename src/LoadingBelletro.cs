/*
 * Shows a loading bar while the MainBelletro scene loads in the background. Start sizes the bar
 * and its backing from the screen and begins the asynchronous load. OnGUI stretches the bar with
 * the load's progress and keeps drawing it for a short count after the load is done.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Same loading bar as the other loading screens, with pink textures, for the "MainBelletro" scene.
/// </summary>
public class LoadingBelletro : MonoBehaviour {
	
	private Texture2D loadbar;
	private Texture2D loadbarbg;
	
	private Rect barRect;
	private Rect barbgRect;
	
	private GUIStyle barStyle;
	private GUIStyle barbgStyle;
	
	bool isLoadScene;							// 씬 로딩 한번만
	public AsyncOperation async = null;			// 진행도 계산용
	
	public int complete = 0;	// 카운터
	int DELAY = 60;				// 딜레이 주기
	
	void Awake(){
	}

	void Start () {
	
		float x = (Screen.width - (Screen.width * 0.5f))/2 + Screen.height*0.015f;
		float y = Screen.height/1.9f + Screen.height*0.015f;
		
		float x_bg = (Screen.width - (Screen.width * 0.5f))/2;
		float y_bg = Screen.height/1.9f;

		float width = Screen.width*0.45f;
		float height = Screen.height*0.035f;
		
		float width_bg = Screen.width*0.51f;
		float height_bg = Screen.height*0.070f;
		
		loadbar = Resources.Load("Images/Belletro/bar_pink") as Texture2D;
		loadbarbg = Resources.Load("Images/Belletro/bar_bg_pink") as Texture2D;	
		
		barStyle = new GUIStyle();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;
		
		barbgStyle = new GUIStyle();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;
		
		barRect = new Rect(x,y,width,height);
		barbgRect = new Rect(x_bg,y_bg,width_bg,height_bg);
	
		// StartCoroutine runs StartLoad up to its first yield right away, so async is assigned
		// here, before OnGUI first reads it.
		StartCoroutine("StartLoad","MainBelletro");
	}
	
	void Update () {
	}
	
	// print load progress and load scene!
	IEnumerator StartLoad(string scene){
		// 씬을 로드하는 부분
	   	if(isLoadScene == false){		
			isLoadScene = true;
			async = Application.LoadLevelAsync (scene);
			while (!async.isDone) {
				yield return true;
			}
		}
	}

	/// <summary>
	/// After the load is done, complete counts OnGUI calls and is held at DELAY; at 60 the bar
	/// stops drawing. OnGUI runs more than once per frame, so this takes fewer than 60 frames.
	/// </summary>
	void OnGUI(){
		if(async.isDone){
			complete++;
			if(complete > DELAY){
				complete = DELAY;
			}
		}
		
		if(complete < DELAY){
			
			GUI.depth = -10;
			GUI.Label (barbgRect, string.Empty, barbgStyle);
			
			if(isLoadScene){
				// Width follows progress rather than the starting width: on a 1000-pixel-wide
				// screen at progress 0.5 it is 271.5.
				barRect.width = ((Screen.width*0.543f)) * async.progress;
				GUI.Label (barRect, string.Empty, barStyle);
			}
		}
				
	}
}
