// Stand-in for the Vuforia camera-tracking SDK, which cannot be had here. The host stands in for
// the camera: it sets an image target's status (found or lost) and the target's handlers are told.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public class VuforiaBehaviour : MonoBehaviour
	{
		static VuforiaBehaviour instance;
		readonly List<Action> startedCallbacks = new List<Action>();
		readonly List<Action<bool>> paused = new List<Action<bool>>();
		bool tracking;

		/// <summary>One per loaded scene.</summary>
		public static VuforiaBehaviour Instance
		{
			get
			{
				if (instance == null) instance = new VuforiaBehaviour();
				return instance;
			}
		}

		/// <summary>Called once tracking starts (the first frame), or at once if it already has.</summary>
		public void RegisterVuforiaStartedCallback(Action callback)
		{
			if (tracking) callback();
			else startedCallbacks.Add(callback);
		}

		public void RegisterOnPauseCallback(Action<bool> callback) { paused.Add(callback); }

		internal static void Reset() { instance = null; CameraDevice.Instance.Restart(); }

		internal static void Tick()
		{
			if (instance == null || instance.tracking) return;
			instance.tracking = true;
			foreach (Action a in instance.startedCallbacks) a();
		}

		internal static void Pause(bool isPaused)
		{
			if (isPaused) CameraDevice.Instance.Reset();
			if (instance == null) return;
			foreach (Action<bool> a in instance.paused.ToArray()) a(isPaused);
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		static readonly CameraDevice instance = new CameraDevice();
		FocusMode mode;

		public static CameraDevice Instance { get { return instance; } }

		public bool SetFocusMode(FocusMode focusMode)
		{
			if (focusMode != mode) UnityEngine.Player.Trace("focus " + focusMode);
			mode = focusMode;
			return true;
		}

		/// <summary>The camera goes back to its normal focus when the app is paused.</summary>
		internal void Reset() { SetFocusMode(FocusMode.FOCUS_MODE_NORMAL); }

		/// <summary>A new scene starts the camera again, in its normal focus (not traced).</summary>
		internal void Restart() { mode = FocusMode.FOCUS_MODE_NORMAL; }
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>An image target in the scene; the host sets its status.</summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NO_POSE, DETECTED, TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		Status status = Status.NO_POSE;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/// <summary>Host side: the camera finds (TRACKED) or loses (NO_POSE) this target.</summary>
		public void SetStatus(Status newStatus)
		{
			Status previous = status;
			status = newStatus;
			UnityEngine.Player.Trace("marker " + name + " " + newStatus);
			foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
		}
	}
}
