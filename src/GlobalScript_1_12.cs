/*
 * Shows and animates this object only while the stored target number is 2. Otherwise, it keeps
 * every renderer and collider beneath it disabled and its animation and own audio stopped. Start
 * reads the target once, hides the object, loops the wait clip and loads the audio assets. While
 * the target is 2, Update keeps the parent's looping audio playing, starts the animation once, and
 * then loops clip 1.
 */
using UnityEngine;

public class GlobalScript_1_12 : MonoBehaviour {

	public int PlayIndex;
	public int SubPlayIndex;
	public bool PlayStart;
	Object[] audioClips;
	public int ContentID;
	
	public string audio_path;

	AnimationState state;

	public int targetNum;

	private enum PlayIndexPart {
		PLAY_INDEX_WAIT,
	}
	
	readonly string ANI_WAIT = "wait";
	readonly string ANI_WAIT_1 = "wait";
	// Use this for initialization
	void Start () {
		ValueInit ();
	}
	
	void ValueInit()
	{
		targetNum = PlayerPrefs.GetInt("TargetNum");

		// The object starts hidden, and only Update shows it, once target 2 is active.
		SetRenderControl (false);
		
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		SetAnimationPlayMode ();
		GetAudioClips ();
		
		state = GetComponent<Animation> () [ANI_WAIT];
	}
	
	void SetAnimationPlayMode()
	{
		transform.GetComponent<Animation> () [ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.GetComponent<Animation> ().Stop ();
	}
	
	void GetAudioClips()
	{
		// Needs at least two assets under audio_path; index 1 is used as the loop clip, and the
		// cast fails if that asset is not an AudioClip.
		audioClips = Resources.LoadAll (audio_path);
		
		transform.GetComponent <AudioSource> ().Stop (); 
		
		transform.parent.GetComponent <AudioSource>().loop = true;
		transform.parent.GetComponent <AudioSource> ().Stop ();

	}

	// Update is called once per frame
	void Update () {

		if (targetNum == 2) {
			if (!transform.parent.GetComponent <AudioSource> ().isPlaying)
			{
				transform.parent.GetComponent <AudioSource> ().Play (); 
			}

			SetRenderControl(true);

			switch (PlayIndex) {
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				// PlayStart makes the animation start once rather than every frame.
				if (!PlayStart)
				{
					PlayStart = true;
					
					state = GetComponent<Animation> () [ANI_WAIT_1];
					
					transform.GetComponent<Animation>().Play(ANI_WAIT_1);
				}
				
				// Once the looping clip is playing, this condition stays false, so the clip is
				// assigned a single time.
				if(!transform.GetComponent <AudioSource> ().isPlaying && transform.GetComponent<Animation>().IsPlaying(ANI_WAIT_1))
				{
					transform.GetComponent <AudioSource>().loop = true;
					transform.GetComponent <AudioSource> ().clip = (AudioClip)audioClips[1];
					transform.GetComponent <AudioSource> ().Play (); 
				}
				break;
			}
		} else {
			// Runs every Update for other targets, disabling all renderers and colliders and
			// stopping playback again each frame.
			SetRenderControl (false);
			
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			SubPlayIndex = 0;
			PlayStart = false;
			
			transform.GetComponent<Animation> ().Stop ();
			transform.GetComponent <AudioSource>().Stop(); 
		}
	}
	
	void SetRenderControl(bool flag)
	{
		// The search includes this object's own components as well as its children's.
		Renderer[] renderInChild = transform.GetComponentsInChildren<Renderer> ();
		
		foreach (Renderer ren in renderInChild) {
			ren.enabled = flag;
		}
		
		Collider[] colliderInChild = GetComponentsInChildren<Collider>();
		
		foreach (Collider col in colliderInChild){
			col.enabled = flag;
		}
	}
}
