/*
 * Moves one tracked model with an on-screen joystick, but only while the marker tracker shows this
 * object's content ID. Start loads audio clips from a Resources path and finds the joystick by
 * tag. Each Update then eases the stored heading toward the joystick angle, turns and steps the
 * model along that heading, and switches between looping wait and walk animations with matching
 * audio. Foot-effect objects are hidden once idle and finished, and all of them are hidden
 * whenever the content is not tracked.
 */
using UnityEngine;

public class WalkScript4 : MonoBehaviour
{
		private GameObject obj;
		private JoyStickScript script;
		private CheckMarkerScript checkMarkerScript;
		public Vector3 turn;
		private Vector2 move = new Vector2 ();
		private Vector3 movePos = new Vector3 ();
		private Vector3 natural_Rot;
		private Vector3 natural_Pos;
		private Vector3 Now_Pos;
		private Vector3 fix_pos;
		/// <summary>
		/// Heading in degrees that trails the joystick's MoveAngle by at most rotation_speed per
		/// frame; it starts at 0.
		/// </summary>
		private float moveAngle;
		public bool bShowContent = false;
		public int ContentID;
		public bool PosFix = false;
		public int cnt;
		private float touchMoveAtan;
		private float touchMoveAngle;
		private bool evenflag = false;
		private Object[] audioClips;
		/// <summary>
		/// Resources folder read by GetAudioClips; indices 1 and 2 are played, so it must yield at
		/// least three assets that cast to AudioClip.
		/// </summary>
		public string audio_path;
		GlobalScript_4 GloScript;

		float AniTime;
		AnimationState state; 
		const string ANI_WAIT = "wait";
		const string ANI_WALK = "walk";
		const string ANI_WAIT_1 = "wait_1";
		const string ANI_WALK_1 = "walk_1";
		float rotation_speed = 8.0f;
		float lockAngle = 10.0f ;

		// Use this for initialization
		void Start () {
				// Stops the AudioSource on this object, so one must be attached.
				GetAudioClips ();
				GloScript = GetComponent<GlobalScript_4> ();
				// FindGameObjectWithTag returns null when no object has the tag, and the next line
				// would then throw.
				obj = GameObject.FindGameObjectWithTag ("JoyStick");
				script = obj.GetComponent<JoyStickScript> ();
				checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript> ();
		}



		void GetAudioClips(){

				audioClips = Resources.LoadAll (audio_path);

				GetComponent<AudioSource> ().Stop ();
		}


		int effectCount;
		/// <summary>
		/// Each element needs an Animation component, because the idle branch reads isPlaying on
		/// it.
		/// </summary>
		public GameObject[] footEffect;
		Vector3 ObjPosition;

		public GameObject[] footDummy;

		// Update is called once per frame
		void Update ()
		{
				// Looked up on every frame; both tagged objects must exist or Update throws.
				GameObject guiButtons = GameObject.FindGameObjectWithTag ("GUI_base");
				BasebuttonScript basebuttonScript = guiButtons.GetComponent<BasebuttonScript> ();
				CheckMarkerScript markerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript> ();

				if (markerScript.IsShowing () && markerScript.GetFoundContentID (ContentID)) {

						turn = transform.localEulerAngles;

						// Takes the shorter arc: moveAngle 10 and MoveAngle 350 differ by 340, so
						// it steps to 2, then to -6, which wraps to 354, then snaps to 350 once
						// the gap is under 8. A gap of exactly 180 leaves it unchanged.
						if (script.touchIn == true) {
								if (script.MoveAngle > moveAngle) {
										if (script.MoveAngle - moveAngle < 180) {
												if (script.MoveAngle - moveAngle < rotation_speed) {
														moveAngle = script.MoveAngle;
												} else {
														moveAngle += rotation_speed;
												}
										} else if (script.MoveAngle - moveAngle > 180) {
												moveAngle -= rotation_speed;
												if (moveAngle < 0.0f) {
														moveAngle += 360.0f;
												}
										}

								} else if (moveAngle - script.MoveAngle < 180) {
										if (moveAngle - script.MoveAngle < rotation_speed) {
												moveAngle = script.MoveAngle;
										} else {
												moveAngle -= rotation_speed;
										}
								} else if (moveAngle - script.MoveAngle > 180) {
										moveAngle += rotation_speed;
										if (moveAngle > 0.0f) {
												moveAngle -= 360.0f;
										}
								}

								// Maps heading to yaw: 0 gives 270, 90 gives 180, and 300 gives
								// -30, which wraps to 330.
								if ((270.0f - moveAngle) < 0.0f) {
										turn.y = 270.0f - moveAngle + 360.0f;
								} else {
										turn.y = 270.0f - moveAngle;
								}

								transform.localEulerAngles = turn;

								// Fixed step of 0.007 per frame, not scaled by frame time; at
								// moveAngle 90, cos is 0 and sin is 1, so only z drops by 0.007.
								float angle = moveAngle * Mathf.PI / 180.0f;

								move.x = Mathf.Cos (angle);
								move.y = Mathf.Sin (angle);
								move.x = move.x * 0.007f;
								move.y = move.y * 0.007f;

								movePos = transform.localPosition;

								movePos.x -= move.x;
								movePos.z -= move.y;

								transform.localPosition = movePos;

						} else {

								for (int i = 0; i < footEffect.Length; i++) {
										if (!footEffect [i].transform.GetComponent<Animation>().isPlaying) {
												SetRenderControl (footEffect [i], false);
										}
								}
						}

						// Runs after the joystick turn, so yaw 340 overrides it in the same frame.
						if (script.defaultAngle == true) {
								turn.y = 340.0f;
								transform.localEulerAngles = turn;
						}

						if (basebuttonScript.walk == true && basebuttonScript.roar == false && basebuttonScript.eat_1 == false) {
								// Skipped while wait or enter is playing, so the idle audio
								// restarts only on a change of state.
								if (script.touchIn == false && transform.GetComponent<Animation>().IsPlaying (ANI_WAIT) == false && transform.GetComponent<Animation>().IsPlaying ("enter") == false && GloScript.initFlag == false) {
										transform.GetComponent<AudioSource>().Stop ();
										transform.GetComponent<AudioSource>().loop = true;
										transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [1];
										transform.GetComponent<AudioSource>().Play ();

										transform.GetComponent<Animation>().CrossFade (ANI_WAIT, 0.5f);

								} else if (script.touchIn == true && transform.GetComponent<Animation>().IsPlaying (ANI_WALK) == false) {
										state = base.GetComponent<Animation>()[ ANI_WALK ];
										transform.GetComponent<AudioSource>().loop = true;
										transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [2];
										transform.GetComponent<AudioSource>().Play ();
										transform.GetComponent<Animation>().CrossFade (ANI_WALK, 0.5f);
										effectCount = 0;


								}
						}


						evenflag = false;
				} else {
						// All foot effects are hidden here, whatever their animation is doing.
						for (int i = 0; i < footEffect.Length; i++) {
								SetRenderControl (footEffect [i], false);
						}
				}

		}

		/// <summary>
		/// Writes enabled on each Renderer of Obj and its children, touching only those whose state
		/// differs.
		/// </summary>
		void SetRenderControl (GameObject Obj, bool flag)
		{
				Renderer[] rendererA;
				rendererA = Obj.transform.GetComponentsInChildren<Renderer> ();
				foreach (Renderer childComponent in rendererA) {
						if (childComponent.enabled != flag) {
								childComponent.enabled = flag;
						}
				}

		}
}
