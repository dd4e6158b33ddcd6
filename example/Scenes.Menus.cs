// Scenes MenuDino, MenuPrincess and MenuBelletro (the pack menus), and the loading scenes Loading,
// LoadingPrincess, LoadingBelletro, smartTOevent and eventTOsmart. MenuDino also holds the object
// with Home_Button (reached with "call Home Home_Onclick").
using UnityEngine;

public static partial class Scenes
{
	// Where the 3D buttons sit, in screen pixels with Unity's bottom-left origin (on a 1920x1080
	// screen, tap 1300 680 hits Start and tap 600 680 hits Help).
	static readonly Vector3 StartAt = new Vector3(1300, 400, 0), HelpAt = new Vector3(600, 400, 0);

	public static void MenuDino()
	{
		Menu<Menu_ButtonDino>("MenuDino");
		GameObject home = Obj("Home");
		home.AddComponent<Home_Button>();
		Audio(home, "Sound/click");
	}

	public static void MenuPrincess()
	{
		Menu_ButtonPrincess menu = Menu<Menu_ButtonPrincess>("MenuPrincess");
		menu.Start_obj = GameObject.FindGameObjectWithTag("Start");
		menu.Help_obj = GameObject.FindGameObjectWithTag("Help");
	}

	public static void MenuBelletro()
	{
		Menu_ButtonBelletro menu = Menu<Menu_ButtonBelletro>("MenuBelletro");
		menu.Start_obj = GameObject.FindGameObjectWithTag("Start");
		menu.Help_obj = GameObject.FindGameObjectWithTag("Help");
	}

	/// <summary>A pack menu: the main camera, the controller with its script, click sound and the
	/// clips start and help, and the 3D Start and Help buttons.</summary>
	static T Menu<T>(string name) where T : MonoBehaviour, new()
	{
		Obj("MainCamera", "MainCamera").AddComponent<Camera>();
		GameObject controller = Obj(name);
		T menu = controller.AddComponent<T>();
		Audio(controller, "Sound/click");
		Anim(controller, "start", 1, "help", 1);
		Button3D("Start", StartAt, new Vector2(400, 240));
		Button3D("Help", HelpAt, new Vector2(300, 240));
		return menu;
	}

	static void Button3D(string tag, Vector3 position, Vector2 size)
	{
		GameObject button = Obj(tag, tag);
		button.transform.position = position;
		button.AddComponent<Renderer>();
		button.AddComponent<Collider>().size = size;
	}

	public static void Loading() { Obj("Loading").AddComponent<LoadingDino>(); }

	public static void LoadingPrincess() { Obj("LoadingPrincess").AddComponent<global::LoadingPrincess>(); }

	public static void LoadingBelletro() { Obj("LoadingBelletro").AddComponent<global::LoadingBelletro>(); }

	public static void smartTOevent() { Obj("smartTOevent").AddComponent<button1>(); }

	public static void eventTOsmart() { Obj("eventTOsmart").AddComponent<button2>(); }
}
