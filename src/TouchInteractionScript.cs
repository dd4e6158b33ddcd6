/*
 * Lets touch gestures turn and resize the object this component is attached to, and reports
 * through the static TouchRejectScript.mTouchInteraction flag whether a gesture is moving. Start
 * copies the starting rotation and scale so SetDefaultRotate and SetDefaultScale can restore them
 * later, and prepares two textures with screen-relative rectangles. Each frame, Update branches on
 * touch count: one finger drags to rotate, two or more pinch to scale. The flag is set true when a
 * touch begins or ends and false on every moving frame.
 */
using UnityEngine;

public class TouchInteractionScript : MonoBehaviour {

	private Quaternion mDefaultRotation;
	private Vector3    mDefaultScale;
	private Quaternion mBackRotation;

	private float fAlpha = 0.0f;

	private float maxScale = 1.5f;
	private float minScale = 0.5f;
	private float deltaScale = 0.05f;
	private float mInitTouchDist = 0.0f;
	private bool mStopFlag = false;
	public bool aaaTest = false;


	public int targetNum;

	private int mRotationValue;

	private Texture2D Menu;
	private Rect MenuRect;
	private GUIStyle MenuStyle;
	private Texture2D MenuView;
	private Rect MenuViewRect;
	private GUIStyle MenuViewStyle;
	public bool bViewBox = false;

	// Use this for initialization
	void Start () {
		targetNum = PlayerPrefs.GetInt("TargetNum"); 
		mDefaultRotation = 	new Quaternion(	this.transform.rotation.x, this.transform.rotation.y, this.transform.rotation.z, this.transform.rotation.w);
		mDefaultScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);

		Menu = Resources.Load("Images/GUI/Touchbox") as Texture2D;
		MenuStyle = new GUIStyle();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = Menu;
		// A Korean system language selects a separate localized texture, and every other language
		// shares one.
		if(Application.systemLanguage == SystemLanguage.Korean){
			MenuView = Resources.Load ("Images/GUI/A_corea/ko_Touchbox1") as Texture2D;
		}else{
			MenuView = Resources.Load ("Images/GUI/Touchbox1") as Texture2D;
		}
		MenuViewStyle = new GUIStyle();
		MenuViewStyle.alignment = TextAnchor.MiddleCenter;
		MenuViewStyle.normal.background = MenuView;
		// On a 1000 px wide screen this gives a 200 x 100 rectangle at x = 400, centred along the
		// top edge.
		float w = Screen.width * 0.2f;
		float h = w * 0.5f;
		float x = (Screen.width - w) * 0.5f;
		float y = 0.0f;
		MenuRect = new Rect (x, y, w, h);


		w = Screen.width * 0.2f;
		// Same width, but with a height of 0.35 of it: on a 1000 px screen that is 200 x 70, inset
		// 10 px from the top-left corner.
		h = w * 0.35f;
		x = 10.0f;
		y = 10.0f;
		MenuViewRect = new Rect (x, y, w, h);
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject obj = GameObject.FindGameObjectWithTag("GUI_base");
		EventbuttonScript script = obj.GetComponent<EventbuttonScript>();
			
		// 1点の場合 回転処理追加 
		if(Input.touchCount == 1){

			if(Input.GetTouch(0).phase == TouchPhase.Began){
				TouchRejectScript.mTouchInteraction = true;
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if (mRotationValue != 0)
				{
					SetDefaultRotate();
				}
				// A horizontal drag yaws about world Y and a vertical drag pitches about the
				// object's own X, at 0.8 degrees per pixel, so a 10 px drag to the right turns it
				// 8 degrees the negative way about Y.
				this.transform.Rotate(new Vector3(0,-Input.GetTouch(0).deltaPosition.x,0) * 0.8f, Space.World);
				this.transform.Rotate(new Vector3(Input.GetTouch(0).deltaPosition.y,0,0) * 0.8f, Space.Self);
				TouchRejectScript.mTouchInteraction = false;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
				TouchRejectScript.mTouchInteraction = true;
			}

		} 
		// 2点以上の場合 -> 拡大縮小 
		else if(Input.touchCount > 1){
			
			if(Input.GetTouch(0).phase == TouchPhase.Began || 
			   Input.GetTouch(1).phase == TouchPhase.Began){
				TouchRejectScript.mTouchInteraction = true;
				// The baseline is taken when either finger lands, and each moved frame then
				// compares against the previous frame's distance rather than the first one.
				mInitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved || 
			         Input.GetTouch(1).phase == TouchPhase.Moved){
				float st = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
					
				// A growing distance scales up by 0.05 per frame, and anything else, including no
				// change, scales down. Only x is checked, before the step, so 1.48 still grows to
				// 1.53 and 0.52 shrinks to 0.47.
				if(st > mInitTouchDist){
					if(this.transform.localScale.x < maxScale){
						this.transform.localScale += new Vector3(deltaScale,deltaScale,deltaScale);
					}
				}else {
					if(this.transform.localScale.x > minScale){
						this.transform.localScale -= new Vector3(deltaScale,deltaScale,deltaScale);
					}					
				}
				
				TouchRejectScript.mTouchInteraction = false;
				mInitTouchDist = st;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended || 
			         Input.GetTouch(1).phase == TouchPhase.Ended) {
				TouchRejectScript.mTouchInteraction = true;
				// Zeroing the baseline means the next pinch must start with a Began phase to get a
				// real distance.
				mInitTouchDist = 0;
			}
			
		}
	
	}
	
	void OnGUI() {
		
	}
	
	
	
	
	public void SetDefaultScale() {
		this.transform.localScale = mDefaultScale;
	}
	
	public void SetDefaultRotate(){
		this.transform.rotation = mDefaultRotation;
	}

}
