/*
 * Start records this object's own pose as the on-marker pose and reads the tagged light object's
 * pose. On each Update, when the marker flag no longer matches the side held in movingToMain, the
 * light pose is re-read, the offset is taken and count restarts. Position then moves linearly over
 * SPEED frames, while rotation snaps at once.
 */
using UnityEngine;

/// <summary>
/// Same slide as ObdatraResetPosition, but it uses the "ScreenMode_Light" object as the off-marker
/// pose.
/// </summary>
public class ObdatraResetPositionLight : MonoBehaviour
{
				
		private ObdatraCheckMarkerScript checkMarkerScript;
		
		private GameObject mTargetObj;
		
		/// <summary>
		/// Length of the slide counted in Update calls, so its duration in seconds depends on the
		/// frame rate.
		/// </summary>
		private int SPEED = 20;
		
		private Vector3 ScreenPosition;
		private Quaternion ScreenRotation;
		
		private Vector3 MainPosition;
		private Quaternion MainRotation;
		
		private Vector3 diffPosition;
		
		private Vector3 resultPosition;
		
		
		private bool movingToMain = false;
		private int count = 0;
		
		void Start ()
		{
				checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<ObdatraCheckMarkerScript> ();	
				mTargetObj = GameObject.FindGameObjectWithTag ("ScreenMode_Light");
				
				MainPosition = transform.position;
				MainRotation = transform.rotation;
				ScreenPosition = mTargetObj.transform.position;
				ScreenRotation = mTargetObj.transform.rotation;
		}
	
		void Update ()
		{
				// Before the marker is first found movingToMain is false, so no offset is taken
				// and the object snaps to the light's screen pose read in Start after SPEED frames.
				if (checkMarkerScript.markerfindFlag == false) {
						// Losing the marker always starts the slide from MainPosition, even if the
						// slide toward it had not finished.
						if (movingToMain) {
								ScreenPosition = mTargetObj.transform.position;
								ScreenRotation = mTargetObj.transform.rotation;
								
								diffPosition.x = ScreenPosition.x - MainPosition.x;
								diffPosition.y = ScreenPosition.y - MainPosition.y;
								diffPosition.z = ScreenPosition.z - MainPosition.z;
								
								movingToMain = false;
								
								count = 0;
						}
						
						count++;
						
						// With SPEED 20 and an offset of (2, 0, -4), the fifth call puts the
						// object at MainPosition plus (0.5, 0, -1).
						if (count <= SPEED) {
								resultPosition.x = MainPosition.x + (diffPosition.x * count / SPEED);
								resultPosition.y = MainPosition.y + (diffPosition.y * count / SPEED);
								resultPosition.z = MainPosition.z + (diffPosition.z * count / SPEED);			
								
								transform.position = resultPosition;
						} else {
								// After the slide the object holds the pose captured at the switch
								// and does not follow later moves of the light object.
								transform.position = ScreenPosition;
						}			
			
						// Rotation is set directly each frame rather than interpolated.
						transform.rotation = ScreenRotation;
				} else {
						if (movingToMain == false) {
								ScreenPosition = mTargetObj.transform.position;
								ScreenRotation = mTargetObj.transform.rotation;
								
								diffPosition.x = MainPosition.x - ScreenPosition.x;
								diffPosition.y = MainPosition.y - ScreenPosition.y;
								diffPosition.z = MainPosition.z - ScreenPosition.z;
								
								movingToMain = true;
								
								count = 0;
						}
						
						count++;
						
						// Mirrors the off-marker slide, running from the light pose back to the
						// pose recorded in Start.
						if (count <= SPEED) {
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
