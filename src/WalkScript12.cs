/*
 * Steers a character with the joystick while the tracker reports this object's ContentID: the
 * heading is eased toward the stick angle, applied as yaw, and used to step the local position in
 * X and Z. With walk mode on and roar and eat_1 off, it swaps between looping wait and walk clips
 * for both animation and sound. Foot effects are hidden when idle or when the marker is lost.
 */
using UnityEngine;

public class WalkScript12 : MonoBehaviour {
	GameObject obj;
	ObdatraJoyStickScript script;
	ObdatraCheckMarkerScript checkMarkerScript;

	public Vector3 turn;
	Vector2 move;
	Vector3 movePos;

	Vector3 natural_Rot;
	Vector3 natural_Pos;
	Vector3 Now_Pos;
	Vector3 fix_pos;
	/// <summary>
	/// Current heading in degrees; it trails the joystick angle by up to rotation_speed each frame.
	/// </summary>
	float moveAngle;

	public bool bShowContent;
	public int ContentID = 0;      // 타겟 이미지 번호

	public bool PosFix = false;
	public int cnt = 0;

	float touchMoveAtan;
	float touchMoveAngle;
	bool evenflag = false;

	float rotation_speed = 8.0f;
	float lockAngle = 10.0f;

	/// <summary>
	/// Elements 1 and 2 are used for idle and walk sound, so audio_path must yield at least three
	/// assets.
	/// </summary>
	Object[] audioClips;
	public string audio_path;
	GlobalScript_12 GloScript;

    // weasel 애니메이션
	private string ANI_WAIT = "wait";
	private string ANI_WALK = "walk";

	private string ANI_WAIT_1 = "wait_1";
	private string ANI_WALK_1 = "walk_1";

	float AniTime;
	AnimationState state;

	int effectCount;
	public GameObject [] footEffect;

	Vector3 ObjPosition;
	public GameObject [] footDummy;

	// Use this for initialization
	void Start () {
		GetAudioClips ();

		GloScript = this.transform.GetComponent<GlobalScript_12> (); 
		obj = GameObject.FindGameObjectWithTag ("JoyStick");
		script = obj.GetComponent<ObdatraJoyStickScript> ();

		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();
	}

	// 리소스 -> 오디오 클립 배열 저장, 오디오 정지
	void GetAudioClips()
	{	
		audioClips = Resources.LoadAll (audio_path);
		this.transform.GetComponent<AudioSource> ().Stop ();
	}

