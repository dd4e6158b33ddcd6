/*
 * Runs one tracked model's animation and sound in step with the marker tracker and the menu
 * buttons, reading both again every frame. Start fixes the wrap modes and loads the audio clips,
 * and Update then runs a small state machine keyed by PlayIndex. A button click, read in
 * CheckMenuState, picks eat, roar or walk and clears PlayStart so that the chosen case runs its
 * start block once. Roar and eat return to wait when their clip ends, and the replay button
 * restarts the entrance and resets the button flags.
 */
using UnityEngine;

public class GlobalScript_4 : MonoBehaviour 
{
	public bool initFlag = true;
	
	enum PlayIndexPart
	{
		PLAY_INDEX_WAIT			= 0,
		PLAY_INDEX_WALK			= 1,
		PLAY_INDEX_ROAR			= 2,
		PLAY_INDEX_EAT_MEAT		= 3,
	};
	
	
	/// <summary>
	/// Looked up again each Update before CheckMenuState uses it, so that method depends on Update
	/// running first.
	/// </summary>
	private CheckMarkerScript checkMarkerScript;

/// <summary>
/// The active PlayIndexPart value, changed by CheckMenuState and by the roar and eat cases when
/// they finish.
/// </summary>
public int PlayIndex;
/// <summary>
/// Marks whether the current case has already started. A new index or a lost marker resets it to
/// false.
/// </summary>
public bool PlayStart;
GameObject JoyObj;
JoyStickScript JoyScript;
bool bShowContent;

/// <summary>
/// Indices 0, 1, 3 and 4 are cast to AudioClip, so the Resources folder needs at least five assets,
/// with clips at those positions.
/// </summary>
Object[] audioClips;

/// <summary>
/// Starts at 1, because the tracker's bStart array is indexed with ContentID - 1. A value of 0 or
/// above the array length throws.
/// </summary>
public int ContentID;

public string audio_path;

private readonly string ANI_ENTER 		= "enter";
private readonly string ANI_WAIT 		= "wait";
private readonly string ANI_WALK 		= "walk";
private readonly string ANI_ROAR		= "roar";
private readonly string ANI_EAT_MEAT 	= "eat";

AnimationState state;

/// <summary>
/// Set on the frame the pose is zeroed so that the reset happens once per sighting.
/// </summary>
bool bFoundMarker;

/// <summary>
/// Stops the parent's looping source from being restarted on every frame of a sighting.
/// </summary>
bool sound_onClick;

	void Start ()
	{
		ValueInit();
	}

	void ValueInit()
	{
		JoyObj                = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript              = JoyObj.GetComponent<JoyStickScript>();		
		PlayIndex	 		  = (int)PlayIndexPart.PLAY_INDEX_WAIT;		PlayStart		  	  = false;
		SetAnimationPlayMode();
		GetAudioClips();
		state = GetComponent<Animation>()[ANI_WAIT];
	}

