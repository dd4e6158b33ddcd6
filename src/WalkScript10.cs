/*
 * Moves a character by joystick touch and switches its idle and walk loops, gated each frame on
 * the marker checker having found this ContentID. Start loads the clips from audio_path and caches
 * the joystick component found by tag. Update turns moveAngle toward the joystick's MoveAngle by
 * at most rotation_speed degrees per frame. It sets the yaw from that angle and moves the
 * character 0.013 units per frame along it, then chooses an animation. Footprint effects are
 * hidden while idle or when the content is not found.
 */
using UnityEngine;

public class WalkScript10 : MonoBehaviour {


	GameObject obj;
	JoyStickScript script;

	CheckMarkerScript checkMarkerScript;

	public Vector3 turn;
	Vector2 move;
	Vector3 movePos; //地左の位置

	Vector3 natural_Rot; //あるべき恐竜の回転
	Vector3 natural_Pos; //あるべき恐竜の位置
	Vector3 Now_Pos; //5分割後の位置
	Vector3 fix_pos;

	string ANI_WAIT = "wait";
	string ANI_WALK = "walk";
	string ANI_WAIT_1 = "wait_1";
	string ANI_WALK_1 = "walk_1";
	
	float moveAngle; //位置移動の角度
	float rotation_speed = 8.0f; //回転スピード
	float lockAngle = 10.0f; //タッチ系の角度から指定の角度でロックをかける


	public  bool bShowContent;   //表示時true
	public int ContentID;

	public  bool PosFix;

	public int cnt;

	//影の方向
	float touchMoveAtan;
	float touchMoveAngle;

	bool evenflag;
	
	Object[] audioClips;//wav形式でオーディオファイルを取得する
	public string audio_path;

	GlobalScript_10 GloScript;

	float AniTime;
	AnimationState state;
	int effectCount;
	public GameObject[] footEffect;
	Vector3 ObjPosition;
	public GameObject[] footDummy;
	
	// Use this for initialization
	void Start () {
		GetAudioClips();
		GloScript = transform.GetComponent<GlobalScript_10>();

		//オブジェクトをタグで探す
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		// FindGameObjectWithTag gives null when no object has the tag, so a JoyStick object must
		// exist before Start runs.
		script = obj.GetComponent<JoyStickScript>();

		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();

	}

