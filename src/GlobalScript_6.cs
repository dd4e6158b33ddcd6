/*
 * Drives one piece of marker-tracked content. Each frame it looks up the TrackerCheck object's
 * CheckMarkerScript to see whether the content numbered ContentID is visible, and plays an
 * entrance, an idle loop, a roar or an eat sequence on this object's Animation and AudioSource.
 * CheckMenuState turns menu clicks on the GUI_base BasebuttonScript into a PlayIndex. The switch
 * in Update runs that sequence, and PlayStart gates its one-time setup. Start has to run first to
 * set wrap modes and load audioClips. Losing the content stops all playback and resets the
 * per-sighting flags.
 */
using UnityEngine;
public class GlobalScript_6 : MonoBehaviour 
{
	/// <summary>
	/// Held as ints in PlayIndex. PLAY_INDEX_WALK can be selected but has no switch case, so the
	/// default branch leaves the current animation and audio running.
	/// </summary>
	private enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK = 1,
		PLAY_INDEX_ROAR = 2,
		PLAY_INDEX_EAT_MEAT =3,
	}
	CheckMarkerScript checkMarkerScript;

	/// <summary>
	/// Written by CheckMenuState when a menu choice is made. The ROAR and EAT cases return it to
	/// PLAY_INDEX_WAIT once their sound finishes.
	/// </summary>
	public int PlayIndex = 0;
	/// <summary>
	/// While false, the current case still has to start its animation and sound. The case sets it
	/// true, and CheckMenuState resets it whenever PlayIndex changes.
	/// </summary>
	public bool PlayStart = false;
	
	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	
	private bool bShowContent = false;

	/// <summary>
	/// The clips at indices 0, 1, 3 and 4 are used (entrance, idle, roar, eat), so audio_path must
	/// load at least five assets in that order.
	/// </summary>
	Object[] audioClips;	   // Audio
	public int ContentID;
	public string audio_path; 
	AnimationState state;	   // Animation

	/// <summary>
	/// Limits the pose reset in Update to once per sighting. It resets when the content is no
	/// longer found.
	/// </summary>
	bool bFoundMarker = false;
	
	/// <summary>
	/// Starts the parent's looping background sound once per sighting rather than every frame.
	/// </summary>
	bool sound_onClick = false;
		
	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT  = "wait";
	private readonly string ANI_WALK  = "walk";
	private readonly string ANI_ROAR  = "roar";
	private readonly string ANI_EAT_MEAT  = "eat";

	/// <summary>
	/// Turned false the first time the WAIT setup runs.
	/// </summary>
	public bool initFlag = true;
	void Start () 
	{
		ValueInit ();
		
	}
	
	/// <summary>
	/// If no object has the JoyStick tag, the GetComponent call on the null result throws.
	/// </summary>
	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();

		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		
		SetAnimationPlayMode ();
		GetAudioClips ();
		
		state = GetComponent<Animation>()[ANI_WAIT];
		
		
		
	}
	
	
	/// <summary>
	/// The looped clips run until replaced. The one-shot clips stop on their own, which lets a
	/// queued wait clip follow them.
	/// </summary>
	void SetAnimationPlayMode()
	{
		// Animation Mode setting
		transform.GetComponent<Animation>()[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>().Stop ();
	}
	
	void GetAudioClips()
	{
		// Loads everything under audio_path, and the later clip indices depend on the order of
		// this array.
		audioClips = Resources.LoadAll (audio_path);
		transform.GetComponent<AudioSource>().Stop ();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		GameObject GUI_BaseObj = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript GUI_BaseObj_Script = GUI_BaseObj.GetComponent<BasebuttonScript> ();
		
		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		// bStart uses zero-based slots for one-based ContentIDs, so ContentID 2 uses bStart[1].
		// Marking the slot true limits this entrance and the walk flag to once per content.
		if(checkMarkerScript.IsShowing() == true && checkMarkerScript.bStart[ContentID - 1] == false)
		{
			GUI_BaseObj_Script.walk = true;
			StartEnterAni ();
			checkMarkerScript.bStart[ContentID - 1] = true;
		}
		
		if(checkMarkerScript.IsShowing() == true && checkMarkerScript.GetFoundContentID(ContentID) == true)
		{
			if(sound_onClick == false)
			{
				transform.parent.GetComponent<AudioSource>().loop = true;
				transform.parent.GetComponent<AudioSource>().Play ();
				sound_onClick = true;
			}

			// The reset is skipped if preScriptNum already holds ContentID. For example, finding
			// this same content again keeps its current pose.
			if(bFoundMarker == false && checkMarkerScript.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localPosition    = new Vector3(0.0f, 0.0f, 0.0f);
				
				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}
			
			// Running this before the switch means a changed PlayIndex, with PlayStart cleared, is
			// set up in the same frame.
			CheckMenuState ();
			
			switch(PlayIndex)
			{
			case (int) PlayIndexPart.PLAY_INDEX_WAIT:
				// Starts the entrance with clip 0, and queues the looping wait animation for when
				// the entrance completes.
				if(PlayStart == false)
				{
					PlayStart = true;
					initFlag = false;
										
					state = GetComponent<Animation>()[ANI_WAIT];
					
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
					transform.GetComponent<AudioSource>().Play ();
					
					transform.GetComponent<Animation>().Play (ANI_ENTER);
					transform.GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
				}
				// When the audio has gone quiet while the wait animation plays, clip 1 is set to
				// loop as the idle sound.
				if(transform.GetComponent<AudioSource>().isPlaying == false && transform.GetComponent<Animation>().IsPlaying(ANI_WAIT) == true )
				{
					transform.GetComponent<AudioSource>().loop = true;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
					transform.GetComponent<AudioSource>().Play ();
				}
				break;	
			case (int) PlayIndexPart.PLAY_INDEX_ROAR:
				
				// The roar sound (clip 3) ends, so control returns to WAIT. PlayStart stays true,
				// so the entrance is skipped, clip 1 plays once, and the roar flag is cleared.
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop ();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					
					state = GetComponent<Animation>()[ANI_WAIT];
					
					
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
					transform.GetComponent<AudioSource>().Play ();
					
					
					GUI_BaseObj_Script.roar = false;
					
				}
				else
				{
					if(PlayStart == false)
					{
						// Queuing the wait behind the roar returns the animation to the idle loop
						// without further calls.
						GetComponent<Animation>().CrossFade(ANI_ROAR,1.0f);						
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[3];
						transform.GetComponent<AudioSource>().Play ();
						GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer );
						PlayStart = true;
						Debug.Log ("ROAR 2 UGLOG PlayIndex : " + PlayStart +" PlayIndex "+PlayIndex);
					}

				}
				
				break;
				
			case (int) PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				// When the eat sound finishes, control returns to WAIT just as in the ROAR case.
				// The eat flag is cleared further down instead.
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop ();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					
					state = GetComponent<Animation>()[ANI_WAIT];
					
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[1];
					transform.GetComponent<AudioSource>().Play ();

				}
				else
				{
					if(PlayStart == false)
					{
						GetComponent<Animation>().CrossFade(ANI_EAT_MEAT,1.0f);
						GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer );
						PlayStart = true;
					}
					
					// Clip 4 starts only while the eat animation runs and the audio is idle. The
					// audio was stopped when the menu choice changed.
					if(transform.GetComponent<AudioSource>().isPlaying == false 
					   && transform.GetComponent<Animation>().IsPlaying(ANI_EAT_MEAT) == true )
					{
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[4];
						transform.GetComponent<AudioSource>().Play ();
					}
					
					// The eat flag clears once the eat animation has finished, so the next click
					// falls through to roar or walk.
					if(PlayStart == true && transform.GetComponent<Animation>().IsPlaying(ANI_EAT_MEAT) == false)
					{
						GUI_BaseObj_Script.eat_1 = false;
					}
					
				}
				
				break;
			default:
				break;
				
				
			}

		}
		else
		{
			// Marker lost or a different content found: stop everything and re-arm the pose reset,
			// the entrance and background sound.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			
			bFoundMarker = false;
			PlayStart = false;
			
			transform.GetComponent<Animation>().Stop ();
			transform.GetComponent<AudioSource>().Stop ();

			transform.parent.GetComponent<AudioSource>().Stop ();
			sound_onClick = false;
		}
		
	}
	
	/// <summary>
	/// Looks up both GUI scripts by tag on each call, and throws if either tagged object is
	/// missing.
	/// </summary>
	void CheckMenuState()
	{
		GameObject GUI_BaseObj = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript GUI_BaseObj_Script = GUI_BaseObj.GetComponent<BasebuttonScript> ();
		
		GameObject GUI_EventObj = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript GUI_Event_Script = GUI_EventObj.GetComponent<Help_ExitScript> ();
		
		// change motion when menu button is pushed
		int prevPlayIndex = PlayIndex;
		
		if(GUI_BaseObj_Script.onclick == true)  
		{
			if(GUI_BaseObj_Script.walk == true)
			{
				// eat_1 is checked before roar. If walk is false, PlayIndex is left as it is, but
				// the click is still cleared below.
				if(GUI_BaseObj_Script.eat_1 == true)
				{
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}
				else if(GUI_BaseObj_Script.roar == true)
				{
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_ROAR;
				}
				else
				{
					PlayIndex = (int) PlayIndexPart.PLAY_INDEX_WALK;
				}
			}
			
			// Re-clicking the current sequence keeps it running. Only a real change stops the
			// sound and re-arms setup.
			if(prevPlayIndex != PlayIndex)
			{
				PlayStart = false;
				transform.GetComponent<AudioSource>().Stop ();
			}
			
			// Consumes the click so that it acts once.
			GUI_BaseObj_Script.onclick = false;
			
		}

		else if(GUI_Event_Script.replay_onclick == true)
		{
			// Replay moves the content back to the origin pose, replays the entrance with clip 0,
			// and resets the menu and joystick flags. PlayStart is not changed.
			transform.GetComponent<AudioSource>().Stop ();
			transform.GetComponent<Animation>().Stop ();
			
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			transform.localPosition    = new Vector3(0.0f, 0.0f, 0.0f);

			transform.GetComponent<Animation>().Play (ANI_ENTER);
			transform.GetComponent<AudioSource>().loop = false;
			transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
			transform.GetComponent<AudioSource>().Play ();

			// Uses Unity's default fade length and queue mode.
			transform.GetComponent<Animation>().CrossFadeQueued (ANI_WAIT);
			
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			GUI_BaseObj_Script.onclick = false;
			GUI_BaseObj_Script.walk = true;
			GUI_BaseObj_Script.roar = false;
			GUI_BaseObj_Script.eat_1 = false;
			GUI_BaseObj_Script.walk_onClick = false;
			GUI_Event_Script.replay_onclick = false;
			JoyScript.defaultAngle = true;

			// Sets the checker's field. This class's own bShowContent is never read.
			checkMarkerScript.bShowContent = false;
			
			
		}	

		
	}
	
	
	/// <summary>
	/// Called from Update once per ContentID under the bStart guard. It plays the same entrance as
	/// the WAIT setup.
	/// </summary>
	void StartEnterAni()
	{
		transform.GetComponent<AudioSource>().loop = false;
		transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[0];
		transform.GetComponent<AudioSource>().Play ();
		
		transform.GetComponent<Animation>().Play (ANI_ENTER);
		GetComponent<Animation>().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
}
