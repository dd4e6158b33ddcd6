/*
 * Plays a tracked content model's entry, idle and roar sequences, pairing Animation clips with
 * AudioSource clips from tracker state and GUI flags checked every frame. Update finds the tracker
 * and GUI scripts by tag and starts the one-time entry on first sighting. It then calls
 * CheckMenuState, which maps button flags to PlayIndex, and runs the switch branch for that index.
 * A change of PlayIndex clears PlayStart, so each branch begins its sequence exactly once. Start
 * must run first to load audioClips and find JoyScript.
 */
using UnityEngine;

public class GlobalScript_12 : MonoBehaviour
{

		private ObdatraCheckMarkerScript checkMarkerScript;
		public int PlayIndex; 
		public bool PlayStart;
		
		private enum PlayIndexPart {
			PLAY_INDEX_WAIT=0,
			PLAY_INDEX_WALK,
			PLAY_INDEX_ROAR,
			PLAY_INDEX_EAT_MEAT
		};

		private GameObject JoyObj;
		private ObdatraJoyStickScript JoyScript;
		private bool bShowContent;
		/// <summary>
		/// Loaded once by Resources.LoadAll(audio_path). Slots 0, 1 and 3 are read, so at least
		/// four objects are needed. Any slot that does not cast to AudioClip gives a null clip.
		/// </summary>
		private Object[] audioClips;
		public int ContentID;
		public string audio_path;
		
		private readonly string ANI_ENTER="enter";
		private readonly string ANI_WAIT="wait";
		private readonly string ANI_WALK="walk";
		private readonly string ANI_ROAR="touch";
		public bool initFlag=true;
		private AnimationState state;
		
		private bool bFoundMarker;
		/// <summary>
		/// Keeps the parent's looping AudioSource from being restarted by Play on every frame of
		/// one sighting.
		/// </summary>
		private bool sound_onClick;
		
		// Use this for initialization
		void Start ()
		{
			ValueInit();
		}
		
		private void ValueInit(){
			JoyObj = GameObject.FindGameObjectWithTag ("JoyStick");
			JoyScript = JoyObj.GetComponent<ObdatraJoyStickScript> ();
			PlayIndex=(int)PlayIndexPart.PLAY_INDEX_WAIT;
			PlayStart=false;
			
			SetAnimationPlayMode();
			GetAudioClips();
			
			state = GetComponent<Animation>()[ANI_WAIT];
		}
		
		private void SetAnimationPlayMode(){

			transform.GetComponent<Animation>()[ANI_ENTER].wrapMode = WrapMode.Once;
			transform.GetComponent<Animation>()[ANI_WAIT].wrapMode = WrapMode.Loop;
			transform.GetComponent<Animation>()[ANI_WALK].wrapMode = WrapMode.Loop;
			transform.GetComponent<Animation>()[ANI_ROAR].wrapMode = WrapMode.Once;
			
			transform.GetComponent<Animation>().Stop();
		}
		
		private void GetAudioClips(){
			audioClips=Resources.LoadAll(audio_path);
			transform.GetComponent<AudioSource>().Stop();
		}
		
		// Update is called once per frame
		void Update ()
		{
			GameObject guibase = GameObject.FindGameObjectWithTag ("GUI_base");
			ObdatraBasebuttonScript guibase_script = guibase.GetComponent<ObdatraBasebuttonScript> ();
			
			checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();
			
			// Runs once per content: bStart sits in the shared tracker, and ContentID 2 uses slot
			// 1. Setting walk lets CheckMenuState accept button choices.
			if(checkMarkerScript.IsShowing()&&!checkMarkerScript.bStart[ContentID-1]){
				guibase_script.walk=true;
				StartEnterAni();
				checkMarkerScript.bStart[ContentID-1]=true;
			}
			
			if(checkMarkerScript.IsShowing()&&checkMarkerScript.GetFoundContentID(ContentID)){
				
				if(!sound_onClick){
					 
					transform.parent.GetComponent<AudioSource>().loop = true;
					transform.parent.GetComponent<AudioSource>().Play();
					sound_onClick=true;
				}
				// The pose is zeroed only when preScriptNum names a different content, then this
				// ContentID is recorded.
				if(!bFoundMarker&&checkMarkerScript.preScriptNum!=ContentID){
					
					transform.localEulerAngles = new Vector3(0, 0, 0);
					transform.localPosition = new Vector3(0, 0, 0);
					bFoundMarker=true;
					checkMarkerScript.preScriptNum=ContentID;
				}
				CheckMenuState();
				
				switch(PlayIndex){
				
					case (int)PlayIndexPart.PLAY_INDEX_WAIT:
						// First frame of WAIT: clip 0 plays once with enter, and a 1 s fade to
						// wait is queued behind it.
						if(!PlayStart){
							PlayStart=true;
							initFlag=false;
							
							state = GetComponent<Animation>()[ANI_WAIT];
							transform.GetComponent<AudioSource>().loop = false;
							transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT] as AudioClip;
							transform.GetComponent<AudioSource>().Play();
							transform.GetComponent<Animation>().Play(ANI_ENTER);
							transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers);
						}
						
						// After clip 0 ends while wait plays, clip 1 loops. Looping keeps
						// isPlaying true, so this fires once.
						if(!transform.GetComponent<AudioSource>().isPlaying&&transform.GetComponent<Animation>().IsPlaying(ANI_WAIT)){
							transform.GetComponent<AudioSource>().loop = true;
							transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT+1] as AudioClip;
							transform.GetComponent<AudioSource>().Play();
						}	
					break;