	// Update is called once per frame
	void Update () {
	
		GameObject obj_ui_base  = GameObject.FindGameObjectWithTag("GUI_base"); 
		BasebuttonScript btn = obj_ui_base.GetComponent<BasebuttonScript>();

		CheckMarkerScript check_Marker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();

#region キャラクターの移動処理
		if (check_Marker.IsShowing() && check_Marker.GetFoundContentID(ContentID))
		{
			turn = transform.localEulerAngles;

			if(script.touchIn)
			{

				// The target is above the heading and under 180 degrees away: turn up by 8, or
				// snap when closer. From moveAngle 0, MoveAngle 90 gives 8.
				if(script.MoveAngle>moveAngle)
				{

					if((script.MoveAngle-moveAngle) < 180)
					{

						if((script.MoveAngle-moveAngle) < rotation_speed)
						{
							moveAngle = script.MoveAngle;
						}
						else
						{
							moveAngle += rotation_speed;
						}

					}
					else if((script.MoveAngle-moveAngle) > 180)
					{

						// The downward way is shorter: from 0 toward 350, moveAngle becomes -8 and
						// wraps to 352.
						moveAngle -= rotation_speed;
						if(moveAngle < 0)
						{
							moveAngle += 360;
						}

					}

				}
				else if((moveAngle-script.MoveAngle) < 180)
				{

					if((moveAngle-script.MoveAngle) < rotation_speed)
					{
						moveAngle = script.MoveAngle;
					}
					else
					{
						moveAngle -= rotation_speed;
					}

				}
				else if((moveAngle-script.MoveAngle) > 180)
				{

					moveAngle += rotation_speed;
					if(moveAngle >0)
					{
						moveAngle -= 360;
					}

				}

				// Maps the heading to yaw as 270 minus moveAngle: moveAngle 90 gives 180, and
				// moveAngle 300 gives -30, which becomes 330.
				if((270-moveAngle) < 0)
				{
					turn.y = 270 - moveAngle + 360;
				}
				else
				{
					turn.y = 270 - moveAngle;

				}

				transform.localEulerAngles = turn; 
				// Subtracts the scaled (cos, sin) from local x and z; at moveAngle 90 only z
				// falls, by 0.013 per frame.
				float angle = moveAngle*Mathf.PI/180;
				move.x = Mathf.Cos(angle);
				move.y = Mathf.Sin(angle);
				//恐竜の速度
				move.x *= 0.013f;
				move.y *= 0.013f;
				movePos = transform.localPosition;
				movePos.x -= move.x;
				movePos.z -= move.y;
				transform.localPosition = movePos;
			}
			else
			{
				// With no touch, an effect is hidden only once its own animation stops.
				for(int i = 0; i < footEffect.Length; i++)
				{
					if(!footEffect[i].transform.GetComponent<Animation>().isPlaying)
					{
						SetRenderControl(footEffect[i],false);
					}
				}
			}
			// Checked after the move, so yaw 340 wins for this frame while moveAngle keeps its
			// value.
			if(script.defaultAngle)
			{
				turn.y = 340;
				transform.localEulerAngles = turn; 
			}

#endregion

#region	アニメーション再生

			if(btn.walk && !btn.roar && !btn.eat_1)
			{

				// Idle starts once, not every frame, and waits for "enter" to finish and
				// GloScript.initFlag to be false; it loops the clip at index 1.
				if(!script.touchIn && !GetComponent<Animation>().IsPlaying(ANI_WAIT) && !GetComponent<Animation>().IsPlaying("enter") && !GloScript.initFlag)
				{
					transform.GetComponent<AudioSource>().Stop();
					transform.GetComponent<AudioSource>().loop = true;
					transform.GetComponent<AudioSource>().clip = audioClips[1] as AudioClip;
					transform.GetComponent<AudioSource>().Play();
					GetComponent<Animation>().CrossFade(ANI_WAIT, 0.5f);

				}
				else if(script.touchIn && !GetComponent<Animation>().IsPlaying(ANI_WALK))
				{
					// Starts the walk loop with the clip at index 2 when a touch begins, and
					// resets effectCount to 0.
					state = GetComponent<Animation>()[ANI_WALK];
					transform.GetComponent<AudioSource>().loop = true;
					transform.GetComponent<AudioSource>().clip = audioClips[2] as AudioClip;
					transform.GetComponent<AudioSource>().Play();
					GetComponent<Animation>().CrossFade(ANI_WALK, 0.5f);
					effectCount = 0;

				}

			}
			evenflag = false;

		} 
		else
		{
			// The content is not found: hide every footprint effect immediately.
			for(int i = 0; i < footEffect.Length; i++)
			{
				SetRenderControl(footEffect[i],false);
			}
		}
#endregion

	}//Update()

	void SetRenderControl(GameObject Obj, bool flag)
	{
		Renderer[] rendererComponents = Obj.transform.GetComponentsInChildren<Renderer>();
		
		foreach (Renderer component in rendererComponents)
		{
			// Writes only renderers whose enabled state differs.
			if(component.enabled != flag)
			{
				
				component.enabled = flag;	
			}
		}
		
	}

	//================================================================================
	//音関連の処理
	//================================================================================

	//オーディオクリップを取得する
	void GetAudioClips () {
		//Resources.LoadAllにて フォルダのPathを取得
		audioClips = Resources.LoadAll(audio_path);
		// Stops the source so that nothing plays until Update selects a clip.
		transform.GetComponent<AudioSource>().Stop();
	}//GetAudioClips

}
