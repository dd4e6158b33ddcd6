/*
 * Each frame scans objects tagged Target and takes the first whose trackable handler reports a
 * find. It copies that handler's pageID into MarkerNum and sets markerfindFlag. Vuforia callbacks
 * set continuous autofocus at start and again on resume.
 */
using UnityEngine;
using Vuforia;

public class PinkCheckMarkerScript : MonoBehaviour{

	public int MarkerNum, preMarkerNum;

	public bool[] bStart = new bool[8];

	public bool markerfindFlag;

	void Start()
	{
		VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
	}
	
	void Update()
	{
		GetTrackerState();
	}

	bool GetTrackerState()
	{
		GameObject[] ContentObject = GameObject.FindGameObjectsWithTag("Target");
		foreach(GameObject target in ContentObject){
			DefaultTrackableEventHandler defaultHandler = target.GetComponentInChildren<DefaultTrackableEventHandler>();

			if(defaultHandler.markerfindFlag){
				
				MarkerNum = defaultHandler.pageID;
				if (preMarkerNum == MarkerNum) {
					// pageID must be 1 to 8 to index bStart. The slot becomes true only when the
					// page equals preMarkerNum.
					bStart [MarkerNum - 1] = true;
				} else {
					bStart [MarkerNum - 1] = false;
				}
				markerfindFlag = true;
				return true;
			}
		}
		markerfindFlag = false;
		return false;
	}

	private void OnVuforiaStarted()
	{
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
	
	
	private void OnPaused(bool paused)
	{
		if (!paused)
		{
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}
}