					case (int)PlayIndexPart.PLAY_INDEX_ROAR:
						
						// When clip 3 finishes, the state goes back to WAIT, clip 1 plays once and
						// roar clears. PlayStart stays true, so WAIT does not replay the entry.
						if(PlayStart&&!transform.GetComponent<AudioSource>().isPlaying){
							transform.GetComponent<AudioSource>().Stop();
							
							PlayIndex=(int)PlayIndexPart.PLAY_INDEX_WAIT;
							state = GetComponent<Animation>()[ANI_WAIT];
							transform.GetComponent<AudioSource>().loop = false;
							transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT+1] as AudioClip;
							transform.GetComponent<AudioSource>().Play();
							guibase_script.roar=false;
							
						}
						else{
							// First roar frame: touch fades in over 0.1 s, clip 3 (0+3) plays
							// once, and wait is queued with a 1 s fade.
							if(!PlayStart){
								GetComponent<Animation>().CrossFade(ANI_ROAR,0.1f);
								transform.GetComponent<AudioSource>().loop = false;
								transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT+3] as AudioClip;
								transform.GetComponent<AudioSource>().Play();
								GetComponent<Animation>().CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers,PlayMode.StopAll);									
								PlayStart=true;
							}
						}
						
					break;
					default:
					break;
				}
			
			}
			else{
				// Content lost: clearing bFoundMarker and sound_onClick lets pose and background
				// sound restart on the next sighting.
				PlayIndex=(int)PlayIndexPart.PLAY_INDEX_WAIT;
				bFoundMarker=false;
				transform.GetComponent<Animation>().Stop();
				transform.GetComponent<AudioSource>().Stop();
				transform.parent.GetComponent<AudioSource>().Stop();
				sound_onClick=false;
			}

		}
		
		private void CheckMenuState(){
			GameObject guibase = GameObject.FindGameObjectWithTag ("GUI_base");
			ObdatraBasebuttonScript guibase_script = guibase.GetComponent<ObdatraBasebuttonScript> ();
			GameObject guievent = GameObject.FindGameObjectWithTag ("GUI_event");
			ObdatraHelp_ExitScript event_script = guievent.GetComponent<ObdatraHelp_ExitScript> ();
			int preIndex = PlayIndex;
			if(guibase_script.onclick){
				// Priority is eat_1, then roar, then walk, so roar alone gives 2. Without walk,
				// the click is consumed and nothing changes.
				if(guibase_script.walk){
					if(guibase_script.eat_1){
						PlayIndex=(int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
					}else if(guibase_script.roar){
						PlayIndex=(int)PlayIndexPart.PLAY_INDEX_ROAR;
					}else{
						PlayIndex=(int)PlayIndexPart.PLAY_INDEX_WALK;
					}
				}
				
				// Only a real change clears PlayStart, so repeating the current action's click
				// leaves it running.
				if(preIndex!=PlayIndex){
					PlayStart=false;
					transform.GetComponent<AudioSource>().Stop();
				}
				guibase_script.onclick=false;
			}else if(event_script.replay_onclick){
				// Replay restarts the entry here and resets the pose, GUI, joystick and tracker
				// flags.
				transform.GetComponent<AudioSource>().Stop();
				transform.GetComponent<Animation>().Stop();
				
				transform.localEulerAngles = new Vector3(0, 0, 0);
				transform.localPosition = new Vector3(0, 0, 0);
				
				transform.GetComponent<Animation>().Play(ANI_ENTER);

				transform.GetComponent<AudioSource>().loop = false;
				transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT] as AudioClip;
				transform.GetComponent<AudioSource>().Play();
				
				transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT);

				PlayIndex=(int)PlayIndexPart.PLAY_INDEX_WAIT;
				guibase_script.onclick=false;
				guibase_script.walk=true;
				guibase_script.roar=false;
				guibase_script.eat_1=false;
				guibase_script.walk_onClick=false;
				event_script.replay_onclick=false;
				JoyScript.defaultAngle=true;
				checkMarkerScript.bShowContent=false;
				
			}
			
		}
		
		/// <summary>
		/// Same start as the WAIT branch but leaves PlayStart as it is.
		/// </summary>
		private void StartEnterAni(){
			transform.GetComponent<AudioSource>().loop = false;
			transform.GetComponent<AudioSource>().clip = audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT] as AudioClip;
			transform.GetComponent<AudioSource>().Play();
			transform.GetComponent<Animation>().Play(ANI_ENTER);
			GetComponent<Animation>().CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers);
		}

}