	void SetAnimationPlayMode()
	{
		// Enter, roar and eat stop at their end so that queued animations can take over, and wait
		// and walk repeat. A missing clip name makes the indexer return null, and this line
		// throws.
		transform.GetComponent<Animation>()[ANI_ENTER].wrapMode 	= WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_WAIT].wrapMode 		= WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_WALK].wrapMode 		= WrapMode.Loop;
		transform.GetComponent<Animation>()[ANI_ROAR].wrapMode 		= WrapMode.Once;
		transform.GetComponent<Animation>()[ANI_EAT_MEAT].wrapMode 	= WrapMode.Once;

		// Keeps the model still until its marker is found.
		transform.GetComponent<Animation>().Stop();
	}

	void GetAudioClips()
	{
		// Loaded once at Start, so audio_path must already be set by then.
		audioClips 	= Resources.LoadAll(audio_path);
	
		transform.GetComponent<AudioSource>().Stop();	
	}

	void Update()
	{
		GameObject gui_base_obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebuttonScript = gui_base_obj.GetComponent<BasebuttonScript>();

		checkMarkerScript = (GameObject.FindGameObjectWithTag("TrackerCheck")).GetComponent<CheckMarkerScript>();

		// Triggers when the tracker shows a marker and this content's bStart slot is still false.
		// Marking the slot keeps the entrance from replaying through this path.
		if (checkMarkerScript.IsShowing () && !checkMarkerScript.bStart[ContentID - 1])
		{
			basebuttonScript.walk = true;
			StartEnterAni();

			checkMarkerScript.bStart[ContentID - 1] = true;
		}

		if( checkMarkerScript.IsShowing () && checkMarkerScript.GetFoundContentID(ContentID))
		{
			if(sound_onClick == false)
			{
				transform.parent.GetComponent<AudioSource>().loop = true;
				transform.parent.GetComponent<AudioSource>().Play();
				sound_onClick = true;
			}

			// The tracker's shared preScriptNum means the pose is zeroed only when switching from
			// a different content. Seeing the same content again keeps its pose.
			if(bFoundMarker == false && checkMarkerScript.preScriptNum != ContentID)
			{
				transform.localEulerAngles 	= new Vector3(0f, 0f, 0f);
				transform.localPosition 	= new Vector3(0f, 0f, 0f);

				bFoundMarker				= true;

				checkMarkerScript.preScriptNum = ContentID;
			}

			// Called before the switch, so this frame's click already picks the case that runs
			// below.
			CheckMenuState();

			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:

				// On first entry, enter plays with clip 0 and wait is queued to fade in over 1
				// second after enter completes.
				if(PlayStart == false)
				{
					PlayStart 		= true;		
					initFlag = false;
					state = GetComponent<Animation>()[ANI_WAIT];

					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
					transform.GetComponent<AudioSource>().Play();
					
					transform.GetComponent<Animation>().Play(ANI_ENTER);
					transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1f, QueueMode.CompleteOthers);
				}

				// When clip 0 has ended and wait is running, clip 1 loops. Its isPlaying stays
				// true afterwards, so it is not restarted each frame.
				if(transform.GetComponent<AudioSource>().isPlaying == false && transform.GetComponent<Animation>().IsPlaying(ANI_WAIT))
				{
					transform.GetComponent<AudioSource>().loop = true;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					transform.GetComponent<AudioSource>().Play();
				}
	
				break;
				
			case (int)PlayIndexPart.PLAY_INDEX_ROAR:
			
				// Roar's length is set by clip 3, not by the animation: when the clip ends, the
				// state drops back to wait. PlayStart stays true, so no entrance plays, and clip 1
				// plays once, then loops via the wait case.
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = GetComponent<Animation>()[ANI_WAIT];

					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					transform.GetComponent<AudioSource>().Play();
				}
					
				else
				{	
					if(PlayStart == false) 
					{
						// Roar fades in over 1 second, and wait is queued after it completes,
						// stopping other animations on its layer.
						GetComponent<Animation>().CrossFade(ANI_ROAR, 1f);
						GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart 		= true;			
					}
					
					if(transform.GetComponent<AudioSource>().isPlaying == false && transform.GetComponent<Animation>().IsPlaying(ANI_ROAR))
					{
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[3];
						transform.GetComponent<AudioSource>().Play();
					}
					
					// Clears the roar flag as soon as the animation stops, even if clip 3 is still
					// sounding.
					if(PlayStart == true && transform.GetComponent<Animation>().IsPlaying(ANI_ROAR) == false)
					{
						basebuttonScript.roar = false;
					}
				}

				break;

			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
			
				// When clip 4 ends, the state returns to wait with clip 1, following the roar
				// pattern.
				if(PlayStart == true && transform.GetComponent<AudioSource>().isPlaying == false)
				{
					transform.GetComponent<AudioSource>().Stop();
					
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = GetComponent<Animation>()[ANI_WAIT];

					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					transform.GetComponent<AudioSource>().Play();
				}
					
				else
				{
					if(PlayStart == false) 
					{
						// Eat uses a 1.5-second fade, longer than roar's.
						GetComponent<Animation>().CrossFade(ANI_EAT_MEAT, 1.5f);
						GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart 		= true;			
					}
						
					if(transform.GetComponent<AudioSource>().isPlaying == false && transform.GetComponent<Animation>().IsPlaying(ANI_EAT_MEAT))
					{
						transform.GetComponent<AudioSource>().loop = false;
						transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[4];
						transform.GetComponent<AudioSource>().Play();
					}
					
					if(PlayStart == true && transform.GetComponent<Animation>().IsPlaying(ANI_EAT_MEAT) == false)
					{
						basebuttonScript.eat_1 = false;
					}
				}

				break;
				
			default:
				break;
			}
		}
		
		else
		{
			// Marker lost: back to wait and silence both sources. PlayStart is cleared, so the
			// entrance plays again when the marker returns.
			PlayIndex 		= (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker	= false;
			PlayStart	= false;

			transform.GetComponent<Animation>().Stop();
			transform.GetComponent<AudioSource>().Stop();

			transform.parent.GetComponent<AudioSource>().Stop();
			sound_onClick 	= false;
		}
	}

	void CheckMenuState()
	{
		GameObject gui_base_obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebuttonScript = gui_base_obj.GetComponent<BasebuttonScript>();

		GameObject gui_event_obj = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript helpScript = gui_event_obj.GetComponent<Help_ExitScript>();

		// Snapshot of the index before this click, used to detect a change.
		int tempIndex 					= PlayIndex;

		if(basebuttonScript.onclick == true)
		{
			// eat_1 outranks roar, and roar outranks walk. If walk is false, no new index is
			// chosen. Example: walk true, eat_1 false and roar true gives roar.
			if(basebuttonScript.walk == true)
			{
				if(basebuttonScript.eat_1 == true)
				{
					PlayIndex		= (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}
				
				else if(basebuttonScript.roar == true)
				{
					PlayIndex		= (int)PlayIndexPart.PLAY_INDEX_ROAR;
				}
				
				else
				{
					PlayIndex		= (int)PlayIndexPart.PLAY_INDEX_WALK;
				}	
			}

			// A new index needs PlayStart false to run its start block, and the stopped source
			// lets that case's audio check begin the new clip.
			if(tempIndex != PlayIndex)
			{		
				PlayStart 		= false;
				transform.GetComponent<AudioSource>().Stop();		
			}
			
			// Reset so one press selects once.
			basebuttonScript.onclick = false;
		}

		else if (helpScript.replay_onclick == true)
		{
			// Handled only when no click is pending in this frame. It stops sound and animation,
			// zeroes the pose and restarts the entrance with clip 0.
			transform.GetComponent<AudioSource>().Stop();
			transform.GetComponent<Animation>().Stop();

			transform.localEulerAngles 	= new Vector3(0f, 0f, 0f);
			transform.localPosition 	= new Vector3(0f, 0f, 0f);
			transform.GetComponent<Animation>().Play(ANI_ENTER);
			transform.GetComponent<AudioSource>().loop = false;
			transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
			transform.GetComponent<AudioSource>().Play();
			// Queued with default fade settings rather than the 1-second fade used elsewhere.
			transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT);

			// PlayStart is untouched, so if it is true the wait case will not play enter again on
			// top of this.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

			// Restores the starting menu state: walk on, roar and eat off, clicks cleared.
			basebuttonScript.onclick = false;
			basebuttonScript.walk = true;
			basebuttonScript.roar = false;
			basebuttonScript.eat_1 = false;
			basebuttonScript.walk_onClick = false;
			helpScript.replay_onclick = false;

			JoyScript.defaultAngle = true;
			// Uses the tracker reference assigned at the start of this frame's Update.
			checkMarkerScript.bShowContent = false;
		}
	}
	
	/// <summary>
	/// Starts clip 0 with the enter animation and queues wait to fade in over 1 second after enter.
	/// Only Update's first-sighting check calls it.
	/// </summary>
	void StartEnterAni()
	{
		transform.GetComponent<AudioSource>().loop = false;
		transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
		transform.GetComponent<AudioSource>().Play();
		
		transform.GetComponent<Animation>().Play(ANI_ENTER);
		GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1f, QueueMode.CompleteOthers);
	}
}