	void Update () {
		// 버튼클릭 시 동작이 안됨 -> walk변수 이용하여 버튼제어
		GameObject btn = GameObject.FindGameObjectWithTag ("GUI_base");
		ObdatraBasebuttonScript baseButton = btn.GetComponent <ObdatraBasebuttonScript>();

		// Looked up again every frame into a local that hides the field.
		ObdatraCheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();
		// 마커 인식됐을 때
		if (checkMarkerScript.IsShowing() && checkMarkerScript.GetFoundContentID(ContentID)){
			// 현재 오브젝트 회전값 대입
			turn = this.transform.localEulerAngles;

			// 조이스틱 견인 시
			if(script.touchIn) {
				// Chooses the shorter turn direction. Heading 20, target 25: the gap of 5 is under
				// 8, so the heading snaps to 25. Heading 0, target 350: the heading goes to -8 and
				// wraps to 352.
				if (script.MoveAngle > moveAngle) {
					if(script.MoveAngle - moveAngle < 180) {
						if(script.MoveAngle - moveAngle < rotation_speed) {
							moveAngle = script.MoveAngle;
						}
						else {
							moveAngle += rotation_speed;
						}
					}
					else if(script.MoveAngle - moveAngle > 180) {
						moveAngle -= rotation_speed;
						if (moveAngle < 0) {
							moveAngle += 360.0f;
						}
					}
				}
				else if(moveAngle - script.MoveAngle < 180) {
					// Heading 100, target 50: the gap of 50 lowers the heading to 92.
					if(moveAngle - script.MoveAngle < rotation_speed) {
						moveAngle = script.MoveAngle;
					}
					else {
						moveAngle -= rotation_speed;
					}
				}
				else if(moveAngle - script.MoveAngle > 180) {
					moveAngle += rotation_speed;
					// Wrapping here can leave a small negative heading, such as 358 becoming -2,
					// which the next frame's comparisons still handle.
					if (moveAngle > 0) {
						moveAngle -= 360.0f;
					}
				}

				// Heading 300 gives 270-300 = -30, shifted to 330; heading 0 gives 270.
				if(270 - moveAngle < 0) {
					turn.y = 270 - moveAngle + 360;
				}
				else {
					turn.y = 270 - moveAngle;
				}
				this.transform.localEulerAngles = turn;

				float radian = moveAngle * Mathf.PI / 180.0f;

				// 이동 방향
				move.x = Mathf.Cos(radian);
				move.y = Mathf.Sin(radian);

				// 이동 정도
				move.x *= 0.004f;
				move.y *= 0.004f;

				// 현재 오브젝트의 Position값을 movePos에 대입
				movePos = this.transform.localPosition;
				// Heading 90: sin is 1, so Z drops by 0.004 and X barely moves.
				movePos.x -= move.x;
				movePos.z -= move.y;

				// 이동한 위치 대입
				this.transform.localPosition = movePos;
			}
			// 조이스틱 현재 위치에 있을 때
			else {
				for(int i = 0; i < footEffect.Length; i++) {
					// 재생 중이지 않을 시
					if(!footEffect [i].transform.GetComponent<Animation> ().isPlaying) {
						SetRenderControl (footEffect [i], false);
					}				
				}
			}
		   // 기본 위치에서 다시 시작 시(조이스틱 방향으로 돌리기 위함)
			if(script.defaultAngle == true) {
				// Overrides the joystick yaw for this frame whenever defaultAngle is set.
				turn.y = 340.0f;
				this.transform.localEulerAngles = turn;
			}

            if(baseButton.walk && !baseButton.roar && !baseButton.eat_1)
            {	
			    // weasel
			    if(!script.touchIn && !this.transform.GetComponent<Animation>().IsPlaying(ANI_WAIT)
                    && !this.transform.GetComponent<Animation>().IsPlaying("enter") && GloScript.initFlag == false) {
				    // 애니메이션 재생
				    this.transform.GetComponent<AudioSource> ().Stop ();
				    this.transform.GetComponent<AudioSource> ().loop = true;
				    // Idle clip, looping; the branch is skipped while "enter" plays or
				    // GloScript.initFlag is set.
				    this.transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
				    this.transform.GetComponent<AudioSource> ().Play ();

				    this.transform.GetComponent<Animation>().CrossFade (ANI_WAIT, 0.5f);
			    }
			    else if(script.touchIn && !this.transform.GetComponent<Animation>().IsPlaying(ANI_WALK)) {
				    state = this.GetComponent<Animation> ()[ANI_WALK];		

				    this.transform.GetComponent<AudioSource> ().loop = true;
				    // Walk clip; effectCount is reset each time walking begins.
				    this.transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [2];
				    this.transform.GetComponent<AudioSource> ().Play ();

				    this.transform.GetComponent<Animation>().CrossFade (ANI_WALK, 0.5f);
				    effectCount = 0;
			    }
            }
            evenflag = false;
		}
		// 마커 인식 X
		else {
			// 이펙트 렌더 해제
			for(int i = 0; i < footEffect.Length; i++) {
				SetRenderControl (footEffect[i], false);
			}
		}   
	}

    // 이펙트 렌더 해제, 설정
	private void SetRenderControl(GameObject Obj, bool flag) 
    {
		// Includes the object's own Renderer, and writes enabled only when it differs from flag.
		foreach(Renderer r in Obj.transform.GetComponentsInChildren<Renderer>()) {
			if (r.enabled != flag) {
				r.enabled = flag;
			}
		}
	}
}
