/*
 * Draws an on-screen joystick in the lower left and turns a mouse or touch drag into MoveLength,
 * MoveAngle and JoyState. The pad takes input only while help and the photo view are closed and
 * GetTrackerState finds the current page's character idle in "wait" or "walk". When a marker is
 * shown but the character is busy, a hide overlay covers the pad. A drag starts only with a press
 * within MaxLength of the centre and then follows the pointer, clamping the knob to that radius.
 * ResetJoyStick recentres the knob on release or when no drag is active.
 */
using UnityEngine;
using Vuforia;

public class ObdatraJoyStickScript : MonoBehaviour
{
		private Texture2D JoyBg, JoyMainA, JoyMainD, JoyHide;
		private GUIStyle JoyBgStyle, JoyMainStyle, JoyHideStyle;

		private Rect JoyBgRect, JoyMainRect, JoyHideRect;
		/// <summary>
		/// JoyCenter and the rects are in GUI coordinates, with y measured down from the top of the
		/// screen.
		/// </summary>
		private Vector2 JoyCenter, JoyBgHalf, JoyMainHalf;
		private Vector2 JoyMainMove;
		/// <summary>
		/// Radius in pixels the knob may travel from JoyCenter. MoveLength is capped to it while
		/// dragging.
		/// </summary>
		private float MaxLength;
	    public float MoveLength;
		private Vector2 diffMoveLength, overMoveLength;
		/// <summary>
		/// MoveAngle is in degrees, 0 to 360, counter-clockwise from the right as seen on screen.
		/// MoveAtan is the raw arctangent in radians.
		/// </summary>
		public float MoveAtan, MoveAngle;

		/// <summary>
		/// Quadrant of the drag: 1 is upper right, 2 upper left, 3 lower left and 4 lower right.
		/// </summary>
		public int JoyState;
		public bool touchIn;
		/// <summary>
		/// Set by GetTrackerState whenever the marker is shown, whether or not the joystick is
		/// usable.
		/// </summary>
		private bool Istracking;
		/// <summary>
		/// Cleared on the first press inside the pad. Nothing in this class sets it back.
		/// </summary>
		public bool defaultAngle = true;
		
		public GameObject Target1;
		public GameObject Target2;
		public GameObject Target3;
		private GlobalScript_11 script1;
		private GlobalScript_12 script2;
		private GlobalScript_13 script3;
		
		private ObdatraCheckMarkerScript checkMarkerScript;
		
		void Start ()
		{
				checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<ObdatraCheckMarkerScript> ();
				// Sizes come from screen height so the pad stays square. On a 1280 by 800 screen
				// the centre is (192, 680), the pad is 200 square, the knob 80 square and
				// MaxLength 70.
				JoyCenter.x = Screen.width * 0.15f;
				JoyCenter.y = Screen.height * 0.85f;
		
				JoyBgHalf.x = Screen.height * 0.125f;
				JoyBgHalf.y = Screen.height * 0.125f;
				JoyMainHalf.x = Screen.height * 0.05f;
				JoyMainHalf.y = Screen.height * 0.05f;
		
		  		MaxLength = Screen.height * 0.0875f;
		
				JoyBg = Resources.Load ("Images/Princess/ObdatraJoyBg") as Texture2D;
				JoyMainA = Resources.Load ("Images/Princess/ObdatraJoyMainA") as Texture2D;
				JoyMainD = Resources.Load ("Images/Princess/ObdatraJoyMainD") as Texture2D;
		  		JoyHide = Resources.Load ("Images/Princess/ObdatraJoyHide") as Texture2D;
		
				JoyBgStyle = new GUIStyle ();
				JoyBgStyle.alignment = TextAnchor.MiddleCenter;
				JoyBgStyle.normal.background = JoyBg;
				JoyBgRect = new Rect (JoyCenter.x - JoyBgHalf.x, JoyCenter.y - JoyBgHalf.y, JoyBgHalf.x * 2, JoyBgHalf.y * 2);
		
		  		JoyHideStyle = new GUIStyle ();
		  		JoyHideStyle.alignment = TextAnchor.MiddleCenter;
		  		JoyHideStyle.normal.background = JoyHide;
		  		JoyHideRect = new Rect (JoyCenter.x - JoyBgHalf.x, JoyCenter.y - JoyBgHalf.y, JoyBgHalf.x * 2, JoyBgHalf.y * 2);
		
				JoyMainStyle = new GUIStyle ();
				JoyMainStyle.alignment = TextAnchor.MiddleCenter;
				JoyMainStyle.normal.background = JoyMainA;
				JoyMainRect = new Rect (JoyCenter.x - JoyMainHalf.x, JoyCenter.y - JoyMainHalf.y, JoyMainHalf.x * 2, JoyMainHalf.y * 2);		

				// Fetches the three characters' scripts, whose PlayIndex values GetTrackerState
				// reads.
				for (int i = 1; i <= 3; i++) {
						switch (i) {
						case 1:
								script1 = Target1.GetComponent<GlobalScript_11> ();
								break;
						case 2:
								script2 = Target2.GetComponent<GlobalScript_12> ();
								break;
						case 3:
								script3 = Target3.GetComponent<GlobalScript_13> ();
								break;
						}
				}
		}
	
