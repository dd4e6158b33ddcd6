// Stand-in for Unity's input, IMGUI and screen classes (Input, Touch, GUI, Event, GUIStyle, Screen, Time):
// the Unity engine cannot be had here. The host (Player) sets the input for the next frame.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
		public TouchPhase phase { get; private set; }

		/// <summary>Host side: a finger at a point (GUI coordinates when handed to Player.Touches).</summary>
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) : this()
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}
	}

	public static class Input
	{
		static bool down, up, pressed, guiUsed;
		static Vector3 mouse;
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode? key;

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }

		internal static void Press(Vector2 p) { mouse = p; down = true; pressed = true; }
		internal static void Release() { if (pressed) up = true; pressed = false; }

		internal static void BeginGui() { guiUsed = false; }

		/// <summary>True once per frame for a button under a mouse release: the event is then used.</summary>
		internal static bool ClickIn(Rect r)
		{
			if (!up || guiUsed || !r.Contains(new Vector2(mouse.x, Screen.height - mouse.y))) return false;
			guiUsed = true;
			return true;
		}

		internal static void EndFrame()
		{
			down = false;
			up = false;
			touches = new Touch[0];
			key = null;
		}

		internal static void Reset() { EndFrame(); pressed = false; }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle()
		{
			normal = new GUIStyleState();
			active = new GUIStyleState();
		}

		public GUIStyleState normal { get; private set; }
		public GUIStyleState active { get; private set; }
		public TextAnchor alignment { get; set; }
	}

	/// <summary>Immediate-mode GUI: records what each call draws; a button answers a click.</summary>
	public static class GUI
	{
		static Color guiColor = new Color(1, 1, 1, 1);

		public static Color color { get { return guiColor; } set { guiColor = value; } }
		public static int depth { get; set; }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Player.Draw("button", position, style.normal.background, text);
			return Input.ClickIn(position);
		}

		public static void Label(Rect position, string text)
		{
			Player.Draw("label", position, null, text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Player.Draw("label", position, style.normal.background, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Player.Draw("texture", position, image, "alpha " + guiColor.a.ToString("0.##"));
		}
	}

	/// <summary>The GUI event that OnGUI handles: the stand-in's one OnGUI pass a frame is its repaint.</summary>
	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class Screen
	{
		static int w = 1920, h = 1080;

		public static int width { get { return w; } internal set { w = value; } }
		public static int height { get { return h; } internal set { h = value; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Player.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Trace("log " + message); }
	}

	public enum KeyCode { Escape }
	public enum EventType { Repaint }
	public enum TouchPhase { Began, Moved, Ended }
	public enum TextAnchor { MiddleCenter }
	public enum ScreenOrientation { Portrait, LandscapeLeft, Landscape = LandscapeLeft }
	public enum Space { World, Self }
	public enum SystemLanguage { Korean, English }
	public enum WrapMode { Once, Loop, Clamp = Once, ClampForever }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum QueueMode { CompleteOthers }
	public enum LightShadows { None, Hard }
	public enum TextureFormat { RGB24 }
}
