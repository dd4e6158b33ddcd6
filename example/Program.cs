// The host's part of the engine: builds the scenes, then runs commands, one a line, from a file
// or standard input, printing the trace. It starts at the splash unless the first command is
// "scene NAME".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Every public scene builder is registered by name here, before the first command can load
		// a scene.
		Scenes.RegisterAll();
		// With a path argument the commands come from that file; otherwise they come from standard
		// input.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		bool first = true;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # neither run nor count as the first command, so
			// a script may open with comments and still begin with "scene NAME".
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Only the first real command decides this: if it is not a scene load, Splash is built
			// before it runs.
			if (first && !line.StartsWith("scene ")) Player.Load("Splash");
			first = false;
			Console.WriteLine("> " + line);
			Host.Run(line);
		}
	}
}

/// <summary>The example's commands, as the README lists them.</summary>
public static class Host
{
	public static void Run(string line)
	{
		// Words are split on spaces with empties dropped, so "press  Start" still gives w[1] =
		// "Start". A missing argument or an unparsable number throws, and nothing here catches it.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "scene": Player.Load(w[1]); break;
			case "frames": Player.Frames(int.Parse(w[1])); break;
			case "press":
				// The button is pressed at its centre: a rect at x 100, y 50 and 200 by 80 is
				// clicked at (200, 90).
				Rect? r = Player.ButtonRect(w[1]);
				if (r == null) { Console.WriteLine("no button drawn with " + w[1]); return; }
				Player.Click(r.Value.x + r.Value.width / 2, r.Value.y + r.Value.height / 2);
				// Each input command runs one Player.Frame right after setting the input. scene,
				// pause, resume, call, screen, prefs, show and pose do not.
				Player.Frame();
				break;
			case "click": Player.Click(F(w[1]), F(w[2])); Player.Frame(); break;
			case "hold": Player.Hold(F(w[1]), F(w[2])); Player.Frame(); break;
			case "release": Player.Release(); Player.Frame(); break;
			case "tap": Player.Touches(new Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(), TouchPhase.Began)); Player.Frame(); break;
			case "drag":
				// A drag is one finger at the screen centre, moved by the given delta in a single
				// frame.
				Player.Touches(new Touch(new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(F(w[1]), F(w[2])), TouchPhase.Moved));
				Player.Frame();
				break;
			case "pinch":
				// A pinch takes two frames: the fingers start 200 apart, then move to 200 plus the
				// argument. "pinch 100" spreads them to 300, and a negative argument closes them.
				Pinch(200, TouchPhase.Began);
				Player.Frame();
				Pinch(200 + F(w[1]), TouchPhase.Moved);
				Player.Frame();
				break;
			// Enum.Parse is case-sensitive here, so the name must match a KeyCode member exactly,
			// such as Escape.
			case "key": Player.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Player.Frame(); break;
			// Any word other than "found" means the card is lost.
			case "marker": Marker(int.Parse(w[1]), w[2] == "found"); break;
			case "pause": Player.Pause(true); break;
			case "resume": Player.Pause(false); break;
			case "call": Call(w[1], w[2]); break;
			case "screen": Player.SetScreen(int.Parse(w[1]), int.Parse(w[2])); break;
			case "prefs": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
			case "show": Show(); break;
			case "pose": Pose(w[1]); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any system locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Two fingers on the screen's middle row, that far apart.</summary>
	static void Pinch(float distance, TouchPhase phase)
	{
		// Screen.width / 2 is integer division before it becomes a float. On a 1920-wide screen cx
		// is 960, so a distance of 200 puts the fingers at 860 and 1060.
		float cx = Screen.width / 2, cy = Screen.height / 2;
		Player.Touches(new Touch(new Vector2(cx - distance / 2, cy), new Vector2(), phase), new Touch(new Vector2(cx + distance / 2, cy), new Vector2(), phase));
	}

	/// <summary>The camera finds or loses the card whose handler has that pageID.</summary>
	static void Marker(int page, bool found)
	{
		// The handler may sit on the target or on a child, and only the first target with a
		// matching pageID is changed. The status is set on the TrackableBehaviour of the handler's
		// own object.
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("Target"))
		{
			Vuforia.DefaultTrackableEventHandler h = target.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			if (h == null || h.pageID != page) continue;
			h.GetComponent<Vuforia.TrackableBehaviour>().SetStatus(found ? Vuforia.TrackableBehaviour.Status.TRACKED : Vuforia.TrackableBehaviour.Status.NO_POSE);
			return;
		}
		Console.WriteLine("no card " + page + " in this scene");
	}

	/// <summary>A scene-bound button: calls the public handler on the object's scripts.</summary>
	static void Call(string objectName, string method)
	{
		GameObject go = Player.Find(objectName);
		// An unknown object name gives an empty loop and the message below.
		foreach (MonoBehaviour b in go == null ? new MonoBehaviour[0] : go.GetComponentsInChildren<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			// Children's scripts are skipped, so only a script on the named object itself can
			// answer. The first one in component order that has the method wins.
			if (m == null || b.gameObject != go) continue;
			m.Invoke(b, null);
			return;
		}
		Console.WriteLine("no public " + method + " on " + objectName);
	}

	static void Show()
	{
		// Drawn items are printed first, then the names of objects with an enabled Renderer that
		// are active in the hierarchy.
		foreach (Drawn d in Player.Drawn) Console.WriteLine("drawn " + d);
		List<string> visible = new List<string>();
		foreach (GameObject go in Player.AllObjects())
		{
			Renderer r = go.GetComponent<Renderer>();
			if (r != null && r.enabled && go.activeInHierarchy) visible.Add(go.name);
		}
		Console.WriteLine("visible: " + string.Join(", ", visible));
	}

	static void Pose(string objectName)
	{
		GameObject go = Player.Find(objectName);
		if (go == null) { Console.WriteLine("no object " + objectName); return; }
		Transform t = go.transform;
		// Position and rotation are world values, with rotation given as Euler angles; scale is
		// local.
		Console.WriteLine("pose " + objectName + " position " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale);
	}
}
