// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): the Unity engine cannot be had here. Objects live in the loaded scene, which the
// host (Player) builds and runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go != null) Player.Remove(go);
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag { get; set; }
		public Transform transform { get; private set; }

		/// <summary>Host side: a new object in the loaded scene, under an optional parent.</summary>
		public GameObject(string name, Transform parent = null)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform();
			Attach(transform);
			if (parent != null) transform.SetParent(parent);
			Player.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { active = value; }

		/// <summary>Host side: adds a component, as the scene's inspector does.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		internal IEnumerable<Component> Components { get { return components; } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>The object itself, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components)
			{
				T t = c as T;
				if (t != null) found.Add(t);
			}
			foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here. Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Player.Objects)
			{
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject != null ? gameObject.name : base.name; }
			set { if (gameObject != null) gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; }

		public Behaviour() { enabled = true; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the host resumes it as it waits.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartRoutine(this, routine);
		}

		/// <summary>Starts the method of that name, private ones and base classes' included.</summary>
		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Player.FindMessage(GetType(), methodName);
			StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion rot = Quaternion.identity;
		Vector3 eulerHint;
		bool hasEulerHint = true;

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		public Transform() { localScale = new Vector3(1, 1, 1); }

		/// <summary>Host side: puts this transform under another one.</summary>
		public void SetParent(Transform p)
		{
			// This stub keeps the local position, so the world pose moves. Unity's SetParent keeps
			// the world pose by default.
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		internal Quaternion localRotation
		{
			get { return rot; }
			set { rot = value; hasEulerHint = false; }
		}

		public Vector3 localEulerAngles
		{
			get
			{
				if (!hasEulerHint) return rot.eulerAngles;
				return new Vector3(Mathf.Repeat360(eulerHint.x), Mathf.Repeat360(eulerHint.y), Mathf.Repeat360(eulerHint.z));
			}
			set { rot = Quaternion.Euler(value); eulerHint = value; hasEulerHint = true; }
		}

		public Vector3 position
		{
			// Parent rotation and scale are ignored here. Unity applies both to the local
			// position.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? rot : parent.rotation * rot; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = rot * q;
			else rotation = q * rotation;
		}

	}
}
