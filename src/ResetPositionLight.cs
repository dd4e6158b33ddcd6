using UnityEngine;

/// <summary>
/// Glides this object between its starting pose and the ScreenMode_Light object over SPEED frames
/// whenever marker tracking changes.
/// </summary>
public class ResetPositionLight : MonoBehaviour {
	CheckMarkerScript checkMarkerScript;
	GameObject mTargetObj;

	Vector3 ScreenPosition;
	Quaternion ScreenRotation;

	Vector3 MainPosition;
	Quaternion MainRotation;

	Vector3 diffPosition;
	Vector3 resultPosition;

	bool movingToMain;

	int count;
	int SPEED = 20;

	// Use this for initialization
	void Start () {
		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		mTargetObj = GameObject.FindGameObjectWithTag ("ScreenMode_Light");

		// The starting pose is captured once in Start, so it must already be the page-view pose at
		// that point.
		MainPosition = this.transform.position;
		MainRotation = this.transform.rotation;
		// The screen pose is known before any marker is seen, for a start with no marker.
		ScreenPosition = mTargetObj.transform.position;
		ScreenRotation = mTargetObj.transform.rotation;
	}

	// Update is called once per frame
	void Update () {
		if (!checkMarkerScript.markerfindFlag) {
			// movingToMain records which side the object last moved toward, so the start point and
			// offset are taken only on the frame the marker state changes.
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
				// Example: with SPEED 20, frame 5 places the object a quarter of the way along.
				// Rotation switches at once; only position is interpolated.
				resultPosition.x = MainPosition.x + diffPosition.x * count / SPEED;
				resultPosition.y = MainPosition.y + diffPosition.y * count / SPEED;
				resultPosition.z = MainPosition.z + diffPosition.z * count / SPEED;

				this.transform.position = resultPosition;
			}
			else {
				this.transform.position = ScreenPosition;
			}

			this.transform.rotation = ScreenRotation;
		}
		else {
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

			if (count <= SPEED) {
				resultPosition.x = ScreenPosition.x + diffPosition.x * count / SPEED;
				resultPosition.y = ScreenPosition.y + diffPosition.y * count / SPEED;
				resultPosition.z = ScreenPosition.z + diffPosition.z * count / SPEED;

				this.transform.position = resultPosition;
			}
			else {
				this.transform.position = MainPosition;
			}
			this.transform.rotation = MainRotation;
		}
	}
}
