/*
 * Turns and walks one object from joystick input each frame, but only while the tracker reports
 * something showing and this object's ContentID as found. Start caches the joystick, tracker and
 * GlobalScript_8 components. Update reads the joystick's touchIn, MoveAngle and defaultAngle, plus
 * the walk, roar and eat_1 flags on the object tagged GUI_base, and swaps looping audio and
 * animation between idle and walking. Foot effect renderers are hidden when the joystick is
 * released or tracking is lost.
 */
using UnityEngine;
using System;
using Vuforia;
public class WalkScript8 : MonoBehaviour {

	GameObject obj;
	JoyStickScript script;
	CheckMarkerScript checkMarkerScript;

	//OBJのローテーションを保持する変数
	public Vector3 turn;

	Vector2 move;
	Vector3 movePos;
	Vector3 natural_Rot;
	Vector3 natural_Pos;
	Vector3 Now_Pos;
	Vector3 fix_pos;

	float moveAngle;

	//マーカーが認識されているかどうか(アプリ内部で使用)
	public bool bShowContent;
	

	//コンテンツIDを保持する
	public int ContentID;
	public bool PosFix;
	public int cnt;

	//進行方法の指定角度
	private float touchMoveAtan;

	//歩行角度
	private float touchMoveAngle;

	//回転するスピード
	private float rotation_speed = 8.0f;
	private float lockAngle = 10.0f;

	bool evenflag;

	//audioclip
	private UnityEngine.Object[] audioClips = null;
	/// <summary>
	/// Resources path that Start loads everything from. Update casts entries 1 and 2 to AudioClip,
	/// so the path must yield at least three assets.
	/// </summary>
	public string audio_path;

	private string ANI_WAIT = "wait";
	private string ANI_WALK = "walk";
	private string ANI_WAIT_1 = "wait_1";
	private string ANI_WALK_1 = "walk_1";
	private GlobalScript_8 GloScript;
	private float AniTime;
	AnimationState state;
	private int effectCount;
	public GameObject[] footEffect;
	private Vector3 ObjPosition;
	public GameObject[] footDummy;

	// Use this for initialization
	void Start () {
		GetAudioClips ();

		GloScript = this.transform.GetComponent<GlobalScript_8> ();
		obj = GameObject.FindGameObjectWithTag ("JoyStick");
		script = obj.GetComponent<JoyStickScript> ();
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();

	}
	void GetAudioClips()
	{
		audioClips = Resources.LoadAll (audio_path);

		this.transform.GetComponent<AudioSource>().Stop ();

	}
	// Update is called once per frame
	void Update () {
		//マーカー認識されているかチェック

		GameObject GUI_base = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript BS = GUI_base.GetComponent<BasebuttonScript> ();
		CheckMarkerScript cmScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();
		if (cmScript.IsShowing () && cmScript.GetFoundContentID (this.ContentID)) {
			turn = this.transform.localEulerAngles;
			if (script.touchIn) {
				// Eases moveAngle toward MoveAngle by at most rotation_speed (8) degrees per
				// frame, going the short way round. From 10 toward 350 the gap is 340, so the
				// heading steps to 2, then to -6, which wraps to 354, then snaps to 350 once the
				// gap is under 8. A gap of exactly 180 leaves it unchanged that frame.
				if (script.MoveAngle > moveAngle) {
					if ((script.MoveAngle - moveAngle) < 180.0f) {
						if ((script.MoveAngle - moveAngle) < rotation_speed) {
							moveAngle = script.MoveAngle;
						} else {
							moveAngle += rotation_speed;
						}
					} else if ((script.MoveAngle - moveAngle) > 180.0f) {
						moveAngle -= rotation_speed;
						if (moveAngle < 0.0f) {
							moveAngle = moveAngle + 360.0f;
						}
					}
				} else if ((moveAngle - script.MoveAngle) < 180) {
					if ((moveAngle - script.MoveAngle) < rotation_speed) {
						moveAngle = script.MoveAngle;
					} else {
						moveAngle -= rotation_speed;
					}
				} else if ((moveAngle - script.MoveAngle) > 180) {
					moveAngle += rotation_speed;
					if (moveAngle > 0) {
						moveAngle -= 360.0f;
					}
				}
				// Local yaw is 270 minus the heading, plus 360 if negative: moveAngle 300 gives
				// -30, stored as 330.
				if (270.0f - moveAngle < 0.0f) {
					turn.y = (270.0f - moveAngle) + 360.0f;
				} else {
					turn.y = 270.0f - moveAngle;
				}
				this.transform.localEulerAngles = turn;

				// Moves a fixed 0.018 units per frame against the heading's cosine on x and sine
				// on z. Heading 90 lowers z by 0.018 and barely changes x.
				float RotateJoyRad = moveAngle * Mathf.PI / 180.0f;

				move.x = Mathf.Cos (RotateJoyRad);
				move.y = Mathf.Sin (RotateJoyRad);

				//最終的な移動距離
				move.x *= 0.018f;
				move.y *= 0.018f;

				movePos = this.transform.localPosition;
				movePos.x -= move.x;
				movePos.z -= move.y;
				this.transform.localPosition = movePos;
			}else{
				for (int i = 0; i < footEffect.Length; i++) {
					if (!footEffect [i].transform.GetComponent<Animation> ().isPlaying) {
					SetRenderControl (footEffect [i], false);
				
					}
				}
			}

			// Runs after the joystick turn, so defaultAngle overrides this frame's yaw with 340.
			if (script.defaultAngle) {
				turn.y = 340.0f;//回転
				this.transform.localEulerAngles = turn;
			}
			//WALK_MANAGEMENT
			if (BS.walk && !BS.roar && !BS.eat_1) {
				// Idle switch: loops clip 1 and crossfades to wait over 0.5 s. The IsPlaying
				// checks keep it from restarting every frame, and it holds off while enter plays
				// or initFlag is set.
				if (!script.touchIn && !GetComponent<Animation> ().IsPlaying (ANI_WAIT) && !GetComponent<Animation> ().IsPlaying ("enter") && !GloScript.initFlag) {
						this.transform.GetComponent<AudioSource>().Stop ();
						this.transform.GetComponent<AudioSource> ().loop = true;
						this.transform.GetComponent<AudioSource>().clip =(AudioClip)audioClips [1];
						this.transform.GetComponent<AudioSource>().Play ();
						this.transform.GetComponent<Animation>().CrossFade (ANI_WAIT, 0.5f);	

				} else {
					//一回だけ
					if (script.touchIn  && (!GetComponent<Animation> ().IsPlaying (ANI_WALK))) {
						state = GetComponent<Animation>() [ANI_WALK];
						this.transform.GetComponent<AudioSource> ().loop = true;
						this.transform.GetComponent<AudioSource>().clip =(AudioClip)audioClips [2];
						this.transform.GetComponent<AudioSource>().Play ();
						this.transform.GetComponent<Animation>().CrossFade (this.ANI_WALK, 0.5f);
						effectCount = 0;
					}
				}
			}
			evenflag = false;

		} else {
			//マーカー認識できなかったらエフェクトを消す
			for (int i = 0; i < footEffect.Length; i++) {
				SetRenderControl (footEffect [i], false);
			}
		}

	}

	/// <summary>
	/// Enables or disables every Renderer on Obj and its active children, writing only those whose
	/// state differs.
	/// </summary>
	void SetRenderControl(GameObject Obj,bool flag){
		Renderer[] renderers = Obj.transform.GetComponentsInChildren<Renderer> ();
		foreach (Renderer renderer in renderers) {
			if (renderer.enabled != flag) {
				renderer.enabled = flag;
			}
		}
	}
}
