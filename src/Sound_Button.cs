/*
 * Plays one narration clip per content, chosen as ContentID-1 from the sound folder. It runs while
 * that content is found and the help script's Sound_onclick is set. When the narration ends, it
 * clears Sound_onclick, which stops and re-arms the narration on the next frame. Losing the marker
 * stops the sound and re-arms it.
 */
using UnityEngine;
using System;

public class Sound_Button : MonoBehaviour {

	private UnityEngine.Object[] audioClips;
	public int ContentID;
	private String audio_path = "Sound/narration";

	private Boolean Narration_Flag = true;
	private Boolean Target_Flag = true;
	private Boolean PlayCount;

	// Use this for initialization
	void Start () {
		GetAudioClips ();
	}

	private void GetAudioClips() {
		audioClips = Resources.LoadAll (audio_path);
		
		transform.GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		CheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent <CheckMarkerScript>();

		if (checkMarkerScript.GetFoundContentID(ContentID)) {
			Target_Flag = true;
			PlaySoundState();
		}else{
			transform.GetComponent<AudioSource>().Stop();
			Target_Flag = false;
			PlayCount = false;
			Narration_Flag = true;
		}
	}

	/// <summary>
	/// Trace: when idle and armed, the clip plays and Narration_Flag is cleared. Nothing happens
	/// while it plays. When it ends, PlayCount lets the second branch clear Sound_onclick.
	/// </summary>
	private void PlaySoundState() {
		GameObject helpObj = GameObject.FindGameObjectWithTag ("GUI_event");
		Help_ExitScript helpScript = helpObj.GetComponent <Help_ExitScript>();
		
		if (helpScript.Sound_onclick) {
			if (!transform.GetComponent<AudioSource>().isPlaying && Narration_Flag) {
				transform.GetComponent<AudioSource>().loop = false;
				transform.GetComponent<AudioSource>().clip = (AudioClip) audioClips[ContentID - 1];
				transform.GetComponent<AudioSource>().Play();
				Narration_Flag = false;
				PlayCount = true;
			}else if (helpScript.Sound_onclick && !Narration_Flag && !transform.GetComponent<AudioSource>().isPlaying && PlayCount) {
				helpScript.Sound_onclick = false;
			}
		}else{
			transform.GetComponent<AudioSource>().Stop();
			Narration_Flag = true;
		}
	}
}
