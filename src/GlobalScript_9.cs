/*
 * Drives one tracked character's animation and sound from marker visibility and on-screen button
 * flags. Every frame Update finds the marker checker and the button script by tag. The first time
 * the checker reports showing while bStart for ContentID is unset, it plays the entrance clip and
 * sets the button script's walk flag. While the marker stays found, CheckMenuState turns button
 * clicks into PlayIndex, and the switch runs the wait, roar or eat sequence, each of which returns
 * to wait when its sound ends. Losing the marker resets PlayIndex and PlayStart and stops all
 * audio and animation, so the next sighting starts from the entrance again.
 */
using UnityEngine;

public class GlobalScript_9 : MonoBehaviour
{
	public bool initFlag = true;

	// Use this for initialization
	void Start ()
	{
		ValueInit ();
	}

	/// <summary>
	/// Needs an object tagged JoyStick that carries a JoyStickScript. GetAudioClips must run before
	/// the first Update, because every play path indexes audioClips.
	/// </summary>
	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag ("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript> ();

		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode ();
		GetAudioClips ();

		state = this.GetComponent<Animation> () [ANI_WAIT];
	}

	/// <summary>
	/// Enter, roar and eat play once, so wait, queued with CompleteOthers, can take over when they
	/// finish; wait and walk loop until replaced. The final Stop keeps every clip silent until
	/// Update picks one.
	/// </summary>
	void SetAnimationPlayMode()
	{
		transform.GetComponent<Animation> () [ANI_ENTER].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_WALK].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> () [ANI_ROAR].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation> () [ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		transform.GetComponent<Animation>().Stop ();
	}

	public string audio_path;
	Object[] audioClips;

	/// <summary>
	/// Loads every asset under audio_path into audioClips in load order. Update uses index 0 with
	/// the entrance, 1 with wait, 3 with roar and 4 with eat, so the folder needs at least five
	/// clips and the load order decides which sound goes with which action.
	/// </summary>
	void GetAudioClips()
	{
		audioClips = Resources.LoadAll (audio_path);
		transform.GetComponent<AudioSource> ().Stop ();
	}

	public int ContentID;
	GameObject JoyObj;
	JoyStickScript JoyScript;
	private bool bShowContent;
	AnimationState state;
	private bool bFoundMarker;
	bool sound_onClick;

	/// <summary>
	/// Stored in PlayIndex as an int, and each value selects a branch of the Update switch.
	/// </summary>
	enum PlayIndexPart
	{
		PLAY_INDEX_WAIT,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	};

	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WALK = "walk";
	private readonly string ANI_ROAR = "roar";
	private readonly string ANI_EAT_MEAT = "eat";

