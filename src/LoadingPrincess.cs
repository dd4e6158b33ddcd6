/*
 * Shows a loading bar while the MainPrincess scene loads in the background. Start sizes the bar
 * and its backing from the screen and begins the asynchronous load. OnGUI stretches the bar with
 * the load's progress and hides it once a short count after completion runs out.
 */
using UnityEngine;
using System.Collections;

public class LoadingPrincess : MonoBehaviour {
	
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
	
		// The backing is 55% of screen width and centered; the bar is offset by 1.5% of screen
		// height from the backing's top-left corner.
		float x = (Screen.width - (Screen.width * 0.55f))/2 + Screen.height*0.015f;
		float y = Screen.height/1.9f + Screen.height*0.015f;
		
		float x_bg = (Screen.width - (Screen.width * 0.55f))/2;
		float y_bg = Screen.height/1.9f;

		float width = Screen.width*0.45f;
		float height = Screen.height*0.035f;
		
		float width_bg = Screen.width*0.55f;
		float height_bg = Screen.height*0.070f;
		
		loadbar = Resources.Load("Images/Princess/bar_obdatra") as Texture2D;
		loadbarbg = Resources.Load("Images/Princess/bar_bg_obdatra") as Texture2D;	
		
		barStyle = new GUIStyle();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;
		
		barbgStyle = new GUIStyle();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;
		
		barRect = new Rect(x,y,width,height);
		barbgRect = new Rect(x_bg,y_bg,width_bg,height_bg);
	
		// StartLoad runs up to its first yield inside this call, so async is set before OnGUI
		// reads it.
		StartCoroutine("StartLoad","MainPrincess");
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
	/// complete counts OnGUI calls after completion, capped at DELAY; drawing stops once it reaches
	/// 60.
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
				// On a 1000-pixel-wide screen at progress 0.5, the bar is 295 wide.
				barRect.width = ((Screen.width*0.59f)) * async.progress;
				GUI.Label (barRect, string.Empty, barStyle);
			}
		}
				
	}
}
