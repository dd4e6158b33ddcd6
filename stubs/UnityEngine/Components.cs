// Stand-in for Unity's built-in components (AudioSource, Animation, ParticleSystem, Renderer,
// Collider, Light, Camera) and Physics: the Unity engine cannot be had here. Nothing is rendered
// or heard; they keep their state in game time and trace what would change for a person.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		double startTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		/// <summary>True from Play for the clip's length of game time, or until Stop when looping.</summary>
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Player.time < startTime + clip.length - 1e-6); }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startTime = Player.time;
			Player.Trace("audio " + name + " plays " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Player.Trace("audio " + name + " stops " + clip.name);
			playing = false;
		}

		internal void Tick()
		{
			if (playing && !isPlaying)
			{
				playing = false;
				if (clip != null) Player.Trace("audio " + name + " ends " + clip.name);
			}
		}
	}

	public class AnimationState
	{
		internal string clipName;
		internal float length;
		internal bool playing;
		internal double startTime;

		public WrapMode wrapMode { get; set; }

		internal bool Running
		{
			get { return playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || Player.time < startTime + length - 1e-6); }
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> queue = new List<string>();

		/// <summary>Host side: a clip of that length in seconds.</summary>
		public void AddClip(string clipName, float length)
		{
			states[clipName] = new AnimationState { clipName = clipName, length = length };
		}

		public AnimationState this[string clipName]
		{
			get { AnimationState s; return states.TryGetValue(clipName, out s) ? s : null; }
		}

		public bool isPlaying
		{
			get { foreach (AnimationState s in states.Values) if (s.Running) return true; return false; }
		}

		public bool IsPlaying(string clipName)
		{
			AnimationState s = this[clipName];
			return s != null && s.Running;
		}

		public void Play(string clipName)
		{
			queue.Clear();
			Begin(clipName);
		}

		/// <summary>No blending here: the clip starts at once.</summary>
		public void CrossFade(string clipName, float fadeLength)
		{
			Play(clipName);
		}

		public void CrossFadeQueued(string clipName)
		{
			CrossFadeQueued(clipName, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
		}

		public void CrossFadeQueued(string clipName, float fadeLength, QueueMode queueMode)
		{
			CrossFadeQueued(clipName, fadeLength, queueMode, PlayMode.StopSameLayer);
		}

		/// <summary>Starts the clip when the playing clips end; at once when none plays.</summary>
		public void CrossFadeQueued(string clipName, float fadeLength, QueueMode queueMode, PlayMode mode)
		{
			if (isPlaying) queue.Add(clipName);
			else Begin(clipName);
		}

		public void Stop()
		{
			queue.Clear();
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		void Begin(string clipName)
		{
			AnimationState next = this[clipName];
			if (next == null) return;
			foreach (AnimationState s in states.Values) s.playing = false;
			next.playing = true;
			next.startTime = Player.time;
			Player.Trace("animation " + name + " plays " + clipName);
		}

		internal void Tick()
		{
			if (queue.Count > 0 && !isPlaying)
			{
				string next = queue[0];
				queue.RemoveAt(0);
				Begin(next);
			}
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }

		public void Play()
		{
			if (!playing) Player.Trace("particles " + name + " play");
			playing = true;
		}

		public void Stop()
		{
			if (playing) Player.Trace("particles " + name + " stop");
			playing = false;
		}

		public void Clear()
		{
		}
	}

	public class Renderer : Component
	{
		public Renderer()
		{
			enabled = true;
			material = new Material();
		}

		public bool enabled { get; set; }
		public Material material { get; private set; }
	}

	public class Collider : Component
	{
		public Collider()
		{
			enabled = true;
		}

		public bool enabled { get; set; }
		/// <summary>Host side: the box's size in screen pixels, centred on the transform's position.</summary>
		public Vector2 size { get; set; }
	}

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public class Camera : Behaviour
	{
		public int cullingMask { get; set; }
		public RenderTexture targetTexture { get; set; }

		public Camera() { cullingMask = -1; }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (GameObject go in Player.Objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) found.Add(c);
				}
				return found.ToArray();
			}
		}

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>Draws nothing: there is no renderer here.</summary>
		public void Render()
		{
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, float.NegativeInfinity));
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity);
		}

		/// <summary>The nearest enabled collider whose box the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			foreach (GameObject go in Player.Objects)
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled || !go.activeInHierarchy) continue;
				Vector3 p = c.transform.position;
				if (System.Math.Abs(ray.origin.x - p.x) > c.size.x / 2 || System.Math.Abs(ray.origin.y - p.y) > c.size.y / 2) continue;
				if (best == null || p.z < best.transform.position.z) best = c;
			}
			if (best == null) return false;
			hitInfo.transform = best.transform;
			return true;
		}
	}
}
