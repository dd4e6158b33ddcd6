/*
 * Drives one marker-tracked model through entrance, idle, roar and eat, pairing each animation
 * with a clip from a folder loaded at start. Every frame, Update looks up the button and marker
 * scripts by tag and plays the entrance on the first sighting of this content slot. While this
 * ContentID is the found content, it runs CheckMenuState and then a switch on PlayIndex. Roar and
 * eat start their animation first, add the sound once the source is silent, and fall back to idle
 * when that sound ends; losing the marker stops everything and clears PlayStart.
 */
using UnityEngine;

public class GlobalScript_2 : MonoBehaviour {

	private readonly string ANI_ENTER		= "enter";
	private readonly string ANI_WAIT		= "wait";
	private readonly string ANI_WALK		= "walk";
	private readonly string ANI_ROAR		= "roar";
	private readonly string ANI_EAT_MEAT	= "eat";
	
	
	private CheckMarkerScript checkMarkerScript;
	
	public int PlayIndex;
	public bool PlayStart 	 = false;
	
	public bool initFlag 	 = true;
	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	
	private bool bShowContent;
	
	/// <summary>
	/// Value 1, walk, has no case in Update's switch, so selecting it leaves the current animation
	/// and sound running.
	/// </summary>
	private enum PlayIndexPart {
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT
	}
	
	/// <summary>
	/// Read positionally: 0 entrance, 1 idle, 3 roar, 4 eat, so at least five entries are needed,
	/// and those must be AudioClips for the casts in Update.
	/// </summary>
	private Object[] audioClips;	
	public int    ContentID;	
	public string audio_path;
	
	private AnimationState state;

	/// <summary>
	/// Together with preScriptNum, resets the local transform at most once per sighting and skips
	/// the reset when this content was the last one reset.
	/// </summary>
	private bool bFoundMarker = false;
	private bool sound_onClick = false;
	
	// Use this for initialization
	void Start () {
		ValueInit();
	}
	
	/// <summary>
	/// Needs an object tagged JoyStick carrying JoyStickScript, which replay later signals through
	/// defaultAngle.
	/// </summary>
	void ValueInit() {
		JoyObj    = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();
		
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;		
		
		SetAnimationPlayMode();
		GetAudioClips ();
		
		state = GetComponent<Animation> () [ANI_WAIT];
	}
	
	void SetAnimationPlayMode() {
		transform.GetComponent<Animation> () [ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		
		transform.GetComponent<Animation> ().Stop ();
	}
	
	void GetAudioClips() {
		audioClips = Resources.LoadAll (audio_path);
		
		transform.GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		GameObject baseSignal = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseButton = baseSignal.GetComponent<BasebuttonScript> ();
		
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		// ContentID-1 indexes the shared bStart array, so ContentID is one-based; this class never
		// clears the flag, so later sightings skip this block while it stays true.
		if( checkMarkerScript.IsShowing() && !checkMarkerScript.bStart[ContentID-1]) {
			baseButton.walk = true;
			StartEnterAni();
			checkMarkerScript.bStart[ContentID-1] = true;
		}
		
		if( checkMarkerScript.IsShowing() && checkMarkerScript.GetFoundContentID(ContentID) ) {
			
			// Starts the parent's looping sound once per sighting instead of restarting it every
			// frame.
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
			
			CheckMenuState();
			
			switch(PlayIndex) {
			case(int)PlayIndexPart.PLAY_INDEX_WAIT:
				// Runs on each new sighting, since the marker-lost branch clears PlayStart; roar
				// and eat return here with PlayStart true and skip it.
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
				if(PlayStart && !transform.GetComponent<AudioSource>().isPlaying){
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

					state = GetComponent<Animation> () [ANI_WAIT];
					
					transform.GetComponent<AudioSource>().loop = false;			
					
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource>().Play();

				}
				else {
					// Example: a roar click moves PlayIndex from 0 to 2, and CheckMenuState clears
					// PlayStart and stops the source, so this frame starts the roar animation;
					// clip 3 is then started by the check below once the source is silent and roar
					// is animating, and when it ends the branch above returns to idle.
					if(!PlayStart) {
						GetComponent<Animation>().CrossFade(ANI_ROAR, 1.0f);
						
						GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}
					
					if (!transform.GetComponent<AudioSource>().isPlaying && transform.GetComponent<Animation>().IsPlaying(ANI_ROAR))
					{
						transform.GetComponent<AudioSource>().loop = false;	
						
						transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [3];
						transform.GetComponent<AudioSource>().Play();		
					}

					// roar clears once the roar animation ends, even while clip 3 still sounds, so
					// a later click no longer picks roar unless it is set again.
					if (PlayStart && !transform.GetComponent<Animation>().IsPlaying(ANI_ROAR)) {
						baseButton.roar = false;
					}
					break;
				}
				break;
			case(int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				
				// Mirrors roar with the eat animation, clip 4 and eat_1.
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
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			PlayStart = false;
			
			transform.GetComponent<Animation>().Stop();
			transform.GetComponent<AudioSource>().Stop();
			transform.parent.GetComponent<AudioSource>().Stop();
			
			sound_onClick = false;
		}
	}
	
	void CheckMenuState() {
		GameObject baseSignal = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseButton = baseSignal.GetComponent<BasebuttonScript>();
		
		GameObject eventSignal = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript replayButton= eventSignal.GetComponent<Help_ExitScript>();
		
		int tempIndex = PlayIndex;
		
		// A click is handled before a replay request, which then waits a frame; the click is
		// consumed either way, and only with walk true does it pick eat, then roar, then walk.
		if (baseButton.onclick) {

			if(baseButton.walk)
			{
				if (baseButton.eat_1)
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;	
				else if (baseButton.roar)
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				else
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
			}
			
			// Only a real change clears PlayStart and silences the source, so the switch starts
			// the new action; re-clicking the running action does nothing.
			if(tempIndex != PlayIndex)
			{					
				PlayStart = false;			
				transform.GetComponent<AudioSource>().Stop();
			}
			
			baseButton.onclick = false;
		} 
		
		else if	(replayButton.replay_onclick) {
			
			// Replay plays the entrance directly and resets the button flags and PlayIndex but not
			// PlayStart, so if PlayStart is already true the idle case will not repeat the
			// entrance.
			transform.GetComponent<AudioSource>().Stop();
			transform.GetComponent<Animation>().Stop();
			
			transform.localEulerAngles = new Vector3(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);
			
			transform.GetComponent<Animation>().Play(ANI_ENTER);
			transform.GetComponent<AudioSource>().loop = false;			
			
			transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips [0];
			transform.GetComponent<AudioSource>().Play();
			// Uses the default fade and queue mode, not the one-second CompleteOthers queue used
			// elsewhere.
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
