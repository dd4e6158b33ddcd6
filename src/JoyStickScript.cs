/*
 * Implements an on-screen joystick in the lower-left corner, drawn with IMGUI and driven by mouse
 * button 0. Start derives the geometry from the screen height, loads the textures, and caches the
 * GlobalScript_N component of each of the ten targets. On every GUI pass, OnGUI first stops input
 * while Help_ExitScript's help panel or BasebuttonScript's photo view is open. It then lets the
 * stick work only when GetTrackerState approves the current animations. A press inside the circle
 * starts a drag; while held, the knob follows the pointer, clamped to MaxLength, and the public
 * MoveLength, MoveAngle and JoyState values are published for other scripts. A release, or a press
 * outside the circle, snaps the knob home.
 */
using UnityEngine;
using Vuforia;

public class JoyStickScript : MonoBehaviour {

	private Texture2D JoyBg;
	private Texture2D JoyMainA;
	private Texture2D JoyMainD;
	private Texture2D JoyHide;

	private GUIStyle JoyBgStyle;
	private GUIStyle JoyMainStyle;
	private GUIStyle JoyHideStyle;

	private Rect JoyBgRect;
	private Rect JoyMainRect;
	private Rect JoyHideRect;

	/// <summary>
	/// Centre of the stick in GUI coordinates (y grows downward): 15% across, 85% down.
	/// </summary>
	private Vector2 JoyCenter;
	private Vector2 JoyBgHalf;
	private Vector2 JoyMainHalf;
	private Vector2 JoyMainMove;
	public bool defaultAngle = true;
	/// <summary>
	/// Farthest the knob may move from the centre. For a height of 800: background half-size 100,
	/// knob half-size 40, MaxLength 70.
	/// </summary>
	private float MaxLength;

	/// <summary>
	/// Pointer distance from the centre. It is 0 when idle and at most MaxLength while dragging.
	/// </summary>
	public float MoveLength;
	private Vector2 diffMoveLength;
	private Vector2 overMoveLength;


	/// <summary>
	/// Raw Mathf.Atan result in radians, always between -π/2 and π/2; the quadrant tests turn it
	/// into MoveAngle.
	/// </summary>
	public float MoveAtan;
	/// <summary>
	/// Degrees, counter-clockwise from pointing right, as seen on screen: up-right gives 45,
	/// up-left 135, down-left 225, down-right 315.
	/// </summary>
	public float MoveAngle;
	/// <summary>
	/// Quadrant of the pointer: 1 up-right, 2 up-left, 3 down-left, 4 down-right.
	/// </summary>
	public int JoyState;

	/// <summary>
	/// True while a drag that began inside the circle is in progress.
	/// </summary>
	public bool touchIn;

	/// <summary>
	/// Set by GetTrackerState. While true, and the stick is not active, the hide overlay covers the
	/// stick.
	/// </summary>
	private bool Istracking = false;

	public GameObject Target1;
	public GameObject Target2;
	public GameObject Target3;
	public GameObject Target4;
	public GameObject Target5;
	public GameObject Target6;
	public GameObject Target7;
	public GameObject Target8;
	public GameObject Target9;
	public GameObject Target10;

	GlobalScript_1 script1;
	GlobalScript_2 script2;
	GlobalScript_3 script3;
	GlobalScript_4 script4;
	GlobalScript_5 script5;
	GlobalScript_6 script6;
	GlobalScript_7 script7;
	GlobalScript_8 script8;
	GlobalScript_9 script9;
	GlobalScript_10 script10;

	CheckMarkerScript checkMarkerScript;

