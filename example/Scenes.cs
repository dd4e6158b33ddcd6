// The scenes as the scripts expect them: each public static method of Scenes builds the scene of
// its name (the objects, tags, components, inspector values and animation clips that the scene's
// scripts look up, and no more).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Registers every scene builder with the player, under the method's name.</summary>
	public static void RegisterAll()
	{
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static))
		{
			if (m.GetParameters().Length == 0 && m.ReturnType == typeof(void) && m.Name != "RegisterAll")
			{
				Player.Register(m.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
			}
		}
	}

	static GameObject Obj(string name, string tag = null, Transform parent = null)
	{
		GameObject go = new GameObject(name, parent);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>An AudioSource holding the clip at that Resources path (none when null).</summary>
	static AudioSource Audio(GameObject go, string clipPath = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		if (clipPath != null) source.clip = (AudioClip)Resources.Load(clipPath);
		return source;
	}

	/// <summary>An Animation with clips given as name, length in seconds, name, length, ...</summary>
	static Animation Anim(GameObject go, params object[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2) anim.AddClip((string)clips[i], Convert.ToSingle(clips[i + 1]));
		return anim;
	}

	/// <summary>The AR scenes' GUI objects: GUI_base with the menu bar's script, GUI_event with the
	/// top bar's, each with an AudioSource holding the click.</summary>
	static void GuiObjects<TBase, TEvent>() where TBase : MonoBehaviour, new() where TEvent : MonoBehaviour, new()
	{
		GameObject guiBase = Obj("GUI_base", "GUI_base");
		guiBase.AddComponent<TBase>();
		Audio(guiBase, "Sound/click");
		GameObject guiEvent = Obj("GUI_event", "GUI_event");
		guiEvent.AddComponent<TEvent>();
		Audio(guiEvent, "Sound/click");
	}

	/// <summary>Image targets tagged Target, named prefix1.., whose handlers have pageID 1..count.</summary>
	static void Targets(string prefix, int count)
	{
		for (int page = 1; page <= count; page++)
		{
			GameObject target = Obj(prefix + page, "Target");
			target.AddComponent<Vuforia.TrackableBehaviour>();
			target.AddComponent<Vuforia.DefaultTrackableEventHandler>().pageID = page;
		}
	}

	/// <summary>An inspector field by name, for scripts that share field names but no base class
	/// (GlobalScript_N, WalkScriptN).</summary>
	static void Inspector(Component script, string field, object value)
	{
		script.GetType().GetField(field).SetValue(script, value);
	}

	/// <summary>A blank texture of that size, named as the inspector would show it.</summary>
	static Texture2D Blank(string name, int width, int height)
	{
		Texture2D t = new Texture2D(width, height, TextureFormat.RGB24, false);
		t.name = name;
		return t;
	}
}
