/*
 * Drives the princess menu. Start applies textures and stops the animations and sound. Update lays
 * out the GUI from the current screen size and turns touches and clicks on the 3D Start and Help
 * objects into sound, animation and a scene change. OnGUI draws either the help panel or the
 * fading exit popup. helpOnclick, set by a Help touch and cleared by the close button, decides
 * which input and GUI are live.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Same menu logic as the Belletro menu with princess textures, plus a touchable 3D Help button.
/// </summary>
public class Menu_ButtonPrincess : MonoBehaviour
{
	Texture2D HelpHome;
	Texture2D HelpCloseA;
	Texture2D HelpCloseD;
	Texture2D MenuHomeA;
	Texture2D MenuHomeD;

	public GameObject Start_obj; //스타트 버튼 오브젝트(메인화면)
	public GameObject Help_obj;  //도움 버튼 오브젝트(메인화면)
	
	GUIStyle HelpHomeStyle;
	GUIStyle HelpCloseStyle;
	GUIStyle MenuHomeStyle;

	Rect HelpHomeRect;
	Rect HelpCloseRect;
	Rect MenuHomeRect;
	Rect TempRect;
	
	Ray ray;
	RaycastHit hit;
	
	readonly string ANI_START = "start"; //시작버튼 애니메이션 이름
	readonly string ANI_HELP  = "help"; //도움버튼 애니메이션 이름
		
	bool helpOnclick = false;
	bool exit_flag = false; //종료 버튼을 한번 눌러준 상태로 판정(앱 종료를 위해)
	
	Texture2D mExitImage;
	Rect originRect;
	float mAlpha = 0.0f;
	
	void Start ()
	{

		Start_obj.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/Princess/start_obdatra") as Texture2D;
		Help_obj.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/Princess/help_obdatra") as Texture2D;
		
		Screen.orientation = ScreenOrientation.Landscape;
		GetTextureFromResource();
		MakeGUIStyle();
		mExitImage 		= Resources.Load("Images/GUI/exit_Pop") as Texture2D;
		SetAnimationPlayMode();
		
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Stop();
	}
	
	void GetTextureFromResource()
	{
		HelpHome			= Resources.Load("Images/Princess/helpBox_Obdatra") as Texture2D;
		HelpCloseA 			= Resources.Load("Images/GUI/close") as Texture2D;
		HelpCloseD 			= Resources.Load("Images/GUI/close_gray") as Texture2D;
		MenuHomeA  			= Resources.Load("Images/Princess/Home_ObdatraA") as Texture2D;
		MenuHomeD  			= Resources.Load("Images/Princess/Home_ObdatraD") as Texture2D;
	}

	void MakeGUIStyle()
	{
		HelpHomeStyle = new GUIStyle ();
		HelpHomeStyle.alignment = TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background = HelpHome;
		
		HelpCloseStyle = new GUIStyle ();
		HelpCloseStyle.alignment = TextAnchor.MiddleCenter;
		HelpCloseStyle.normal.background = HelpCloseA;
		HelpCloseStyle.active.background = HelpCloseD;
	
		MenuHomeStyle = new GUIStyle ();
		MenuHomeStyle.alignment = TextAnchor.MiddleCenter;
		MenuHomeStyle.normal.background = MenuHomeA;
		MenuHomeStyle.active.background = MenuHomeD;
	}
	
	/// <summary>
	/// On 1280 by 720 the 76.8 px close square sits at (1177.6, 12.8), the same x as the 89.6 px
	/// home square at (1177.6, 12.96); the help panel fills the screen since its origin is scaled
	/// by zero.
	/// </summary>
	void GetGUIRect ()
	{
		//Help_Home.png
		TempRect = new Rect (10, 10, Screen.width, Screen.height);
		HelpHomeRect = new Rect (
			TempRect.x * 0.0f, 
			TempRect.y * 0.0f, 
			TempRect.width, 
			TempRect.height);
		
		//Help_close.png
		TempRect = new Rect (10, 10, Screen.width * 0.06f, Screen.width * 0.06f);
		HelpCloseRect = new Rect (
			Screen.width *0.92f,
			Screen.width * 0.01f,
			TempRect.width,
			TempRect.height);

		//Menu_Home.png	
		TempRect = new Rect (10, 10, Screen.width * 0.07f, Screen.width * 0.07f);
		MenuHomeRect = new Rect (
			Screen.width *0.92f,
			Screen.height * 0.018f,
			TempRect.width,
			TempRect.height);
	}
	
	/// <summary>
	/// The popup keeps its image's aspect ratio at half screen width, centred, bottom 5% of screen
	/// height up; a 400 by 100 image on 1920 by 1080 gives 960 by 240 at x 480, y 1080 - 240 - 54 =
	/// 786.
	/// </summary>
	void GetExitPopRect()
	{
		float ratio = (float)mExitImage.width/mExitImage.height;
		float bottomY = Screen.height * 0.05f;
		float width = Screen.width * 0.5f;
		float height = width / ratio;
		originRect = new Rect((Screen.width - width) / 2, (Screen.height - height) - bottomY, width, height);
	}
	
	void SetAnimationPlayMode()
	{
		GetComponent<Animation>()[ANI_START].wrapMode = WrapMode.Once;
		GetComponent<Animation>()[ANI_HELP].wrapMode  = WrapMode.Once;
		
		//시작할때 애니메이션 애니메이션 멈췃음.
		GetComponent<Animation>().Stop();
	}
	
	void Update ()
	{
		GetGUIRect();
		GetExitPopRect();
		
		//안드로이드 터치이벤트
		if(Input.touchCount > 0){
			//손가락 터치 하는 순간
			if(Input.GetTouch(0).phase == TouchPhase.Began && GetClickObject () != null && !helpOnclick){
				//터치된 오브젝트가 뭐냐
				switch(GetClickObject().tag)
				{
					case "Start":
						GetComponent<AudioSource>().Play();
						GetComponent<Animation>().Play(ANI_START);  //3D START버튼에 붙은 애니메이션 플레이시킴
						break;
					
					// A Help touch sets helpOnclick, which blocks further touch handling here and
					// switches OnGUI to the help panel; Help_obj itself stays active.
					case "Help":
						GetComponent<AudioSource>().Play();
						GetComponent<Animation>().Play(ANI_HELP);
						helpOnclick = true;
						break;
				}
			}
		}
		
		//마우스로 누르는건 PC WEB 플래시버전을 위해
		if(Input.GetMouseButtonUp(0) ||
				(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)){
			//누른 오브젝트가 뭐냐
			if(GetClickObject () != null && GetClickObject().tag == "Start")
			{
				StartCoroutine(MoveToScene ("LoadingPrincess"));
			}
		}
		
		// Escape twice within 3 seconds ends the process; the first press only starts ExitTimer
		// and the popup fade-in.
		if(Input.GetKeyDown(KeyCode.Escape)){
			//이미 번 눌렷으면
			if(exit_flag){
				//앱 강제 종료
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
			else{
				StartCoroutine(ExitTimer());
			}
		}
	}
	GameObject GetClickObject()
	{
		// With no touch, a mouse release casts the ray from the pointer.
		if(Input.touchCount > 0 || Input.GetMouseButtonUp(0)) {
			// Each touch overwrites the ray, so with several fingers only the last one in the list
			// is tested.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			for (int i = 0; i < Input.touchCount; i++) {
				ray = Camera.main.ScreenPointToRay(Input.GetTouch (i).position);
			}
			
			//광선을 쏴서 물체가 맞는지 체크함
			if(Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				return hit.transform.gameObject;
			}
			return null;
		}
		return null;
	}
	
	IEnumerator MoveToScene(string sceneName)
	{
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel (sceneName);
	}
	
	IEnumerator ExitTimer()
	{
		exit_flag = true;
		yield return new WaitForSeconds (3);
		exit_flag = false;
	}
	
	void OnGUI()
	{
		// Home is drawn only when help is closed, so it cannot fire together with the close button
		// it overlaps.
		if(!helpOnclick && GUI.Button (MenuHomeRect, string.Empty, MenuHomeStyle)){
			GetComponent<AudioSource>().Play();
			StartCoroutine(MoveToScene ("MainSelect"));
		}//뒤로가기 버튼
		
		//도움버튼이 눌러저서 온 판정
		if (helpOnclick) {
			GUI.Label (HelpHomeRect, string.Empty, HelpHomeStyle);
			Start_obj.SetActive(false);
			if(GUI.Button (HelpCloseRect, string.Empty, HelpCloseStyle)){
				Start_obj.SetActive(true);
				GetComponent<AudioSource>().Play();
				helpOnclick = false;
			}
		} else {
			// The popup is drawn on every non-help call, invisible at alpha 0, and moves 0.04 per
			// OnGUI call toward 1 while exit_flag holds, otherwise toward 0.
			if (exit_flag) {
				mAlpha = IncreaseAlphaValue(mAlpha);	
			} else {
				mAlpha = DecreaseAlphaValue(mAlpha);
			}
			SetGUIColorNDrawTexture(mAlpha);
		}
	}
	
	/// <summary>
	/// Adds 0.04 while below 1, so the value may pass 1 by up to one step; the following call
	/// clamps it to exactly 1.
	/// </summary>
	float IncreaseAlphaValue(float mAlpha)
	{
		if (mAlpha < 1.0f) {
			mAlpha += 0.04f;
		} else {
			mAlpha = 1.0f;
		}
		
		return mAlpha;
	}
	
	float DecreaseAlphaValue(float mAlpha)
	{
		if (mAlpha > 0.0f) {
			mAlpha -= 0.04f;
		} else {
			mAlpha = 0.0f;
		}
		
		return mAlpha;
	}
	
	void SetGUIColorNDrawTexture(float alpha)
	{
		// Only the alpha changes, and the colour is restored after drawing so later GUI calls are
		// not faded.
		Color originColor = GUI.color;
		GUI.color = new Color(originColor.r, originColor.g, originColor.b, alpha);
		GUI.depth = -5;
		GUI.DrawTexture(originRect, mExitImage);
		GUI.color = originColor;
	}
}