	// Use this for initialization
	void Start () {
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript> ();
		JoyCenter.x = Screen.width * 0.15f;
		JoyCenter.y = Screen.height * 0.85f;

		// Every size is scaled by the height alone, so the stick stays circular on any aspect
		// ratio.
		JoyBgHalf.x = Screen.height * 0.125f;
		JoyBgHalf.y = Screen.height * 0.125f;
		
		JoyMainHalf.x = Screen.height * 0.05f;
		JoyMainHalf.y = Screen.height * 0.05f;
		
		MaxLength = Screen.height * 0.0875f;

		JoyBg = Resources.Load("Images/GUI/JoyBg") as Texture2D;
		JoyMainA = Resources.Load("Images/GUI/JoyMainA") as Texture2D;
		JoyMainD = Resources.Load("Images/GUI/JoyMainD") as Texture2D;
		JoyHide = Resources.Load("Images/GUI/JoyHide") as Texture2D;

		JoyBgStyle = new GUIStyle ();
		JoyBgStyle.alignment = TextAnchor.MiddleCenter;
		JoyBgStyle.normal.background = JoyBg;
		JoyBgRect = new Rect (JoyCenter.x - JoyBgHalf.x, JoyCenter.y-JoyBgHalf.y, JoyBgHalf.x*2, JoyBgHalf.y*2);

		JoyHideStyle = new GUIStyle ();
		JoyHideStyle.alignment = TextAnchor.MiddleCenter;
		JoyHideStyle.normal.background = JoyHide;
		JoyHideRect = new Rect (JoyCenter.x - JoyBgHalf.x, JoyCenter.y-JoyBgHalf.y, JoyBgHalf.x*2, JoyBgHalf.y*2);
		
		JoyMainStyle = new GUIStyle ();
		JoyMainStyle.alignment = TextAnchor.MiddleCenter;
		JoyMainStyle.normal.background = JoyMainA;
		JoyMainRect = new Rect (JoyCenter.x - JoyMainHalf.x, JoyCenter.y-JoyMainHalf.y, JoyMainHalf.x*2, JoyMainHalf.y*2);

		// Assigns each cached script from its matching Target field. Target1 to Target10 must all
		// be set, since each one is read here.
		for(int i=1;i<=10;i++)
		{
			switch(i)
			{
			case 1:
				script1 = Target1.GetComponent<GlobalScript_1>();
				break;
			case 2:
				script2 = Target2.GetComponent<GlobalScript_2>();
				break;
			case 3:
				script3 = Target3.GetComponent<GlobalScript_3>();
				break;
			case 4:
				script4 = Target4.GetComponent<GlobalScript_4>();
				break;
			case 5:
				script5 = Target5.GetComponent<GlobalScript_5>();
				break;
			case 6:
				script6 = Target6.GetComponent<GlobalScript_6>();
				break;
			case 7:
				script7 = Target7.GetComponent<GlobalScript_7>();
				break;
			case 8:
				script8 = Target8.GetComponent<GlobalScript_8>();
				break;
			case 9:
				script9 = Target9.GetComponent<GlobalScript_9>();
				break;
			case 10:
				script10 = Target10.GetComponent<GlobalScript_10>();
				break;



			}
		}

	}
	
	// Update is called once per frame
	void Update () {

		
	}

