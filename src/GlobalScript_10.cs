/*
 * Plays one marker-tracked model's entrance, idle, roar and eat animations with matching sounds,
 * driven by button flags on shared scene objects. Start sets wrap modes and loads the clips. Each
 * Update finds the button and marker scripts by tag and runs the entrance the first time the
 * marker shows. While this ContentID is the found content, CheckMenuState turns clicks into
 * PlayIndex before a switch acts on it. PlayIndex and PlayStart form a small state machine: a new
 * index with PlayStart false starts an action, and a finished clip with PlayStart true falls back
 * to idle.
 */
using UnityEngine;

public class GlobalScript_10 : MonoBehaviour {

	private readonly string ANI_ENTER		= "enter";
	private readonly string ANI_WAIT		= "wait";
	private readonly string ANI_WALK		= "walk";
	private readonly string ANI_ROAR		= "roar";
	private readonly string ANI_EAT_MEAT	= "eat";


	private CheckMarkerScript checkMarkerScript;

	public int PlayIndex;
	/// <summary>
	/// False means the action chosen by PlayIndex has not begun yet; the switch starts it and sets
	/// this true, and CheckMenuState clears it whenever PlayIndex changes.
	/// </summary>
	public bool PlayStart 	 = false;

	public bool initFlag 	 = true;
	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	
	private bool bShowContent;

	/// <summary>
	/// PlayIndex takes these values: 0 idle, 1 walk, 2 roar, 3 eat.
	/// </summary>
	private enum PlayIndexPart {
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT
	}

	/// <summary>
	/// Used by position: 0 with the entrance, 1 for idle, 3 for roar and 4 for eat, so the loaded
	/// folder needs at least five entries, and those must be AudioClips for the casts to succeed;
	/// index 2 is not read here.
	/// </summary>
	private Object[] audioClips;

	/// <summary>
	/// One-based: Update indexes the shared bStart array with ContentID-1, so it must be at least
	/// 1; the same value is passed to GetFoundContentID and stored in preScriptNum.
	/// </summary>
	public int    ContentID;

	public string audio_path;

	private AnimationState state;
	private bool bFoundMarker = false;
	private bool sound_onClick = false;

	// Use this for initialization
	void Start () {
		ValueInit();
	}

	void ValueInit() {
		JoyObj   = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();

		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode();
		GetAudioClips ();

		state = GetComponent<Animation> () [ANI_WAIT];
	}

	/// <summary>
	/// Enter, roar and eat play once so the wait animation queued behind them can take over; wait
	/// and walk loop until something replaces them.
	/// </summary>
	void SetAnimationPlayMode() {
		transform.GetComponent<Animation> () [ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_EAT_MEAT].wrapMode = WrapMode.Once;

		transform.GetComponent<Animation> ().Stop ();
	}

