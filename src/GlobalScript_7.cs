/*
 * Drives one AR content character by running a small state machine over PlayIndex each frame,
 * pairing animation clips with sound clips, while the tracker is showing and this ContentID is the
 * one found. CheckMenuState runs first each frame and turns bottom-menu flags into a new
 * PlayIndex, clearing PlayStart so the switch starts that action once. The switch then polls
 * AudioSource.isPlaying and Animation.IsPlaying on later frames to chain the next sound or return
 * to waiting. Losing the marker stops all sound and motion and resets the flags, so the entrance
 * sequence restarts on return.
 */
using UnityEngine;

public class GlobalScript_7 : MonoBehaviour {

	
	// 인덱스는 다른 오브젝트에서도 접근하여 사용하기때문에 전역변수로 함
	enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		/// <summary>
		/// Values run 0 to 3. The switch in Update handles WAIT, ROAR and EAT_MEAT only, so a
		/// PlayIndex of WALK matches no case and leaves the current motion and sound as they are.
		/// </summary>
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	}

	private CheckMarkerScript checkMarkerScript; // 마커 체크
	// play 인덱스
	public int PlayIndex; 
	/// <summary>
	/// Set to false the first time the wait sequence starts in Update; nothing here sets it back to
	/// true.
	/// </summary>
	public bool initFlag = true;
	// 첫 실행 여부
	public bool PlayStart;

	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	private bool bShowContent;
	//해당 애니매이션 클립들을 담는 오디오
	private Object[] audioClips;
	// 현재 컨텐츠 ID
	public int ContentID;

	/// <summary>
	/// Folder relative to a Resources directory, passed to Resources.LoadAll in GetAudioClips.
	/// </summary>
	public string audio_path;
	private AnimationState   state;
	/// <summary>
	/// True once the pose has been reset for this sighting of the marker; cleared whenever the
	/// marker is lost.
	/// </summary>
	private bool bFoundMarker;
	// 애니메이션 이름을 변수에 저장
	private readonly string ANI_ENTER    = "enter";
	private readonly string ANI_WAIT     = "wait";
	private readonly string ANI_WALK     = "walk";
	private readonly string ANI_ROAR     = "roar";
	private readonly string ANI_EAT_MEAT = "eat";

	/// <summary>
	/// Guards the parent's looping AudioSource so Play is called once per sighting, not every
	/// frame, which would restart it.
	/// </summary>
	private bool sound_onClick;
	void Start () {
		ValueInit ();
	}

	void ValueInit()
	{
		JoyObj  = GameObject.FindGameObjectWithTag ("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript> ();
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode ();
		GetAudioClips ();

		state = GetComponent<Animation> () [ANI_WAIT];
	}

	/// <summary>
	/// Once clips stop after one pass, so IsPlaying turns false and Update can react to their end;
	/// Loop clips keep running until replaced.
	/// </summary>
	void SetAnimationPlayMode()
	{
		// 애니메이션 재생방법
		transform.GetComponent<Animation>()[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_EAT_MEAT].wrapMode = WrapMode.Once;

		// Stops any clip that started automatically, so nothing moves until Update starts the
		// entrance.
		transform.GetComponent<Animation>().Stop();
	}

	void GetAudioClips()
	{
		// Indices 0, 1, 3 and 4 are read later, so audio_path must yield at least five objects, each
		// an AudioClip, in the order LoadAll returns them.
		audioClips = Resources.LoadAll(audio_path);

		transform.GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looked up every frame rather than cached, so each frame uses whatever objects currently
		// carry these tags.
		GameObject obj 	  = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript script = obj.GetComponent<BasebuttonScript> ();
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();

		//해당 화면이 켜져 있고, 최초 시작이라면 초기값 설정

		if (checkMarkerScript.IsShowing() && checkMarkerScript.bStart[ContentID - 1] == false)
		{
			// 시작할때 인터페이스 애니메이션 호가인
			script.walk = true;

			// ContentID is one-based here: ContentID 1 reads and marks bStart[0], so the entrance
			// with clip 0 runs once per content until something clears that flag.
			StartEnterAni ();
			// 컨텐츠 Start 를 했다고 호가인 시켜줌
			checkMarkerScript.bStart[ContentID - 1] = true;
		}

		// Both conditions are needed: the tracker must be showing and this ContentID must be the
		// one found.
		if (checkMarkerScript.IsShowing () && checkMarkerScript.GetFoundContentID (ContentID))
		{
			if(!sound_onClick)
			{
				transform.parent.GetComponent<AudioSource> ().loop = true;
				transform.parent.GetComponent<AudioSource> ().Play ();
				sound_onClick = true;
			}
			// Resets the pose only when the last content handled was another one, so re-finding
			// the same content keeps its position and rotation.
			if (bFoundMarker == false && checkMarkerScript.preScriptNum != ContentID) 
			{
				transform.localEulerAngles = new Vector3 (0, 0, 0);
				transform.localPosition = new Vector3 (0, 0, 0);
				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}

			// 하단 메뉴 컨트롤
			CheckMenuState ();

			// Each case starts its action on the frame PlayStart is false, then polls playback
			// state on later frames to chain the next sound or return to WAIT.
			switch (PlayIndex) 
			{
			case(int)PlayIndexPart.PLAY_INDEX_WAIT:
				if(PlayStart == false)
				{
					PlayStart = true;
					initFlag = false;
					state = GetComponent<Animation> () [ANI_WAIT];
					transform.GetComponent<AudioSource> ().loop = false;
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [0];
					transform.GetComponent<AudioSource> ().Play ();
					transform.GetComponent<Animation> ().Play (ANI_ENTER);
					transform.GetComponent<Animation> ().CrossFadeQueued (ANI_WAIT, 1, QueueMode.CompleteOthers);
				}
				// Once clip 0 has ended and the queued wait animation is running, clip 1 is set to
				// loop; with loop on, isPlaying stays true and this branch does not fire again.
				if(transform.GetComponent<AudioSource>().isPlaying == false
				   && transform.GetComponent<Animation> ().IsPlaying (ANI_WAIT))
				{
					transform.GetComponent<AudioSource> ().loop = true;
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource> ().Play ();
				}
			break;
			
			case(int)PlayIndexPart.PLAY_INDEX_ROAR:
				// Example: a roar click sets PlayIndex 2 with PlayStart false and the source
				// stopped. That frame the else branch crossfades to roar and sets PlayStart, and
				// with roar playing and no sound it starts clip 3. When clip 3 ends, this branch
				// returns to WAIT with clip 1 playing once, and WAIT later loops it.
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex  = (int)PlayIndexPart.PLAY_INDEX_WAIT;
				    state = GetComponent<Animation> ()[ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					transform.GetComponent<AudioSource>().Play ();
				}
				else
				{
					if(PlayStart == false)
					{
						GetComponent<Animation> ().CrossFade(ANI_ROAR, 1);
						GetComponent<Animation> ().CrossFadeQueued(ANI_WAIT, 1, QueueMode.CompleteOthers, PlayMode.StopAll);
						PlayStart = true;
					}
					
					if(transform.GetComponent<AudioSource>().isPlaying == false 
					   && transform.GetComponent<Animation> ().IsPlaying (ANI_ROAR))
					{
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [3];
						transform.GetComponent<AudioSource> ().Play ();
					}
					// roar 애니메이션이 끝나면 메뉴 상태 해제
					if(PlayStart == true && transform.GetComponent<Animation> ().IsPlaying (ANI_ROAR) == false)
					{
						// Clears the menu's roar flag once the roar animation has ended, so a
						// later click picks walk unless eat_1 is set.
						script.roar = false;
					}
				}
				break;
						
			// Works like the ROAR case, with clip 4 and the menu's eat_1 flag.
			case(int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex  = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = GetComponent<Animation> ()[ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					transform.GetComponent<AudioSource>().Play ();
				}
				else
				{
					if(PlayStart == false)
					{
						GetComponent<Animation> ().CrossFade(ANI_EAT_MEAT, 1);
						GetComponent<Animation> ().CrossFadeQueued(ANI_WAIT, 1, QueueMode.CompleteOthers, PlayMode.StopAll);
						PlayStart = true;
					}
					
					if(transform.GetComponent<AudioSource>().isPlaying == false 
					   && transform.GetComponent<Animation> ().IsPlaying (ANI_EAT_MEAT))
					{
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [4];
						transform.GetComponent<AudioSource> ().Play ();
					}
					// eat 애니메이션이 끝나면 메뉴 상태 해제
					if(PlayStart == true && transform.GetComponent<Animation> ().IsPlaying (ANI_EAT_MEAT) == false)
					{
						script.eat_1 = false;
					}
				}
				break;
			}
		}
		else 
		{
			// 해당 컨텐츠가 아니라면 멈춘다
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			// Losing the marker resets PlayIndex and PlayStart, so the entrance plays again on return.
			PlayStart = false;
			transform.GetComponent<Animation>().Stop();     // 모든 모션을 중단
			transform.GetComponent<AudioSource>().Stop();   // 꺼진 상태면 사운드 중지
			// Also stops the parent's looping sound; clearing sound_onClick lets it start again on
			// the next sighting.
			transform.parent.GetComponent<AudioSource> ().Stop ();
			sound_onClick = false;
		}
	}

	/// <summary>
	/// Reads the bottom menu and the help/exit panel each frame; when both are set in the same
	/// frame, a menu click is handled and replay waits.
	/// </summary>
	void CheckMenuState()
	{
		// 하단 메뉴버튼
		GameObject baseObj 	   = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript script    = baseObj.GetComponent<BasebuttonScript> ();

		// 도움말 / 종료버튼 및 다시보기 버튼
		GameObject exObj 	   	   = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript exscript   = exObj.GetComponent<Help_ExitScript> ();

		// 조작 버튼이 아니라 메뉴버튼 클릭 ex. 걷기
		int preIndex = PlayIndex;
		if (script.onclick == true) {
			if(script.walk == true)
			{
				// Chooses by priority only while walk is set: eat_1 beats roar, and WALK is used
				// when neither is set.
				if(script.eat_1 == true)
					PlayIndex   = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				else if(script.roar == true)
					PlayIndex   = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				else
					PlayIndex   = (int)PlayIndexPart.PLAY_INDEX_WALK;
			}
			// Repeating the current action leaves PlayStart alone, so it is not restarted. A
			// change clears PlayStart and stops the sound, so the switch starts the new action
			// from silence.
			if(preIndex != PlayIndex)
			{
				PlayStart = false;
				transform.GetComponent<AudioSource>().Stop();
			}
			// Consumes the click so it is handled once.
			script.onclick = false;
		} 
		else if (exscript.replay_onclick == true) 
		{
			// Replay restarts the entrance here rather than through the WAIT case, because
			// PlayStart is left as it is. If PlayStart is already true, the WAIT case only
			// switches to looping clip 1 after clip 0 ends and wait is playing.
			transform.GetComponent<AudioSource>().Stop ();
			transform.GetComponent<Animation>().Stop ();
			transform.localEulerAngles = new Vector3 (0, 0, 0);
			transform.localPosition = new Vector3 (0, 0, 0);
			transform.GetComponent<Animation> ().Play (ANI_ENTER);
			transform.GetComponent<AudioSource> ().loop = false;
			transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [0];
			transform.GetComponent<AudioSource> ().Play ();
			transform.GetComponent<Animation> ().CrossFadeQueued (ANI_WAIT);
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			script.onclick    = false;
			// Restores the menu flags to their starting values, so the next click chooses walk.
			script.walk       = true;
			script.roar       = false;
			script.eat_1      = false;
			script.walk_onClick = false;
			exscript.replay_onclick = false;
			JoyScript.defaultAngle = true; 
			checkMarkerScript.bShowContent = false;
		}
	}

	// StartEnterAni
	void StartEnterAni()
	{
		// Sets up the same enter-then-wait sequence as the WAIT case, queuing wait with a
		// one-second fade after enter completes.
		transform.GetComponent<AudioSource> ().loop = false;
		transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [0];
		transform.GetComponent<AudioSource>().Play ();
		transform.GetComponent<Animation> ().Play(ANI_ENTER);
		GetComponent<Animation> ().CrossFadeQueued(ANI_WAIT, 1, QueueMode.CompleteOthers);
	}
}