	void OnGUI()
	{
		// Both objects are looked up by tag on every GUI pass, so they must exist in the scene.
		GameObject guiEvent = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript helpScript = guiEvent.GetComponent<Help_ExitScript>();
		
		GameObject guiBase = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript = guiBase.GetComponent<BasebuttonScript>();
		
		// Input is ignored entirely while the help screen or the photo view is open, and a drag
		// in progress ends, since its release is not seen.
		if (helpScript.help_onclick || baseScript.photo_Show) {
			touchIn = false;
			MoveLength = 0.0f;
		} else {
		if (GetTrackerState ()) {
			GUI.Label (JoyBgRect, string.Empty, JoyBgStyle);
			// Input.mousePosition has y pointing up, so y is flipped with Screen.height - y to
			// match the GUI coordinates of JoyCenter.
			if (Input.GetMouseButtonDown (0)) {
				JoyMainMove = Input.mousePosition;
				
				// Example: centre (150,680) in GUI space, pointer at screen (190,150) becomes GUI
				// (190,650). The offset is (40,-30), so MoveLength is 50; that is under 70, so the
				// drag starts.
				MoveLength = Mathf.Sqrt (((JoyMainMove.x - JoyCenter.x) * (JoyMainMove.x - JoyCenter.x)) + ((Screen.height - JoyMainMove.y - JoyCenter.y) * (Screen.height - JoyMainMove.y - JoyCenter.y)));
				
				if (MoveLength < MaxLength) {
					touchIn = true;
					defaultAngle = false;
					
					JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
					JoyMainRect.y = (Screen.height - JoyMainMove.y) - JoyMainHalf.y;
					
					// The label is drawn before the background is swapped, so the pressed texture
					// appears from the next draw.
					GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
					JoyMainStyle.normal.background = JoyMainD;
					
					diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
					diffMoveLength.y = (Screen.height - JoyMainMove.y) - JoyCenter.y;
					
					// The result only spans ±90°; the quadrant tests below extend it to a full
					// circle. For the offset (40,-30): atan gives -36.87°, which becomes 36.87 in
					// JoyState 1.
					MoveAtan = Mathf.Atan (diffMoveLength.y / diffMoveLength.x);
					MoveAngle = (MoveAtan / Mathf.PI) * 180;
					
					if (diffMoveLength.x >= 0 && diffMoveLength.y >= 0) {
						JoyState = 4;
						MoveAngle = 360 - MoveAngle;

					} else if (diffMoveLength.x <= 0 && diffMoveLength.y >= 0) {
						JoyState = 3;
						MoveAngle = 180 + Mathf.Abs (MoveAngle);
					} else if (diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
						MoveAngle = Mathf.Abs (MoveAngle);
						JoyState = 1;
					} else if (diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
						MoveAngle = 180 - MoveAngle;
						JoyState = 2;
					}
				} else {
					// A press outside the circle does not start a drag.
					ResetJoyStick ();
				}
			} else if (Input.GetMouseButtonUp (0)) {	
				ResetJoyStick ();
			} else if (touchIn) {
				JoyMainMove = Input.mousePosition;
				MoveLength = Mathf.Sqrt (((JoyMainMove.x - JoyCenter.x) * (JoyMainMove.x - JoyCenter.x)) + ((Screen.height - JoyMainMove.y - JoyCenter.y) * (Screen.height - JoyMainMove.y - JoyCenter.y)));
				
				diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
				diffMoveLength.y = (Screen.height - JoyMainMove.y) - JoyCenter.y;
				
				MoveAtan = Mathf.Atan (diffMoveLength.y / diffMoveLength.x);
				MoveAngle = (MoveAtan / Mathf.PI) * 180;
				
				touchIn = true;
				//조이스틱 메인 위치
				
				if (MoveLength > MaxLength) {
					// The cosine and sine of an angle limited to ±90° always point into the right
					// half of the circle, so left-hand offsets are negated. For example, an offset
					// of (-200,0) gives (70,0), which becomes (-70,0).
					overMoveLength.x = Mathf.Cos (MoveAtan) * MaxLength;
					overMoveLength.y = Mathf.Sin (MoveAtan) * MaxLength;
					
					// X 양수 Y 양수
					if (diffMoveLength.x >= 0 && diffMoveLength.y >= 0) {
						// X 음수 Y 양수
					} else if (diffMoveLength.x <= 0 && diffMoveLength.y >= 0) {
						overMoveLength.x = -overMoveLength.x;
						overMoveLength.y = -overMoveLength.y;
						// X 양수 Y 음수
					} else if (diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
						// X 음수 Y 음수
					} else if (diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
						overMoveLength.x = -overMoveLength.x;
						overMoveLength.y = -overMoveLength.y;
					}
					
					JoyMainRect.x = JoyCenter.x + overMoveLength.x - JoyMainHalf.x;
					JoyMainRect.y = (JoyCenter.y + overMoveLength.y) - JoyMainHalf.y;
					
					GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
					JoyMainStyle.normal.background = JoyMainD;
					
					// The published distance is capped, so other scripts see a value of at most
					// MaxLength.
					MoveLength = MaxLength;
					
				} else {
					JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
					JoyMainRect.y = (Screen.height - JoyMainMove.y) - JoyMainHalf.y;
					
					GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
					JoyMainStyle.normal.background = JoyMainD;
				}
				
				// The same quadrant mapping as on press, applied to the unclamped offset.
				if (diffMoveLength.x >= 0 && diffMoveLength.y >= 0) {
					JoyState = 4;
					MoveAngle = 360 - MoveAngle;

				} else if (diffMoveLength.x <= 0 && diffMoveLength.y >= 0) {
					JoyState = 3;
					MoveAngle = 180 + Mathf.Abs (MoveAngle);
				} else if (diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
					JoyState = 1;
					MoveAngle = Mathf.Abs (MoveAngle);
				} else if (diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
					JoyState = 2;
					MoveAngle = 180 - MoveAngle;
				}
				
			} else {
				// With no press and no drag, the knob is re-homed on every pass.
				ResetJoyStick ();
			}
		} else {
			//트래킹이 안 되고

			if(Istracking)
			{
				// Covers the stick while the marker is visible but an animation blocks input.
				GUI.Label(JoyHideRect, string.Empty, JoyHideStyle);
			}
			touchIn = false;
			MoveLength = 0;
			JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
			JoyMainRect.y = (JoyCenter.y) - JoyMainHalf.y;

		}
	}
	}
	/// <summary>
	/// Returns the knob to the centre, sets the distance to 0 and restores the idle texture; it
	/// also ends the drag.
	/// </summary>
	private void ResetJoyStick()
	{
		touchIn = false;
		MoveLength = 0; // 스틱을 홈에 놓으면 이동거리 0.0등분
		JoyMainRect.x = JoyCenter.x - JoyMainHalf.x; // 실제 위치도 스틱홈으로
		JoyMainRect.y = (JoyCenter.y) - JoyMainHalf.y;
		
		GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
		JoyMainStyle.normal.background = JoyMainA;
	}

