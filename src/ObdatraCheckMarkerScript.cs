/*
 * Shows only the content object whose position matches the tracked marker's page ID, and sets
 * continuous autofocus when Vuforia starts and on resume. bStart and bShowContent keep content
 * visible after tracking is lost when the ID matched preScriptNum.
 */
using UnityEngine;

public class ObdatraCheckMarkerScript : MonoBehaviour 
{
	public int preScriptNum;
	public GameObject[] Contents;
	public bool markerfindFlag;
	
	public int scriptNum;
	
	/// <summary>
	/// Contents must hold at least this many entries, because SetRenderControl indexes all of them.
	/// </summary>
	protected int maxContents = 3;
	public bool[] bStart = new bool[3];
	
	public bool bShowContent;
	
	void Start ()
	{
		Vuforia.VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		Vuforia.VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
	}
	
	void OnVuforiaStarted()
	{
		// Try enabling Continuous autofocus
		Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		
	}
	
	void OnPaused(bool paused) 
	{
		if (!paused)
		{
			// Set again autofocus mode when app is resumed
			Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO); 
		}
	}
	
	void Update()
	{
		if(!IsShowing())
		{
			SetRenderControl(false);
		}		
		else
		{	
		
			if(bStart[scriptNum-1] == true)
			{
				SetRenderControl(true);
			}			
		}
	}
	
	public bool IsShowing()
	{
		// When tracked, bShowContent records whether this ID may persist; when lost, that last
		// value alone decides the result.
		if(GetTrackerState())
		{
			if(bStart[scriptNum-1] == true)
			{
				bShowContent = true;
			}
			else
			{
				bShowContent = false;
				
			}
			return true;
		}
		else
		{
			if(bShowContent == true)
			{
				return true;
			}
		}
		 
		return false;
	}
	
	bool GetTrackerState()
	{
		GameObject[] objTargets = GameObject.FindGameObjectsWithTag("Target");
		
		foreach(GameObject obj in objTargets)
		{
			Vuforia.DefaultTrackableEventHandler trackerEvent;
			trackerEvent = obj.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			
			if(trackerEvent.markerfindFlag == true)
			{
				scriptNum = trackerEvent.pageID;
				
				//중복검사
				if(preScriptNum == scriptNum)
				{
					// An ID counts as started only when it equals preScriptNum, which this class
					// reads but never writes.
					bStart[scriptNum-1] = true;
				}
				else
				{
					bStart[scriptNum-1] = false;
				}
				
				markerfindFlag = true;
				return true;
			}
		}
		
		markerfindFlag = false;
		
		return false;
	}
	
	void SetRenderControl(bool flag)
	{
		for(int i=0;i<maxContents;i++)
		{
			Renderer[] rc = Contents[i].transform.GetComponentsInChildren<Renderer>();
			Collider[] col = Contents[i].GetComponentsInChildren<Collider>();
			
			// With scriptNum 2, entries 0 and 2 are switched off here and entry 1 is switched on
			// below; flag false switches all of them off.
			if(flag == false || scriptNum != i+1)
			{
				foreach(var r in rc)
				{
					r.enabled = false;
				}
				foreach(var c in col)
				{
					c.enabled = false;
				}
			}
		}
		
		if(flag == true)
		{
			Renderer[] rc = Contents[scriptNum-1].transform.GetComponentsInChildren<Renderer>();
			Collider[] col = Contents[scriptNum-1].GetComponentsInChildren<Collider>();
			
			foreach(var r in rc)
			{
				r.enabled = true;
			}
			foreach(var c in col)
			{
				c.enabled = true;
			}
		}
	}
	
	public bool GetFoundContentID(int ContentID)
	{
		if(ContentID == scriptNum)
		{
			return true;
			
		}
		return false;
	}
}
