using UnityEngine;

/// <summary>
/// Plays the narration clip for ContentID once per press of the sound button, and only while that
/// target is recognised.
/// </summary>
public class ObdatraSound_Button : MonoBehaviour
{
	Object[] audioClips;

	public int ContentID = 0;      // 타겟 이미지 번호

	bool PlayCount = false;

	string audio_path = "Sound/PrincessMusic";

	bool Narration_Flag = true;
	bool Target_Flag = true;
    // Use this for initialization
    private void Start()
    {
		GetAudioClips ();
	}

	// 리소스 -> 오디오클립 배열 저장, 초기 오디오 정지
	private void GetAudioClips()
	{
		// The clip count is whatever the folder holds.
		audioClips = Resources.LoadAll (audio_path);

		this.transform.GetComponent<AudioSource> ().Stop();
	}

    // Update is called once per frame
	private void Update()
    {
		// 마커 찾음 여부 확인용 스크립트를 찾음
		ObdatraCheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();

		// 타겟이 인식됐을 때
		if(checkMarkerScript.GetFoundContentID(ContentID)) {
			Target_Flag = true;
			// 사운드 상태 체크하여 출력
			PlaySoundState();
		}
		// 타겟 인식 X -> 출력 X
		else {
			// 오디오 정지, 더이상 재생되지 않게함
			this.transform.GetComponent<AudioSource> ().Stop ();

			Target_Flag = false;
			PlayCount = false;

			Narration_Flag = true;
		}
	}

	// 사운드 상태에 따라 오디오클립 호출
	private void PlaySoundState()
	{
		GameObject btn = GameObject.FindGameObjectWithTag ("GUI_event");
		ObdatraHelp_ExitScript script = btn.GetComponent<ObdatraHelp_ExitScript>();

		// 사운드버튼 클릭했을 때
		if(script.Sound_onclick == true) {
			// 아직 플레이되고 있지 않으면
			if(!this.transform.GetComponent<AudioSource> ().isPlaying && Narration_Flag) {
				this.transform.GetComponent<AudioSource>().loop = false;
				// ContentID is 1-based here: target 1 plays the first loaded clip, so a ContentID
				// of 0 indexes -1 and throws.
				this.transform.GetComponent<AudioSource> ().clip = (AudioClip)audioClips [ContentID - 1];

				// 오디오 호출
				this.transform.GetComponent<AudioSource> ().Play ();

				// Clearing this flag stops the clip from restarting every frame once it finishes;
				// it is set again only when the target is lost or the button is released.
				Narration_Flag = false;
				PlayCount = true;
			}
			// 오디오가 종료되고, 조건을 만족 시 
			else if(script.Sound_onclick == true && !Narration_Flag && !this.transform.GetComponent<AudioSource>().isPlaying && PlayCount == true) 
            {		
                // The button flag is reset only after a clip this script started has ended, so a
                // single press plays the narration exactly once.
                script.Sound_onclick = false;
            }
		}
		// 사운드버튼 X -> 오디오 정지
		else {
			this.transform.GetComponent<AudioSource> ().Stop ();
			Narration_Flag = true;
		}
	}
}