		void Update ()
		{
		}

		void OnGUI ()
		{
				// Both scripts are looked up by tag on every OnGUI call.
				GameObject eventObject = GameObject.FindGameObjectWithTag ("GUI_event");
				ObdatraHelp_ExitScript eventScript = eventObject.GetComponent<ObdatraHelp_ExitScript> ();
		
				GameObject baseObject = GameObject.FindGameObjectWithTag ("GUI_base");
				ObdatraBasebuttonScript baseScript = baseObject.GetComponent<ObdatraBasebuttonScript> ();
		
				if (!eventScript.help_onclick && !baseScript.photo_Show) {
						if (GetTrackerState ()) {
								GUI.Label (JoyBgRect, string.Empty, JoyBgStyle);
				
								if (Input.GetMouseButtonDown (0)) {
										JoyMainMove = Input.mousePosition;
										// Input.mousePosition counts y up from the bottom, so
										// Screen.height minus y converts it to GUI coordinates
										// before measuring the distance from the centre.
										MoveLength = Mathf.Sqrt ((JoyMainMove.x - JoyCenter.x) * (JoyMainMove.x - JoyCenter.x) + (Screen.height - JoyMainMove.y - JoyCenter.y) * (Screen.height - JoyMainMove.y - JoyCenter.y)); 
										// A press must land within MaxLength of the centre to
										// start a drag. A press anywhere else recentres the knob.
										if (MoveLength < MaxLength) {
												touchIn = true;
								defaultAngle = false;
												JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x; 
												JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y;
												// The label is drawn before the pressed texture is
												// assigned, so the pressed image shows from the next
												// draw.
												GUI.Label (JoyMainRect, string.Empty, JoyMainStyle); 
												JoyMainStyle.normal.background = JoyMainD;
												
												diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
												diffMoveLength.y = Screen.height - JoyMainMove.y - JoyCenter.y;
												
												// Because diffMoveLength.y grows downward, the
												// arctangent's sign is inverted relative to
												// screen-up, and the branches below correct it for
												// each quadrant.
												MoveAtan = Mathf.Atan (diffMoveLength.y / diffMoveLength.x);
												MoveAngle = MoveAtan / Mathf.PI * 180;
												
												// dx 30, dy 30 (below right) gives an arctangent of
												// 45 and MoveAngle 315. dx -30, dy 30 gives -45 and
												// 225; dx 30, dy -30 gives 45; dx -30, dy -30 gives
												// 135. A point on an axis takes the first matching
												// branch, so dx 30, dy 0 gives JoyState 4 and 360.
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
												ResetJoyStick ();
										}
								} else if (Input.GetMouseButtonUp (0)) { // when the player finger up
										ResetJoyStick ();
								} else if (touchIn) {
										// While the button is held, the pointer position is
										// re-read on every call, whether or not it has moved.
										JoyMainMove = Input.mousePosition;
										MoveLength = Mathf.Sqrt ((JoyMainMove.x - JoyCenter.x) * (JoyMainMove.x - JoyCenter.x) + (Screen.height - JoyMainMove.y - JoyCenter.y) * (Screen.height - JoyMainMove.y - JoyCenter.y)); 
										
										diffMoveLength.x = JoyMainMove.x - JoyCenter.x; 
										diffMoveLength.y = Screen.height - JoyMainMove.y - JoyCenter.y;   
										MoveAtan = Mathf.Atan (diffMoveLength.y / diffMoveLength.x); 
										MoveAngle = MoveAtan / Mathf.PI * 180;
										touchIn = true;
										
										// Beyond the radius the knob is pinned to the circle along
										// the pointer's direction. Atan returns -90 to 90 degrees,
										// so the cosine is never negative and both parts are
										// negated when dx is negative. Example: dx -60, dy 80 with
										// MaxLength 70 gives -53.13 degrees, then (42, -56),
										// negated to (-42, 56).
										if (MoveLength > MaxLength) {
												overMoveLength.x = Mathf.Cos (MoveAtan) * MaxLength;
												overMoveLength.y = Mathf.Sin (MoveAtan) * MaxLength;
												
												if (diffMoveLength.x >= 0 && diffMoveLength.y >= 0) {
												} else if (diffMoveLength.x <= 0 && diffMoveLength.y >= 0) {
														overMoveLength.x = -overMoveLength.x;
														overMoveLength.y = -overMoveLength.y;
												} else if (diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
												} else if (diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
														overMoveLength.x = -overMoveLength.x;
														overMoveLength.y = -overMoveLength.y;
												}
												
												// overMoveLength is already in GUI coordinates, so
												// it is added to JoyCenter without flipping y.
												JoyMainRect.x = JoyCenter.x + overMoveLength.x - JoyMainHalf.x;
												JoyMainRect.y = JoyCenter.y + overMoveLength.y - JoyMainHalf.y;
												GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
												JoyMainStyle.normal.background = JoyMainD;
												// Capping keeps MoveLength between 0 and MaxLength.
												MoveLength = MaxLength;
										} else {
												JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x; 
												JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y; 
												GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
												JoyMainStyle.normal.background = JoyMainD; 
										}
										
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
										// With no press, release or drag, the knob is redrawn at
										// the centre on each call.
										ResetJoyStick ();
								}
						} else { 
								// Istracking true here means the marker is shown but the character
								// is busy, so the overlay covers the pad. The knob is recentred
								// but not drawn.
								if (Istracking) {
										GUI.Label (JoyHideRect, string.Empty, JoyHideStyle);
								}
				
								touchIn = false;
								MoveLength = 0.0f;
								JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
								JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
						}
				} else {
						// Help or the photo view ends a drag in progress, since its release is
						// not seen.
						touchIn = false;
						MoveLength = 0.0f;
				}
		}
	
