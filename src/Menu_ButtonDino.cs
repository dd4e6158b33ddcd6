/*
 * Runs a landscape menu scene. Each Update recomputes GUI rectangles from the screen size and
 * raycasts touches and mouse releases into the scene. An object tagged Start plays a sound and an
 * animation and loads the Loading scene after a short delay; one tagged Help opens a full-screen
 * help image. OnGUI draws either the help image with its close button, or the home button and an
 * exit notice that fades in while a back press is pending. helpOnclick is set in Update and
 * cleared in OnGUI, and it blocks menu input while help is shown.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections;

public class Menu_ButtonDino : MonoBehaviour {

	private Texture2D HelpHome; 
	private Texture2D HelpCloseA; 
	private Texture2D HelpCloseD; 
	private Texture2D MenuHomeA; 
	private Texture2D MenuHomeD;

	private GUIStyle HelpHomeStyle;
	private GUIStyle HelpCloseStyle;
	private GUIStyle MenuHomeStyle;

	private Rect HelpHomeRect;
	private Rect HelpCloseRect;
	private Rect MenuHomeRect;
	private Rect TempRect;

	Ray ray;
	RaycastHit hit;

	bool helpOnclick = false;
	bool exit_flag = false;

	//Animation
	readonly string ANI_START = "start";
	readonly string ANI_HELP = "help";


	// 종료팝알림
	private Texture2D mExitImage;
	private Rect originRect;
	private float mAlpha = 0;
	
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		GetTextureFromResource();
		MakeGUIStyle();

		// 종료팝알림
		mExitImage = Resources.Load("Images/GUI/exit_Pop") as Texture2D;

		SetAnimationPlayMode();
		
		// The single AudioSource serves as the click sound that every button plays.
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Stop();
	}

	void GetTextureFromResource()
	{
		HelpHome = Resources.Load("Images/GUI/helpBox_home") as Texture2D;
		HelpCloseA= Resources.Load("Images/GUI/close") as Texture2D;
		HelpCloseD= Resources.Load("Images/GUI/close_gray") as Texture2D;
		MenuHomeA= Resources.Load("Images/GUI/HomeA") as Texture2D;
		MenuHomeD= Resources.Load("Images/GUI/HomeD") as Texture2D;
	}

	void MakeGUIStyle()
	{
		HelpHomeStyle = new GUIStyle();
		HelpHomeStyle.alignment = TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background = HelpHome;
		
		HelpCloseStyle = new GUIStyle();
		HelpCloseStyle.alignment = TextAnchor.MiddleCenter;
		HelpCloseStyle.normal.background = HelpCloseA;
		HelpCloseStyle.active.background = HelpCloseD;
		        
		MenuHomeStyle = new GUIStyle();
		MenuHomeStyle.alignment = TextAnchor.MiddleCenter;
		MenuHomeStyle.normal.background = MenuHomeA;
		MenuHomeStyle.active.background = MenuHomeD;
	}

	/// <summary>
	/// Called every Update so positions follow screen-size changes. The close button is a square 6%
	/// of screen width, 40 pixels in from the top-right corner; the home button is a square 7% of
	/// width at 92% across.
	/// </summary>
	void GetGUIRect()
	{
		float margin = 10;
		
		float width = Screen.width;
		float height = Screen.height;
		
		float x = 0;
		float y = 0;
		
		HelpHomeRect = new Rect(x,y,width,height);
		
		width = Screen.width*0.06f;
		height = width;
		x = HelpHomeRect.width - width - (margin * 4);
		y = HelpHomeRect.y + (margin * 4);
		HelpCloseRect = new Rect(x,y,width,height);
				
		width = Screen.width*0.15f;
		height = width*0.46f;
		x = Screen.width*0.025f;
		y = Screen.height*0.87f;
		TempRect = new Rect(x,y,width,height);
		
		x = Screen.width*0.92f;
		y = Screen.height*0.018f;
		width = Screen.width*0.07f;
		height = width;
		MenuHomeRect = new Rect(x,y,width,height);
		
		
	}

	// 종료팝알림
	void GetExitPopRect()
	{
		// Keeps the image's aspect at half screen width, centered, with its bottom 5% of screen
		// height above the screen's bottom: an 800x200 image on 1280x720 gives 640x160 at x 320, y
		// 524.
		float ratio = (float)mExitImage.width / mExitImage.height;
		float bottomY = Screen.height * 0.05f;
		float width = Screen.width * 0.5f;
		float height = width /  ratio;
		originRect = new Rect((Screen.width - width) / 2, Screen.height - height - bottomY, width, height);
	}

	void SetAnimationPlayMode()
	{
		// Clamp leaves each animation on its last frame instead of looping.
		GetComponent<Animation>()[ANI_START].wrapMode = WrapMode.Clamp;
		GetComponent<Animation>()[ANI_HELP].wrapMode = WrapMode.Clamp;

		GetComponent<Animation>().Stop();
	}

	void Update () 
	{	
		// 레티나 대응
		GetGUIRect();		
		// 팝업알림창 위치
		GetExitPopRect();
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// The tag of the object hit by the ray picks the action; touches that begin while
				// help is open are ignored.
				if(GetClickObject () != null  &&  helpOnclick == false) {
					
					switch(GetClickObject().tag) {
						case "Start":
							GetComponent<AudioSource>().Play();
							GetComponent<Animation>().Play(ANI_START);
							break;
						
						case "Help" :
							GetComponent<AudioSource>().Play();
							GetComponent<Animation>().Play(ANI_HELP);
							helpOnclick = true;
							break;
					}
				}
			}
		}
		
		// The scene change also fires on mouse release, so it can be tested without touch; on a
		// device the touch-began case triggers it. Like the touches above, it waits while help
		// is open.
		if(Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
		{
			if(GetClickObject() != null && helpOnclick == false)
			{
				if(GetClickObject().tag == "Start")
				{
					StartCoroutine(MoveToScene("Loading"));
				}
			}
		}
		
		// The first back press opens a three-second window through ExitTimer; a second press
		// inside that window ends the process.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(exit_flag == true) {
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			} else {
				StartCoroutine(ExitTimer());
			}
		}
	}


	private GameObject GetClickObject()
	{
		if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
		{
			// Only the last touch's ray is kept, so the raycast uses the highest-index touch; with
			// no touch, a mouse release casts it from the pointer.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			for (int i = 0; i < Input.touchCount; i++)
			{
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
			}
			
			if (Physics.Raycast(ray, out hit))  
			{
				return hit.transform.gameObject;      
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}

	
	IEnumerator MoveToScene(string sceneName)
	{
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel(sceneName);			
	}
	
	/// <summary>
	/// exit_flag stays true for three seconds, and the exit notice fades in during that time.
	/// </summary>
	IEnumerator ExitTimer() 
	{
		exit_flag = true;
		yield return new WaitForSeconds(3f);
		exit_flag = false;
	}

	// 종료팝알림
	void OnGUI()
	{
		if(helpOnclick == false)
		{
			//메뉴
			if( GUI.Button(MenuHomeRect, string.Empty, MenuHomeStyle ) ){
				GetComponent<AudioSource>().Play();
				StartCoroutine(MoveToScene("MainSelect"));			
			}
		}
		
		// While help is open the exit notice is not drawn, and mAlpha keeps its current value.
		if(helpOnclick == true)
		{		
			//HelpStart
			GUI.Label(HelpHomeRect,string.Empty, HelpHomeStyle);
			
			if( GUI.Button(HelpCloseRect,string.Empty, HelpCloseStyle))
			{
				GetComponent<AudioSource>().Play();		
				helpOnclick=false;			
			}
			//HelpEnd
		}
		else
		{
			//exit popup
			if(exit_flag == true){
				// 투명도 올리기
				mAlpha = IncreaseAlphaValue(mAlpha);
					
			}else{
				// 투명도 내리기
				mAlpha = DecreaseAlphaValue(mAlpha);
			}
			SetGUIColorNDrawTexture(mAlpha);
		}
	}

	/// <summary>
	/// Steps alpha by 0.04 per OnGUI call, about 25 calls from 0 to 1; OnGUI runs several times a
	/// frame, so the fade takes fewer frames than that.
	/// </summary>
	float IncreaseAlphaValue(float mAlpha)
	{
		if(mAlpha < 1.0f)
		{
			mAlpha += 0.04f;
		}else{
			mAlpha = 1.0f;
		}
		return mAlpha;
	}

	/// <summary>
	/// Fades the notice out at the same 0.04 step.
	/// </summary>
	float DecreaseAlphaValue(float mAlpha)
	{
		if(mAlpha > 0.0f)
		{
			mAlpha -= 0.04f;
		}else{
			mAlpha = 0.0f;
		}
		return mAlpha;
	}

	void SetGUIColorNDrawTexture(float alpha)
	{
		// GUI.color is restored afterwards so only the exit image is faded; depth -5 draws this
		// component's GUI above components with a higher depth.
		Color colorbackup = GUI.color;
		GUI.color = new Color(colorbackup.r, colorbackup.g, colorbackup.b, alpha);
		GUI.depth = -5; // 우선순위
		GUI.DrawTexture(originRect, mExitImage);
		GUI.color = colorbackup;
	}
}
