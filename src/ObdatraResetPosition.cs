using UnityEngine;

/// <summary>
/// Moves this object between its starting pose and the "ScreenMode" object's pose whenever marker
/// tracking changes, over SPEED frames.
/// </summary>
public class ObdatraResetPosition : MonoBehaviour {

	private ObdatraCheckMarkerScript checkMarkerScript;
	
	private GameObject mTargetObj;
	
	/// <summary>
	/// This counts frames, not seconds, so the slide takes longer at low frame rates; at 20 steps,
	/// 60 fps gives about a third of a second.
	/// </summary>
	private int SPEED = 20;
	
	private Vector3 ScreenPosition;
	private Quaternion ScreenRotation;
	
	private Vector3 MainPosition;
	private Quaternion MainRotation;
	
	private Vector3 diffPosition;
	
	private Vector3 resultPosition;
	
	
	/// <summary>
	/// movingToMain records which side the last slide went to, so the start pose and offset are
	/// taken only once per change.
	/// </summary>
	private bool movingToMain = false;
	private int count = 0;
	
	void Start () {
		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();		
		mTargetObj = GameObject.FindGameObjectWithTag ("ScreenMode");
		
		// The pose when the scene starts is where the object goes back to while the marker is
		// tracked.
		MainPosition = transform.position;
		MainRotation = transform.rotation;
		ScreenPosition = mTargetObj.transform.position;
		ScreenRotation = mTargetObj.transform.rotation;
	}
	
	void Update () {
		// movingToMain starts false, so if no marker is seen at start diffPosition stays zero and
		// the object jumps to the screen pose read in Start after SPEED frames.
		if (checkMarkerScript.markerfindFlag == false) {
			if(movingToMain) {
				ScreenPosition = mTargetObj.transform.position;
				ScreenRotation = mTargetObj.transform.rotation;
				
				diffPosition.x = ScreenPosition.x - MainPosition.x;
				diffPosition.y = ScreenPosition.y - MainPosition.y;
				diffPosition.z = ScreenPosition.z - MainPosition.z;
				
				movingToMain = false;
				
				count = 0;
			}
			
			count++;
			
			if(count <= SPEED) {
				// Step 10 of 20 puts the object halfway along diffPosition; rotation snaps at once
				// and is not blended.
				resultPosition.x = MainPosition.x + (diffPosition.x * count / SPEED);
				resultPosition.y = MainPosition.y + (diffPosition.y * count / SPEED);
				resultPosition.z = MainPosition.z + (diffPosition.z * count / SPEED);			
				
				transform.position = resultPosition;
			} else {
				transform.position = ScreenPosition;
			}			
		
			transform.rotation = ScreenRotation;
		} else {
			if(!movingToMain) {
				ScreenPosition = mTargetObj.transform.position;
				ScreenRotation = mTargetObj.transform.rotation;
				
				diffPosition.x = MainPosition.x - ScreenPosition.x;
				diffPosition.y = MainPosition.y - ScreenPosition.y;
				diffPosition.z = MainPosition.z - ScreenPosition.z;
				
				movingToMain = true;
				
				count = 0;
			}
			
			count++;
						
			if(count <= SPEED) {
				resultPosition.x = ScreenPosition.x + (diffPosition.x * count / SPEED);
				resultPosition.y = ScreenPosition.y + (diffPosition.y * count / SPEED);
				resultPosition.z = ScreenPosition.z + (diffPosition.z * count / SPEED);
				
				transform.position = resultPosition;
			} else {
				transform.position = MainPosition;
			}
											
			transform.rotation = MainRotation;
		}
	}
}