	void GetAudioClips() {
		// Clip order comes from the loader, not from names.
		audioClips = Resources.LoadAll (audio_path);

		transform.GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		GameObject baseSignal = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseButton = baseSignal.GetComponent<BasebuttonScript> ();

		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();

		// bStart holds one flag per content slot, so this entrance fires only while the slot's
		// flag is false, not again on later sightings unless the flag is cleared; setting walk
		// true is what lets CheckMenuState act on clicks.
		if( checkMarkerScript.IsShowing() && !checkMarkerScript.bStart[ContentID-1]) {
			baseButton.walk = true;
			StartEnterAni();
			checkMarkerScript.bStart[ContentID-1] = true;
		}

		if( checkMarkerScript.IsShowing() && checkMarkerScript.GetFoundContentID(ContentID) ) {
			
			if(!sound_onClick) {
				transform.parent.GetComponent<AudioSource> ().loop = true;
				transform.parent.GetComponent<AudioSource> ().Play ();
				sound_onClick = true;
			}
			
			if(!bFoundMarker && checkMarkerScript.preScriptNum != ContentID) {
				transform.localEulerAngles = new Vector3(0, 0, 0);
				transform.localPosition = new Vector3(0, 0, 0);
				
				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}

			// Must run before the switch, which then starts any newly chosen action in the same
			// frame because a change clears PlayStart.
			CheckMenuState();

			// WALK (1) has no case, so while PlayIndex is 1 the default leaves whatever animation
			// and sound are running untouched.
			switch(PlayIndex) {
			case(int)PlayIndexPart.PLAY_INDEX_WAIT:
				if(!PlayStart) {
					PlayStart = true;
					initFlag  = false;
					
					state = GetComponent<Animation> () [ANI_WAIT];
					
					transform.GetComponent<AudioSource>().loop = false;	

					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [0];
					transform.GetComponent<AudioSource>().Play();

					transform.GetComponent<Animation>().Play(ANI_ENTER);
					transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);		
				}

				if (!transform.GetComponent<AudioSource>().isPlaying && transform.GetComponent<Animation>().IsPlaying(ANI_WAIT))
				{
					transform.GetComponent<AudioSource>().loop = true;
					
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource>().Play();					
				}	
				break;
			case(int)PlayIndexPart.PLAY_INDEX_ROAR:
				// Example: a roar click moves PlayIndex from 0 to 2, so CheckMenuState clears
				// PlayStart and stops the source; this frame takes the else branch and starts roar
				// with clip 3, and the first frame after clip 3 ends lands here and returns to
				// idle.
				if(PlayStart && !transform.GetComponent<AudioSource>().isPlaying){
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

					state = GetComponent<Animation> () [ANI_WAIT];
					
					transform.GetComponent<AudioSource>().loop = false;			
					
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource>().Play();

					baseButton.roar = false;
				}
				else {
					if(!PlayStart) {
						GetComponent<Animation>().CrossFade(ANI_ROAR, 1.0f);

						transform.GetComponent<AudioSource>().loop = false;	
						
						transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [3];
						transform.GetComponent<AudioSource>().Play();		

						GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);

						PlayStart = true;
						
						Debug.Log("ROAR 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}		
					break;			
				}
				break;
			case(int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:

				if (PlayStart && !transform.GetComponent<AudioSource> ().isPlaying) {
					transform.GetComponent<AudioSource> ().Stop ();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					
					state = GetComponent<Animation> () [ANI_WAIT];
					
					transform.GetComponent<AudioSource> ().loop = false;			
					
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource> ().Play ();

				}else {
					if(!PlayStart) {
						GetComponent<Animation>().CrossFade(ANI_EAT_MEAT, 1.0f);
						
						GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}

					if (!transform.GetComponent<AudioSource> ().isPlaying && transform.GetComponent<Animation> ().IsPlaying (ANI_EAT_MEAT)) {
						transform.GetComponent<AudioSource> ().loop = false;	
					
						transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [4];
						transform.GetComponent<AudioSource> ().Play ();		
					}

					// eat_1 clears when the eat animation stops, even if clip 4 is still sounding;
					// the return to idle waits for the clip.
					if (PlayStart && !transform.GetComponent<Animation> ().IsPlaying (ANI_EAT_MEAT)) {
						baseButton.eat_1 = false;
					}
					break;
				}
				break;

			default :	
				break;	
			}

		} else {
			// Marker lost: stop everything and drop to idle. PlayStart is cleared, so the
			// entrance block runs again when the marker returns.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			PlayStart = false;

			transform.GetComponent<Animation>().Stop();
			transform.GetComponent<AudioSource>().Stop();
			// The parent source stops too and sound_onClick is cleared, so the looping background
			// sound restarts on the next sighting.
			transform.parent.GetComponent<AudioSource>().Stop();

			sound_onClick = false;
		}
	}

	/// <summary>
	/// A pending button click is handled before replay, so a replay request set in the same frame
	/// waits for the next one; the click flag is consumed either way, and with walk false it leaves
	/// PlayIndex unchanged.
	/// </summary>
	void CheckMenuState() {
		GameObject baseSignal = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseButton = baseSignal.GetComponent<BasebuttonScript>();

		GameObject eventSignal = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript replayButton= eventSignal.GetComponent<Help_ExitScript>();

		int tempIndex = PlayIndex;

		if (baseButton.onclick) {

			if(baseButton.walk)
			{
                if (baseButton.eat_1) {
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;	
                } else if (baseButton.roar){
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
                } else{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
                }
			}
			
			// Clicking the action already running keeps PlayStart, so that action is not
			// restarted.
			if(tempIndex != PlayIndex)
			{					
				PlayStart = false;			
				transform.GetComponent<AudioSource>().Stop();
			}

			baseButton.onclick = false;
		} 
		

		else if	(replayButton.replay_onclick) {

			// Replay restarts the entrance here and resets the button flags, but leaves PlayStart
			// alone; if it is already true, the idle case will not play the entrance a second
			// time.
			transform.GetComponent<AudioSource>().Stop();
			transform.GetComponent<Animation>().Stop();

			transform.localEulerAngles = new Vector3(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);

			transform.GetComponent<Animation>().Play(ANI_ENTER);
			transform.GetComponent<AudioSource>().loop = false;			
			
			transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [0];
			transform.GetComponent<AudioSource>().Play();
			transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT);
			
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			baseButton.onclick = false;
			baseButton.walk = true;
			baseButton.roar = false;
			baseButton.eat_1 = false;
			baseButton.walk_onClick = false;
			replayButton.replay_onclick = false;

			JoyScript.defaultAngle = true;
			checkMarkerScript.bShowContent = false;
		}		
	}

	
	void StartEnterAni() {
		transform.GetComponent<AudioSource>().loop = false;		
		
		transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [0];
		transform.GetComponent<AudioSource>().Play();
		
		transform.GetComponent<Animation>().Play(ANI_ENTER);
		GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
} // end of class