		/// <summary>
		/// Ends the drag, zeroes MoveLength and draws the knob at the centre with its normal
		/// texture. It calls GUI.Label, so it has to be called from OnGUI.
		/// </summary>
		void ResetJoyStick ()
		{
				touchIn = false;
				MoveLength = 0.0f;
				JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
				JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
				GUI.Label (JoyMainRect, string.Empty, JoyMainStyle);
				JoyMainStyle.normal.background = JoyMainA;
		}

		/// <summary>
		/// When the marker is shown, every path returns on the first "Target" object, and that
		/// object's pageID picks which character to check. The result is true if that character's
		/// PlayIndex is 0 or 1 and it plays "wait" or "walk". Otherwise it is false if any of the
		/// three characters plays "enter", "touch" or "eat", and true if none does.
		/// </summary>
		bool GetTrackerState ()
		{
				GameObject[] Targets = GameObject.FindGameObjectsWithTag ("Target");
				foreach (GameObject targetObject in Targets) {
						DefaultTrackableEventHandler trackStateScript = targetObject.GetComponentInChildren<DefaultTrackableEventHandler> ();
						if (checkMarkerScript.IsShowing ()) {
								Istracking = true;				
								// A pageID outside 1 to 3 goes straight to the animation checks
								// below.
								switch (trackStateScript.pageID) {
								case 1:
										if (script1.PlayIndex == 0 || script1.PlayIndex == 1) {
												if (Target1.transform.GetComponent<Animation> ().IsPlaying ("wait") || Target1.transform.GetComponent<Animation> ().IsPlaying ("walk")) {
														return true;
												}
										} 
										break;
								case 2: 
										if (script2.PlayIndex == 0 || script2.PlayIndex == 1) {
												if (Target2.transform.GetComponent<Animation> ().IsPlaying ("wait") || Target2.transform.GetComponent<Animation> ().IsPlaying ("walk")) {
														return true;
												}
										} 
										break;
								case 3:
										if (script3.PlayIndex == 0 || script3.PlayIndex == 1) {
												if (Target3.transform.GetComponent<Animation> ().IsPlaying ("wait") || Target3.transform.GetComponent<Animation> ().IsPlaying ("walk")) {
														return true;
												}
										} 
										break;
								}
								
								if (Target1.transform.GetComponent<Animation> ().IsPlaying ("enter") || Target1.transform.GetComponent<Animation> ().IsPlaying ("touch") || Target1.transform.GetComponent<Animation> ().IsPlaying ("eat")) {
										return false;
								}
								
								if (Target2.transform.GetComponent<Animation> ().IsPlaying ("enter") || Target2.transform.GetComponent<Animation> ().IsPlaying ("touch") || Target2.transform.GetComponent<Animation> ().IsPlaying ("eat")) {
										return false;
								}
								
								if (Target3.transform.GetComponent<Animation> ().IsPlaying ("enter") || Target3.transform.GetComponent<Animation> ().IsPlaying ("touch") || Target3.transform.GetComponent<Animation> ().IsPlaying ("eat")) {
										return false;
								}
								return true; 
						} 
						// With the marker hidden, each object clears Istracking and the loop moves
						// on. With no "Target" objects at all, Istracking keeps its last value and
						// false is returned.
						Istracking = false;
				}
				return false;
		}
}
