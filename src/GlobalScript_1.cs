/*
 * Drives one tracked model's animation and sound each frame as a small state machine.
 * CheckMarkerScript says whether its marker is visible, BasebuttonScript flags pick the action,
 * and Help_ExitScript can request a replay. PlayIndex holds the current action and PlayStart marks
 * that its one-time setup has run. CheckMenuState must run after Update has looked up
 * checkMarkerScript, and before the switch, so a new choice takes effect in the same frame.
 * ContentID is 1-based and indexes the shared bStart array. audio_path must be set before Start,
 * because Start loads the clips from it.
 */
using UnityEngine;
using System;

public class GlobalScript_1 : MonoBehaviour {

	/// <summary>
	/// Stored in PlayIndex as plain ints. The walk value has no work of its own in Update.
	/// </summary>
	enum PlayIndexPart {
		PLAY_INDEX_WAIT			= 0,
		PLAY_INDEX_WALK			= 1,
		PLAY_INDEX_ROAR			= 2,
		PLAY_INDEX_EAT_MEAT		= 3
	}

	/// <summary>
	/// Each name must be a clip on the Animation component. The indexer returns null for an unknown
	/// name, so SetAnimationPlayMode would then throw.
	/// </summary>
	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WALK = "walk";
	private readonly string ANI_ROAR = "roar";
	private readonly string ANI_EAT_MEAT = "eat";

	private CheckMarkerScript checkMarkerScript;
	private AnimationState state;
	
	public bool initFlag = true;

	public int PlayIndex;
	public bool PlayStart;

	/// <summary>
	/// Makes the transform reset happen once per sighting of the marker. It is cleared when the
	/// marker is lost.
	/// </summary>
	private Boolean bFoundMarker = false;
	/// <summary>
	/// Makes the parent's looping sound start once per sighting rather than restart every frame.
	/// </summary>
	private Boolean sound_onClick = false;

	private GameObject JoyObj;
	private JoyStickScript JoyScript;

	// Sound
	private bool bShowContent = false;
	/// <summary>
	/// Kept in the order Resources.LoadAll returns them. The code casts indexes 0, 1, 3 and 4 to
	/// AudioClip, so the folder needs at least five assets with clips at those places.
	/// </summary>
	private UnityEngine.Object[] audioClips;
	public int ContentID;
	public string audio_path;

	// Use this for initialization
	void Start () {
		ValueInit ();
	}
	
	// init value
	private void ValueInit() { 
		JoyObj = GameObject.FindGameObjectWithTag ("JoyStick");
		JoyScript = JoyObj.GetComponent <JoyStickScript>();
		
		PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		// The wrap modes are set first and then everything is stopped, so no clip plays before a
		// marker is seen.
		SetAnimationPlayMode ();
		GetAudioClips ();

		state = GetComponent<Animation>()[ANI_WAIT];
	}

	private void SetAnimationPlayMode() {
		transform.GetComponent<Animation>()[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_EAT_MEAT].wrapMode = WrapMode.Once;

		transform.GetComponent<Animation>().Stop();
	}
	
