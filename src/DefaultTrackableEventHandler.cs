using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// The handler on each image target: pageID names its card (set in the scene), and
	/// markerfindFlag is true while the target is detected or tracked, false once it is lost.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
	{
		public int pageID;
		public bool markerfindFlag;

		void Start ()
		{
			TrackableBehaviour trackable = GetComponent<TrackableBehaviour>();
			if (trackable != null)
			{
				trackable.RegisterTrackableEventHandler(this);
			}
		}

		public void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
		{
			markerfindFlag = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
		}
	}
}