	/// <summary>
	/// If the marker is showing, the first "Target"-tagged object decides the result, because every
	/// branch inside returns. The result is true if that object's page target has PlayIndex 0 or 1
	/// and is playing "wait" or "walk". Otherwise it is false if any of the ten targets is playing
	/// "enter", "roar" or "eat", and true if none is. With no tagged objects it returns false and
	/// leaves Istracking unchanged.
	/// </summary>
	private bool GetTrackerState()
	{
		
		GameObject[] targetObj = GameObject.FindGameObjectsWithTag("Target");
		
		foreach( GameObject obj in targetObj)
		{
			DefaultTrackableEventHandler script = obj.GetComponentInChildren<DefaultTrackableEventHandler>();
			
			if(checkMarkerScript.IsShowing() )
			{
				Istracking = true;
				
				// Only pageIDs 1 to 10 have a case; any other value falls through to the check on
				// all targets.
				switch(script.pageID)
				{
				case 1:
					if(script1.PlayIndex == 0 || script1.PlayIndex == 1)
					{
						if(Target1.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target1.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 2:
					if(script2.PlayIndex == 0 || script2.PlayIndex == 1)
					{
						if(Target2.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target2.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 3:
					if(script3.PlayIndex == 0 || script3.PlayIndex == 1)
					{
						if(Target3.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target3.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					
					break;
				case 4:
					if(script4.PlayIndex == 0 || script4.PlayIndex == 1)
					{
						if(Target4.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target4.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 5:
					if(script5.PlayIndex == 0 || script5.PlayIndex == 1)
					{
						if(Target5.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target5.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 6:
					if(script6.PlayIndex == 0 || script6.PlayIndex == 1)
					{
						if(Target6.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target6.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 7:
					if(script7.PlayIndex == 0 || script7.PlayIndex == 1)
					{
						if(Target7.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target7.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 8:
					if(script8.PlayIndex == 0 || script8.PlayIndex == 1)
					{
						if(Target8.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target8.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 9:
					if(script9.PlayIndex == 0 || script9.PlayIndex == 1)
					{
						if(Target9.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target9.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				case 10:
					if(script10.PlayIndex == 0 || script10.PlayIndex == 1)
					{
						if(Target10.transform.GetComponent<Animation> ().IsPlaying ("wait")
						   || Target10.transform.GetComponent<Animation>().IsPlaying("walk"))
						{
							return true;
						}
					}
					break;
				}
				// These checks cover all ten targets, not just the current page, so any one of
				// them entering, roaring or eating blocks the stick.
				if(Target1.transform.GetComponent<Animation> ().IsPlaying ("enter")
				   ||Target1.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target1.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target2.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target2.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target2.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target3.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target3.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target3.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target4.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target4.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target4.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target5.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target5.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target5.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target6.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target6.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target6.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target7.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target7.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target7.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target8.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target8.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target8.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target9.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target9.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target9.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				if(Target10.transform.GetComponent<Animation> ().IsPlaying ("enter") 
				   || Target10.transform.GetComponent<Animation> ().IsPlaying ("roar") 
				   || Target10.transform.GetComponent<Animation> ().IsPlaying ("eat")){
					return false;
				}
				
				return true;
				
			}
			else
			{
				// The marker is not showing, so the hide overlay is turned off, and the loop goes
				// on to return false.
				Istracking = false;
			}
			
		}
		
		return false;
	}

}