	private void GetAudioClips() {
		audioClips = Resources.LoadAll (audio_path);

		transform.GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		// These lookups run every frame. Each tagged object must exist, or GetComponent is called
		// on null.
		GameObject baseObj = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript baseScript = baseObj.GetComponent <BasebuttonScript>();
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent <CheckMarkerScript>();

		//Start Enter Ani
		if (checkMarkerScript.IsShowing() && !checkMarkerScript.bStart[ContentID-1]) {
			baseScript.walk = true;
			StartEnterAni ();
			checkMarkerScript.bStart[ContentID-1] = true;
		}
		
		// Marker is found
		if (checkMarkerScript.IsShowing() && checkMarkerScript.GetFoundContentID(ContentID)) {
			if (!sound_onClick) {
				transform.parent.GetComponent<AudioSource>().loop = true;
				transform.parent.GetComponent<AudioSource>().Play();
				sound_onClick = true;
			}

			// Sync position and rotation to Vuforia's Marker
			if (!bFoundMarker && checkMarkerScript.preScriptNum != ContentID) {
				transform.localEulerAngles = new Vector3(0, 0 , 0);
				transform.localPosition = new Vector3 (0, 0 , 0);

				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}
			
			// check menu state
			CheckMenuState ();
			
			switch(PlayIndex) 
			{
			case (int) PlayIndexPart.PLAY_INDEX_WAIT:
				// PlayStart gates one-time setup for the current state; CheckMenuState clears it
				// when the state changes, and losing the marker clears it too.
				if (!PlayStart) {
					PlayStart = true;
					initFlag = false;
					state = GetComponent<Animation>()[ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
					transform.GetComponent<AudioSource>().Play();
					// The enter clip plays once; then wait is queued to fade in over 1 second
					// after it completes.
					transform.GetComponent<Animation>().Play(ANI_ENTER);
					transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
				}
				
				// Runs once the non-looping intro sound (clip 0) has ended and the wait loop is
				// running. It switches to clip 1 on loop.
				if (!transform.GetComponent<AudioSource>().isPlaying) {
					if (transform.GetComponent<Animation>().IsPlaying(ANI_WAIT)) {
						transform.GetComponent<AudioSource>().loop = true;
						transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
						transform.GetComponent<AudioSource>().Play();
					}
				}
				break;
			case (int) PlayIndexPart.PLAY_INDEX_WALK:
				break;
			case (int) PlayIndexPart.PLAY_INDEX_ROAR:
				// Trace: on the first frame PlayStart is false, so the else branch starts the roar
				// and sets PlayStart. The audio was stopped by CheckMenuState, so clip 3 starts
				// too. When that sound ends, this branch returns to WAIT and keeps PlayStart true,
				// so WAIT skips its setup and later loops clip 1.
				if (PlayStart && !transform.GetComponent<AudioSource>().isPlaying) {
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WAIT;
					state = GetComponent<Animation>()[ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
					transform.GetComponent<AudioSource>().Play();
				}else{
					if (!PlayStart) {
						GetComponent<Animation>().CrossFade (ANI_ROAR, 1.0f);
						GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						PlayStart = true;
					}

					if (!transform.GetComponent<AudioSource>().isPlaying) {
						if (transform.GetComponent<Animation>().IsPlaying (ANI_ROAR)) {
							transform.GetComponent<AudioSource>().loop = false;
							transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[3];
							transform.GetComponent<AudioSource>().Play();
						}
					}

					if (PlayStart && !transform.GetComponent<Animation>().IsPlaying (ANI_ROAR)) {
						// Clearing roar once its animation stops means a later click does not
						// choose roar again.
						baseScript.roar = false;
					}
				}
				break;
			case (int) PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				// Same flow as roar, using clip 4 and the eat_1 flag.
				if (PlayStart && !transform.GetComponent<AudioSource>().isPlaying) {
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WAIT;
					state = GetComponent<Animation>()[ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
					transform.GetComponent<AudioSource>().Play();
				}else{
					if (!PlayStart) {
						GetComponent<Animation>().CrossFade (ANI_EAT_MEAT, 1.0f);
						GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						PlayStart = true;
					}

					if (!transform.GetComponent<AudioSource>().isPlaying) {
						if (transform.GetComponent<Animation>().IsPlaying (ANI_EAT_MEAT)) {
							transform.GetComponent<AudioSource>().loop = false;
							transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[4];
							transform.GetComponent<AudioSource>().Play();
						}
					}

					if (PlayStart && !transform.GetComponent<Animation>().IsPlaying (ANI_EAT_MEAT)) {
						baseScript.eat_1 = false;
					}
				}
				break;
			default:
				break;
			}
		}else{
			// Marker lost: everything is stopped and reset, so the next sighting reruns WAIT's
			// setup. bStart stays set, so StartEnterAni is not called again.
			PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			PlayStart = false;
			transform.GetComponent<Animation>().Stop();
			transform.GetComponent<AudioSource>().Stop();
			transform.parent.GetComponent<AudioSource>().Stop();
			sound_onClick = false;
		}
	}

	/// <summary>
	/// Acts only while walk is set. Priority is eat_1, then roar, then walk. For example, with
	/// eat_1 and roar both true, EAT_MEAT is chosen. If walk is false, PlayIndex stays as it was.
	/// </summary>
	private void CheckMenuState() {
		GameObject baseObj = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript baseScript = baseObj.GetComponent <BasebuttonScript>();

		GameObject helpObj = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript helpScript = helpObj.GetComponent <Help_ExitScript>();

		int prevPlayIndex = PlayIndex;
		if (baseScript.onclick) {
			if (baseScript.walk) {
				if (baseScript.eat_1) {
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}else if (baseScript.roar) {
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_ROAR;
				}else{
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WALK;
				}
			}
			
			// A changed action clears PlayStart and stops the audio, so the new case runs its
			// setup this frame.
			if (prevPlayIndex != PlayIndex) {
				PlayStart = false;
				transform.GetComponent<AudioSource>().Stop();
			}
			
			baseScript.onclick = false;
		}else if (helpScript.replay_onclick) {
			transform.GetComponent<AudioSource>().Stop();
			transform.GetComponent<Animation>().Stop();
			
			transform.localEulerAngles = new Vector3 (0, 0 ,0);
			transform.localPosition = new Vector3 (0 , 0 ,0);
			
			transform.GetComponent<Animation>().Play(ANI_ENTER);
			transform.GetComponent<AudioSource>().loop = false;
			transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
			transform.GetComponent<AudioSource>().Play();		
			// Uses the default fade length, not the 1 second used elsewhere.
			transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT);
			
			PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WAIT;
			baseScript.onclick = false;
			baseScript.walk = true;
			baseScript.roar = false;
			baseScript.eat_1 = false;
			baseScript.walk_onClick = false;
			helpScript.replay_onclick = false;
			
			JoyScript.defaultAngle = true;
			checkMarkerScript.bShowContent = false;
		}
	}
	
	/// <summary>
	/// Repeats the WAIT setup without touching PlayStart. It is used for the first sighting of each
	/// content ID.
	/// </summary>
	private void StartEnterAni() {
		transform.GetComponent<AudioSource>().loop = false;
		transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
		transform.GetComponent<AudioSource>().Play();
		transform.GetComponent<Animation>().Play(ANI_ENTER);
		GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1, QueueMode.CompleteOthers);
	}
}
