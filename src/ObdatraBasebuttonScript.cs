/*
 * Draws the on-screen control bar for a tracked AR marker and runs the photo capture, save and
 * share flow. Start loads textures, builds GUIStyles and screen-relative rects, finds the tagged
 * scene objects and main camera, and creates the photo folder. Update recomputes the sliding menu
 * rects each frame. OnGUI then draws either the buttons, through makeButtons, or the photo preview
 * panel. IsTracking and the marker script's IsShowing decide whether content is up, and IsTracking
 * also writes scriptNum. A camera press sets photoState to 1 and starts CapturePhoto, which
 * renders the main camera into a texture, shows it in the preview and sets photoState back to 0;
 * Save and Share write the PNG bytes and broadcast a media scan.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ObdatraBasebuttonScript : MonoBehaviour
{
	/// <summary>
	/// Action flags exposed as public fields; this class only writes onclick, walk, eat_1 and roar
	/// and never reads them back.
	/// </summary>
	public bool onclick;
	public bool onclick_02;
	public bool walk;
	public bool eat_1;
	public bool roar;
	
	/// <summary>
	/// While false and content is showing, makeButtons sets walk and flips this to true, so walk is
	/// raised once per content appearance.
	/// </summary>
	public bool walk_onClick;
	
	/// <summary>
	/// False while no marker is tracked; the first makeButtons call that sees tracking resets the
	/// action flags, then sets this to true.
	/// </summary>
	public bool bContent;   
	/// <summary>
	/// Page ID of the found marker, written by IsTracking and GetTrackerState; it selects the
	/// button bar width and the Target whose ContentID matches.
	/// </summary>
	public int scriptNum;

	/// <summary>
	/// The scriptNum seen the last time content appeared; a different ID also clears walk on the
	/// next appearance.
	/// </summary>
	int preNum = 0;
	/// <summary>
	/// Slide step from 0 to FRAME_RATE: reset to 0 on a menu toggle, then raised by one per Update,
	/// so a slide lasts ten frames.
	/// </summary>
	public float cnt = 0;

	GameObject ScanObj;

	//BtnStyle
	Texture2D MenuA, MenuD, Menubar, RoarA, RoarD;
	Rect MenuRect, MenubarRect, WalkRect, RoarRect;
	GUIStyle MenuStyle, MenubarStyle, RoarStyle;

	bool menu_open = true;
	bool menu_start = true;
	/// <summary>
	/// A count of Update frames for the slide, not a per-second rate; cnt/FRAME_RATE gives the
	/// slide fraction from 0 to 1.
	/// </summary>
	float FRAME_RATE = 10.0F;

	//CameraBtnStyle
	Texture2D CameraA, CameraD;
	Rect CameraRect;
	GUIStyle CameraStyle;

	GameObject[] objs;

	//photoResource
	private static string PHOTO_PATH;
	/// <summary>
	/// PHOTO_PATH is used for file writes; this holds the same folder as a file URI for the Android
	/// scan and share intents.
	/// </summary>
	private static string PHOTO_FILE_PATH;

	//photoBtnStyle
	Texture2D PhotoBox, PhotoSaveA, PhotoSaveD, PhotoShareA, PhotoShareD, PhotoCapture, PhotoSaved, PhotoBack, CloseA, CloseD;
	GUIStyle PhotoBoxStyle, PhotoSaveStyle, PhotoShareStyle, PhotoCaptureStyle, PhotoSavedStyle, PhotoBackStyle, CloseStyle;
	GUIStyle CloseAni;

	Rect PhotoBoxRect, PhotoSaveRect, PhotoShareRect, PhotoCaptureRect, PhotoSavedRect, PhotoBackRect, CloseRect;

	GameObject obj_Help;
	ObdatraHelp_ExitScript script_Help;
	ObdatraCheckMarkerScript PrincheckMarkerScript;

	bool close_Onclick = false;
	public bool photo_Onclick = false;
	bool photosave_Onclick = false;
	/// <summary>
	/// While true, OnGUI draws the preview panel instead of the button bar.
	/// </summary>
	public bool photo_Show = false;
	
	Camera[] cameras;
	Camera photoCam;
	string photoName;
	byte[] photoByte;
	/// <summary>
	/// 1 from a camera press until CapturePhoto finishes, otherwise 0.
	/// </summary>
	int photoState;

	Texture2D photoTex;
	RenderTexture renderTex;

	AudioClip clickSound;
	AudioClip shutterSound;
	/// <summary>
	/// Seconds the "saved" label has been visible, counted only at repaint.
	/// </summary>
	float saveCnt;

	/// <summary>
	/// Objects tagged Target1; OnGUI stores in Target the one whose child ContentIDScript matches
	/// scriptNum.
	/// </summary>
	GameObject[] Targets;
	GameObject Target;
	ContentIDScript script_ContentId;

	void Start ()
	{
		Targets = GameObject.FindGameObjectsWithTag("Target1");
		
		// Textures must load before the styles are built, because each style takes the texture
		// reference present at that moment.
		GetButtonTextureFromResource();
		MakeBtnStyle();
		
		//ScanObj
		ScanObj = GameObject.FindGameObjectWithTag("Scan");
		// Looping keeps the scan animation running until makeButtons stops it when a marker is
		// found.
		ScanObj.transform.GetComponent<Animation>()["ani01"].wrapMode = WrapMode.Loop;
		
		//photoResource
		PHOTO_PATH = "/mnt/sdcard/DCIM/ARCard/";
		PHOTO_FILE_PATH = "file:///sdcard/DCIM/ARCard/";
		
		objs = GameObject.FindGameObjectsWithTag("Target");
		
		//check_HelpObj
		obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
		
		//check_HelpObj_component
		script_Help = obj_Help.GetComponent<ObdatraHelp_ExitScript>();
		
		//marker_Script_get
		PrincheckMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();

		cameras = Camera.allCameras;
		// If several cameras carry the MainCamera tag, the last one in the array becomes photoCam.
		for(int i=0; i<cameras.Length; i++)
		{
			if(cameras[i].tag == "MainCamera")
			{
				photoCam = cameras[i];
			}
		}
		
		//Directory Make
		DirectoryInfo myDirectory = new DirectoryInfo(PHOTO_PATH);
		
		// Creating the folder here gives the later File.WriteAllBytes calls an existing directory.
		if( !myDirectory.Exists )
		{
			myDirectory.Create();
		}
		
		// Same order rule as above: the photo textures load before MakeGUIStyle uses them.
		GetTextureFromResource();
		MakeGUIStyle();
		
		//GUI_Size
		//PhotoButton
		GetGUIRect();
		
		clickSound  = Resources.Load("Sound/click") as AudioClip;
		shutterSound  = Resources.Load("Sound/shutter") as AudioClip;
	
		// Several Play calls later reuse whichever clip was assigned last, so only the sound's
		// start is controlled here.
		transform.GetComponent<AudioSource>().loop = false;
		transform.GetComponent<AudioSource>().Stop();
	}

	public void GetButtonTextureFromResource()
	{
		MenuA = Resources.Load("Images/Princess/Prinhidden_btn") as Texture2D;
		MenuD = Resources.Load("Images/Princess/Prinshow_btn") as Texture2D;
		Menubar = Resources.Load("Images/GUI/Obdatra_Bt_bg") as Texture2D;
		
		RoarA = Resources.Load("Images/Princess/Sparkle") as Texture2D;
		RoarD = Resources.Load("Images/Princess/Sparkle_") as Texture2D;
		CameraA = Resources.Load("Images/Princess/Camera") as Texture2D;
		CameraD = Resources.Load("Images/Princess/Camera_") as Texture2D;
	}

	public void MakeBtnStyle()
	{
		MenuStyle  = new GUIStyle();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = MenuD;
		
		MenubarStyle  = new GUIStyle();
		MenubarStyle.alignment = TextAnchor.MiddleCenter;
		MenubarStyle.normal.background = Menubar;
		
		
		RoarStyle  = new GUIStyle();
		RoarStyle.alignment = TextAnchor.MiddleCenter;
		RoarStyle.normal.background = RoarA;
		RoarStyle.active.background = RoarD;
		
		CameraStyle  = new GUIStyle();
		CameraStyle.alignment = TextAnchor.MiddleCenter;
		CameraStyle.normal.background = CameraA;
		CameraStyle.active.background = CameraD;
	}

	void GetTextureFromResource()
	{
		PhotoSaveA = Resources.Load("Images/GUI/captureSaveA") as Texture2D;
		PhotoSaveD = Resources.Load("Images/GUI/captureSaveD") as Texture2D;
		PhotoShareA = Resources.Load("Images/GUI/captureShareA") as Texture2D;
		PhotoShareD = Resources.Load("Images/GUI/captureShareD") as Texture2D;
		PhotoCapture = Resources.Load("Images/GUI/capture_ing") as Texture2D;
		PhotoSaved = Resources.Load("Images/GUI/captureSave_ok") as Texture2D;
		PhotoBack = Resources.Load("Images/GUI/captureBack") as Texture2D;
		
		CloseA = Resources.Load("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load("Images/GUI/close_gray") as Texture2D;
	}

	void MakeGUIStyle()
	{
		PhotoBoxStyle = new GUIStyle();
		PhotoBoxStyle.alignment = TextAnchor.MiddleCenter;
		
		PhotoSaveStyle = new GUIStyle();
		PhotoSaveStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSaveStyle.normal.background = PhotoSaveA;
		PhotoSaveStyle.active.background = PhotoSaveD;
		
		PhotoShareStyle = new GUIStyle();
		PhotoShareStyle.alignment = TextAnchor.MiddleCenter;
		PhotoShareStyle.normal.background = PhotoShareA;
		PhotoShareStyle.active.background = PhotoShareD;
		
		PhotoCaptureStyle = new GUIStyle();
		PhotoCaptureStyle.alignment = TextAnchor.MiddleCenter;
		PhotoCaptureStyle.normal.background = PhotoCapture;
		
		
		PhotoSavedStyle = new GUIStyle();
		PhotoSavedStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSavedStyle.normal.background = PhotoSaved;
		
		
		PhotoBackStyle = new GUIStyle();
		PhotoBackStyle.alignment = TextAnchor.MiddleCenter;
		PhotoBackStyle.normal.background = PhotoBack;
		
		CloseStyle = new GUIStyle();
		CloseStyle.alignment = TextAnchor.MiddleCenter;
		CloseStyle.normal.background = CloseA;
		CloseStyle.active.background = CloseD;
		
		CloseAni = new GUIStyle();
		CloseAni.alignment = TextAnchor.MiddleCenter;
		CloseAni.normal.background = CloseD;
		CloseAni.active.background = CloseD;
	}
	
	/// <summary>
	/// Example for a 1000x600 screen: width 800, height 480, gap_x 100, gap_y 60, box 650x390, so
	/// PhotoBoxRect starts at (175, 120). Save sits at (330, 450), Share at (600, 450), and a
	/// 60-pixel close button sits at (810, 95).
	/// </summary>
	void GetGUIRect()
	{
		float width = Screen.width*0.8f;
		float height = Screen.height*0.8f;

		float box_width = Screen.width*0.65f;
		float box_height = Screen.height*0.65f;
		
		float button_width = Screen.width*0.06f;
		float button_height = button_width;
		float savedFont_width = Screen.width*0.2f;
		float savedFont_height = Screen.width*0.05f;
		float gap_x = (Screen.width-(Screen.width*0.8f))/2;
		float gap_y = (Screen.height-(Screen.height*0.8f))/2;
		
		PhotoBoxRect = new Rect(gap_x + (width - box_width)/2,gap_y + (height - box_height)/3*2, box_width, box_height);
		PhotoSaveRect = new Rect(gap_x*3.3f, gap_y*7.5f, button_width, button_height);
		PhotoShareRect = new Rect(gap_x*6, gap_y*7.5f, button_width, button_height);
		// Screen.width*2/6 is integer division, so 1000 gives 333, and the label height is
		// 333*0.253.
		PhotoCaptureRect = new Rect(Screen.width/3, Screen.height/2, Screen.width*2/6, (Screen.width*2/6)*0.253f);
		PhotoSavedRect = new Rect((((Screen.width-savedFont_width))/2), Screen.height/5*3, savedFont_width, savedFont_height);
		PhotoBackRect = new Rect(gap_x, gap_y, width, height);
		CloseRect = new Rect(gap_x + width - (button_width+30), gap_y + 35, button_width, button_height);
	}

	void Update()
	{
		GetButtonRect();
	}

	/// <summary>
	/// Both branches advance cnt and offset each rect by MenubarRect.width*cnt/FRAME_RATE. Open
	/// slides the bar in from the right edge; closed slides it back out.
	/// </summary>
	void GetButtonRect()
	{
		if(menu_open == true)
		{
			if( cnt < FRAME_RATE)
			{
				cnt += 1;  
			}
			else
			{
				cnt = FRAME_RATE;
			}

			float gap = 10.0f;
			float rate = (float)MenuA.width/MenuA.height;
			float width;
			float height;
			
			Debug.Log("ObdatraBase1 : Cnt : " + cnt + " Menu_open : " + menu_open + " Screen_width : " + Screen.width + " Rate : " + rate);


			// Content 1 to 3 get a bar of two button widths; any other ID gets four. With a
			// 1000-pixel screen that is 90*2+50 = 230 versus 410.
			if(scriptNum == 1  || scriptNum == 2 ||scriptNum == 3  )
			{
				width = Screen.width*0.09f*2+gap*5;
			}
			else
			{
				width = Screen.width*0.09f*4+gap*5;
			}
			
			height = (Screen.width/3.0f)*0.27f;
						
			// At cnt 0 the bar starts at the right screen edge, and at cnt 10 it is fully in view.
			// For example, with width 230 and cnt 5 it sits at x = 885.
			float posX = ((Screen.width) - (width*cnt/FRAME_RATE));
			float posY = Screen.height-(height+gap);
			
			MenubarRect = new Rect(posX, posY, width, height);
			
			// The menu toggle keeps the texture's aspect ratio at the bar's height and sits just
			// left of the sliding bar.
			width = MenubarRect.height*rate;
			posX = (((Screen.width) - width) - (MenubarRect.width*cnt/FRAME_RATE));
			MenuRect = new Rect(posX, posY, width, height);
			
			//RoarRect
			width = Screen.width*0.09f;
			height = width;
			// When the slide completes (cnt 10), on a 1000-pixel screen Camera lands at x 900,
			// Roar at 800 and Walk at 500.
			posX = ((Screen.width) - width - gap + (MenubarRect.width) - (MenubarRect.width*cnt/FRAME_RATE));
			posY = Screen.height-(height+gap);
			
			CameraRect = new Rect(posX, posY, width, height);
			
			posX = ((Screen.width) - (width*2+gap*2) + (MenubarRect.width) - (MenubarRect.width*cnt/FRAME_RATE));
			RoarRect = new Rect(posX, posY, width, height);
			
			posX = ((Screen.width) - (width*5+gap*5) + (MenubarRect.width) - (MenubarRect.width*cnt/FRAME_RATE));
			
			WalkRect = new Rect(posX, posY, width, height);		
			
		}
		else
		{
			if( cnt < FRAME_RATE)
			{
				cnt += 1;  
			}
			else
			{
				cnt = FRAME_RATE;
			}

			float gap = 10.0f;
			
			float height = Screen.width*0.09f;
			// Closed mode always uses the two-button width and a square height, whatever scriptNum
			// is.
			float width = (Screen.width*0.09f*2)+(gap*5);
			
			float posX = ((Screen.width) - width) + (width*cnt/FRAME_RATE);
			float posY = Screen.height-(height+gap);
			
			MenubarRect = new Rect(posX, posY, width, height);
			
			height = Screen.width*0.09f;
			width = height*MenuA.width/MenuA.height;
			posX = ((Screen.width) - MenubarRect.width - width) + (MenubarRect.width*cnt/FRAME_RATE);
			posY = Screen.height-(height+gap);
			MenuRect = new Rect(posX, posY, width, height);
			
			//RoarRect
			width = Screen.width*0.09f;
			height = width;
			// Here the offset is added, so by cnt 10 each button has moved one bar width to the
			// right, off its resting spot.
			posX = ((Screen.width) - width - gap) + (MenubarRect.width*cnt/FRAME_RATE);
			posY = Screen.height-(height+gap);
			
			CameraRect = new Rect(posX, posY, width, height);

			posX = ((Screen.width) - (width*2+gap*2)) + (MenubarRect.width*cnt/FRAME_RATE);
			RoarRect = new Rect(posX, posY, width, height);
			
			posX = ((Screen.width) - (width*5+gap*5)) + (MenubarRect.width*cnt/FRAME_RATE);
			
			WalkRect = new Rect(posX, posY, width, height);
		}
	}

	public void OnGUI()
	{
		// Target is updated only while content is up; otherwise it keeps its last value, and among
		// several matches the last one wins.
		if( IsTracking() || PrincheckMarkerScript.IsShowing())
		{
			for(int i=0;i<Targets.Length;i++)
			{
				script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
				
				if(scriptNum == script_ContentId.ContentID)
				{
					Target = Targets[i];					
				}
			}
		}

		// These locals shadow the fields of the same names and are looked up again on every GUI
		// event.
		GameObject obj_Help =  GameObject.FindGameObjectWithTag("GUI_event");
		
		ObdatraHelp_ExitScript script_Help = obj_Help.GetComponent<ObdatraHelp_ExitScript>();
		// Buttons are hidden both while the help overlay is open and while a photo preview is
		// shown.
		if(script_Help.help_onclick == false &&  photo_Show == false)
		{
			makeButtons();
		}
		
		if(script_Help.help_onclick == false)
		{
			if(photo_Show == true)
			{
				GUI.Label(PhotoBackRect, "", PhotoBackStyle);					//captureBack
				GUI.Label(PhotoBoxRect, "", PhotoBoxStyle);						//captureImg
				// Close, Save and Share wait for CapturePhoto to finish (photoState back at 0).
				if(GUI.Button(CloseRect, "", CloseStyle) && photoState == 0)
				{
					transform.GetComponent<AudioSource>().clip = clickSound;
					transform.GetComponent<AudioSource>().Play();
					// Frees the captured textures.
					Destroy(renderTex);					
					Destroy(photoTex);					
					
					//Go_Base_Ani
					photo_Onclick = false;
					photo_Show = false;
					
					walk = true;
					walk_onClick= true;
					
					eat_1 = false; 
					roar = false;
					onclick = true;
				}
				
				if(GUI.Button(PhotoSaveRect, "", PhotoSaveStyle) && photoState == 0)
				{
					transform.GetComponent<AudioSource>().clip = clickSound;
					transform.GetComponent<AudioSource>().Play();
					
					// Saving writes the file again under the same timestamp name, so pressing it
					// twice overwrites.
					File.WriteAllBytes (PHOTO_PATH+photoName+".png", photoByte);
					// The coroutine broadcasts a media-scan request for the written file; the save
					// label then starts on the next pass.
					StartCoroutine(MediaScanner());
					
					photosave_Onclick = true;
			
				}
				
				if(GUI.Button(PhotoShareRect, "", PhotoShareStyle) && photoState == 0)
				{
					transform.GetComponent<AudioSource>().clip = clickSound;
					transform.GetComponent<AudioSource>().Play();
				
					File.WriteAllBytes (PHOTO_PATH+photoName+".png", photoByte);
					StartCoroutine(MediaScanner());
					// The share intent is started in the same event as the write, pointing at the
					// same file URI the scan uses.
					PhotoShare();
				}
				
				if(photosave_Onclick)
				{
					// Shows the "saved" label for about 3 seconds. OnGUI runs several times per
					// frame, so deltaTime is added at repaint only.
					if(saveCnt <=  3.0f)
					{
						if(Event.current.type == EventType.Repaint)
							saveCnt += Time.deltaTime;
						GUI.Label(PhotoSavedRect, "", PhotoSavedStyle);
					}
					else
					{
						photosave_Onclick = false;
					}
				}
				else
				{
					// Resetting here lets the next Save show the label for the full three seconds.
					saveCnt = 0.0f;
				}
			}
			
			// The "capturing" label is drawn over everything else until CapturePhoto sets
			// photoState back to 0.
			if(photoState == 1)
			{
				GUI.Label(PhotoCaptureRect, "", PhotoCaptureStyle);
			}
		}
	}

	public void makeButtons()
	{
		GameObject obj_JoyStick = GameObject.FindGameObjectWithTag("JoyStick");
		ObdatraJoyStickScript script_JoyStick = obj_JoyStick.GetComponent<ObdatraJoyStickScript>();
		
		if( IsTracking() || PrincheckMarkerScript.IsShowing())
		{
			if(bContent == false)
			{
				// Both branches clear walk_onClick, so for IDs 1 to 10 walk is set again below.
				// Only for other IDs does a changed ID leave walk false.
				if(preNum != scriptNum)
				{
					walk = false; 
					eat_1 = false; 
					roar = false;
					onclick = false;
					walk_onClick = false;
					preNum = scriptNum;
				}
				else
				{
					eat_1 = false; 
					roar = false;
					onclick = false;
					walk_onClick = false;
				}
				
				bContent = true;
			}

			GUI.Label(MenubarRect, "", MenubarStyle);
			// Only IDs 1 to 10 get the Roar button and the automatic walk start.
			if(scriptNum == 1  || scriptNum == 2 || scriptNum == 3 || scriptNum == 4 || scriptNum == 5 || scriptNum == 6 || scriptNum == 7 || scriptNum == 8 || scriptNum == 9 || scriptNum == 10 )
			{
				if(walk_onClick ==  false)
				{
					walk = true;
					walk_onClick= true;
				}

				if(GUI.Button(RoarRect, "", RoarStyle))
				{
					eat_1 = false;  
					roar = true;  
					onclick = true;
					transform.GetComponent<AudioSource>().Play();
				}
			}
			
			if(GUI.Button(CameraRect, "", CameraStyle))
			{
				transform.GetComponent<AudioSource>().clip = shutterSound;
				transform.GetComponent<AudioSource>().Play();
				
				//Photo_Ani
				photoState = 1;
				StartCoroutine(CapturePhoto());

				photo_Onclick = true;
				photo_Show = true;
			}
		
			if(GUI.Button(MenuRect, "", MenuStyle))
			{
				if(menu_open == false)
				{
					// Resetting cnt makes GetButtonRect replay the slide in the new direction.
					cnt = 0.0f;
					menu_open = true;
				}
				else
				{
					cnt = 0.0f;
					menu_open = false; 
				}
				transform.GetComponent<AudioSource>().Play();
			}
			if(menu_open == false)
			{
				MenuStyle.normal.background = MenuA;
			}
			else
			{
				MenuStyle.normal.background = MenuD;
			}
			
			// Tracking hides the scan animation; the else branch restarts it and shows its
			// renderers once tracking is lost.
			if(ScanObj.transform.GetComponent<Animation>().IsPlaying( "ani01") )
			{
				ScanObj.transform.GetComponent<Animation>().Stop();
				SetRenderControl(false);
			}
		}
		else
		{
			if(!ScanObj.transform.GetComponent<Animation>().IsPlaying( "ani01") )
			{
				ScanObj.transform.GetComponent<Animation>().Play( "ani01");
				SetRenderControl(true);
			}
			// Losing tracking reopens the menu and clears bContent, so the flag reset runs on the
			// next appearance.
			menu_open = true;
			bContent = false;
			
			eat_1 = false;
			roar = false;
		}
	}
	
	IEnumerator MediaScanner()
	{
		AndroidJavaClass classPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity	= classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass classUri		= new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject objIntent		= new AndroidJavaObject ("android.content.Intent", new object[2]{"android.intent.action.MEDIA_SCANNER_SCAN_FILE", classUri.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH+photoName+".png")});
		
		// The broadcast is sent on the coroutine's first step.
		objActivity.Call ("sendBroadcast", objIntent);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForEndOfFrame();
	}
	
	void PhotoShare()
	{
		// Builds an ACTION_SEND intent with the PNG's file URI as EXTRA_STREAM and type image/png,
		// then starts it from Unity's current activity.
		AndroidJavaClass intentClass	= new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject	= new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass	= new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject	= uriClass.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH+photoName+".png");

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");

		AndroidJavaClass unity			= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity	= unity.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("startActivity", intentObject);
	}

	IEnumerator CapturePhoto()
	{
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForEndOfFrame();
		
		// 파일 이름을 현재 시간으로 설정(채팅을 통해 사진을 공유하려면 파일이 덮어씌워지면 안되기 때문에)
		photoName = "/" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
		
		// 화면 크기만한 RenderTexture 생성
		renderTex = new RenderTexture(Screen.width, Screen.height, 24);
		
		// 카메라가 UI 레이어를 제외하고 RenderTexture에 렌더링하도록 설정
		photoCam.cullingMask = -33;
		// Masks out layer 5 (UI) so no GUI elements appear in the photo. The
		// cullingMask line after the render sets that bit back.
		photoCam.targetTexture = renderTex;
		// Render draws one frame into renderTex right away, independent of the normal camera loop.
		photoCam.Render();
		
		// 활성화된 RenderTexture를 변경 후에 ReadPixels를 호출하여 픽셀들을 Texture2D로 읽음
		RenderTexture.active = renderTex;
		
		// RGB24 포맷의 텍스쳐 생성
		photoTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		// ReadPixels copies from RenderTexture.active, which is why renderTex is made active just
		// before.
		photoTex.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0, true);
		
		// 렌더링 후 원상복귀
		RenderTexture.active = null;
		photoCam.targetTexture = null;
		photoCam.cullingMask |= (1 << 5);
		
		//render_end
		photoTex.Apply();
		
		PhotoBoxStyle.normal.background = photoTex;
		// The PNG bytes are encoded within the same coroutine step, so photoByte is ready before
		// any OnGUI pass can see photoState 0.
		photoState = 0;

		//imgByte
		photoByte = photoTex.EncodeToPNG();
	}

	/// <summary>
	/// The first target whose handler reports a found marker wins; it writes that handler's pageID
	/// into scriptNum as a side effect.
	/// </summary>
	bool IsTracking()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Target");
		
		foreach(GameObject obj in objs)
		{
			Vuforia.DefaultTrackableEventHandler mTrackerEvent;
			mTrackerEvent = obj.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			
			if(mTrackerEvent.markerfindFlag == true)
			{
				scriptNum = mTrackerEvent.pageID;
				
				return true;
			}
		}
		return false;
	}

	void SetRenderControl(bool flag)
	{
		// Turns the scan object's child renderers on or off together with its animation.
		Renderer[] rc = ScanObj.transform.GetComponentsInChildren<Renderer>();
		foreach(var r in rc)
			r.enabled= flag;
	}
	
	public bool GetTrackerState()
	{
		// Same search as IsTracking, but over the target list cached in Start.
		foreach(GameObject target in objs)
		{
			Vuforia.DefaultTrackableEventHandler tracker = target.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			if(tracker.markerfindFlag == true)
			{
				scriptNum = tracker.pageID;
				
				return true;
			}
		}
		return false;
	}
}