	// Update is called once per frame
	public int PlayIndex;
	/// <summary>
	/// True once the current PlayIndex sequence has started. Clearing it makes the next frame start
	/// that sequence again from its first step.
	/// </summary>
	public bool PlayStart;
	void Update ()
	{
		GameObject guiBase = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript buttonScript = guiBase.GetComponent<BasebuttonScript> ();

		// bStart is indexed by ContentID - 1, so ContentID 1 uses slot 0. Setting the flag keeps
		// this entrance block from running again while it stays set.
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();
		if (checkMarkerScript.IsShowing() && !checkMarkerScript.bStart[ContentID-1]) {
			buttonScript.walk = true;
			StartEnterAni ();
			checkMarkerScript.bStart [ContentID - 1] = true;
		}
		if (checkMarkerScript.IsShowing () && checkMarkerScript.GetFoundContentID (ContentID)) {
			
			// The parent's looping background sound starts once per sighting. The else branch
			// clears sound_onClick when the marker is lost.
			if (!sound_onClick) {
				transform.parent.GetComponent<AudioSource> ().loop = true;
				transform.parent.GetComponent<AudioSource> ().Play ();
				sound_onClick = true;
			}

			// preScriptNum holds the last content ID shown. The pose resets to the local origin
			// only when a different content ID takes over, not when the same one is found again.
			if (!bFoundMarker && checkMarkerScript.preScriptNum != ContentID) {
				transform.localEulerAngles = new Vector3 (0, 0, 0);
				transform.localPosition = new Vector3 (0, 0, 0);
				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}
			CheckMenuState ();
			
			switch (PlayIndex) {

			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				// First frame of WAIT plays the entrance sound and enter animation, then
				// crossfades into wait after enter completes.
				if (!PlayStart) {
					PlayStart = true;
					initFlag = false;
					state = this.GetComponent<Animation> () [ANI_WAIT];
					transform.GetComponent<AudioSource>().loop = false;
					transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
					transform.GetComponent<AudioSource>().Play();
					transform.GetComponent<Animation> ().Play (ANI_ENTER);
					transform.GetComponent<Animation> ().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
				}

				// Once the entrance sound ends while wait plays, clip 1 starts looping. After a
				// roar or eat returns here with clip 1 set non-looping, this also restarts it as a
				// loop when it finishes.
				if (!transform.GetComponent<AudioSource> ().isPlaying && transform.GetComponent<Animation> ().IsPlaying (ANI_WAIT)) {
					 transform.GetComponent<AudioSource> ().loop = true;
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource> ().Play ();
				}
				break;
			// Roar runs in two phases. On the first frame PlayStart is false, so the code
			// crossfades to roar, queues wait and starts clip 3 once roar is playing. On a later
			// frame, PlayStart is true and the sound has ended, so it goes back to WAIT with clip
			// 1. PlayStart stays true, so WAIT does not replay the entrance.
			case (int)PlayIndexPart.PLAY_INDEX_ROAR:
				if (PlayStart &&
				   !transform.GetComponent<AudioSource> ().isPlaying) {

					transform.GetComponent<AudioSource> ().Stop ();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

					state = this.GetComponent<Animation> () [ANI_WAIT];
					transform.GetComponent<AudioSource> ().loop = false;
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource> ().Play ();
				} else {
					if (!PlayStart) {
						GetComponent<Animation> ().CrossFade (ANI_ROAR, 1.0f);
						GetComponent<Animation> ().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						PlayStart = true;
					}
					if (!transform.GetComponent<AudioSource> ().isPlaying && transform.GetComponent<Animation> ().IsPlaying (ANI_ROAR)) {
						transform.GetComponent<AudioSource> ().loop = false;
						transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [3];
						transform.GetComponent<AudioSource> ().Play ();
					}

					// Clears the button script's roar flag after the roar animation has given way
					// to wait.
					if (PlayStart && !transform.GetComponent<Animation>().IsPlaying(ANI_ROAR)){
						buttonScript.roar = false;
					}
				}
				break;
			// Same two-phase flow as roar, using the eat animation, clip 4 and the eat_1 flag.
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				if (PlayStart &&
				   !transform.GetComponent<AudioSource> ().isPlaying) {

					transform.GetComponent<AudioSource> ().Stop ();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

					state = this.GetComponent<Animation> () [ANI_WAIT];
					transform.GetComponent<AudioSource> ().loop = false;
					transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [1];
					transform.GetComponent<AudioSource> ().Play ();
				} else {
					if (!PlayStart) {
						GetComponent<Animation> ().CrossFade (ANI_EAT_MEAT, 1.0f);
						GetComponent<Animation> ().CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						PlayStart = true;
					}
					if (!transform.GetComponent<AudioSource> ().isPlaying && transform.GetComponent<Animation> ().IsPlaying (ANI_EAT_MEAT)) {
						transform.GetComponent<AudioSource> ().loop = false;
						transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [4];
						transform.GetComponent<AudioSource> ().Play ();
					}
					if (PlayStart && !transform.GetComponent<Animation>().IsPlaying(ANI_EAT_MEAT)){
						buttonScript.eat_1 = false;
					}
				}
				break;
			}
		} else {
			// PlayStart is cleared, so on return the WAIT case plays the entrance again.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			PlayStart = false;
			transform.GetComponent<Animation> ().Stop ();
			transform.GetComponent<AudioSource> ().Stop ();
			transform.parent.GetComponent<AudioSource> ().Stop ();
			sound_onClick = false;
		}
	}

	CheckMarkerScript checkMarkerScript;
	/// <summary>
	/// A pending click picks PlayIndex only while walk is set, with eat taking priority over roar
	/// and roar over walk. For example, with walk and roar set and eat_1 unset, WAIT becomes ROAR.
	/// A changed index clears PlayStart and stops the sound, so the switch starts the new sequence
	/// on this same frame.
	/// </summary>
	void CheckMenuState()
	{
		GameObject GuiBase = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript buttonScript = GuiBase.GetComponent<BasebuttonScript> ();

		GameObject GuiEvent = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript helpScript = GuiEvent.GetComponent<Help_ExitScript> ();

		int tmpPlayIndex = PlayIndex;
		if (buttonScript.onclick) {
			if (buttonScript.walk) {
				if (buttonScript.eat_1) { 
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				} else if (buttonScript.roar) { 
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				} else {
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
				}
			}
			if (tmpPlayIndex != PlayIndex) {
				PlayStart = false;
				this.transform.GetComponent<AudioSource> ().Stop ();
			}
			buttonScript.onclick = false;
		}
		else if (helpScript.replay_onclick){

			// Replay restarts the entrance directly, resets the pose, and returns to WAIT with
			// only the walk button flag left set. PlayStart is not touched, so when it is already
			// true the WAIT case does not start the entrance a second time.
			this.transform.GetComponent<AudioSource>().Stop();
			this.transform.GetComponent<Animation>().Stop();

			this.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
			this.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

			this.transform.GetComponent<Animation>().Play(ANI_ENTER);
			this.transform.GetComponent<AudioSource>().loop = false;
			this.transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
			this.transform.GetComponent<AudioSource>().Play();
			this.transform.GetComponent<Animation>().CrossFadeQueued(ANI_WAIT);

			this.PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;

			buttonScript.onclick = false;
			buttonScript.walk = true;
			buttonScript.roar = false;
			buttonScript.eat_1 = false;
			buttonScript.walk_onClick = false;
			helpScript.replay_onclick = false;

			JoyScript.defaultAngle = true;

			checkMarkerScript.bShowContent = false;
		}
	}

	/// <summary>
	/// Plays the same entrance as the WAIT case's first frame but leaves PlayStart unchanged.
	/// </summary>
	void StartEnterAni()
	{
		transform.GetComponent<AudioSource>().loop = false;
		transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[0];
		transform.GetComponent<AudioSource>().Play();
		transform.GetComponent<Animation>().Play(ANI_ENTER);
		GetComponent<Animation>().CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
}
