// Scene MainBelletro: the Belletro AR scene, eight cards that each open a video.
using UnityEngine;

public static partial class Scenes
{
	public static void MainBelletro()
	{
		Obj("ARCamera", "MainCamera").AddComponent<Camera>();
		Targets("ImageTarget_", 8);
		PinkCheckMarkerScript check = Obj("CheckMarker").AddComponent<PinkCheckMarkerScript>();
		GameObject gui = Obj("GUI_base");
		PinkBasebuttonScript buttons = gui.AddComponent<PinkBasebuttonScript>();
		buttons.checkMarkerScript = check;
		buttons.YoutubeFlag = true;
		Audio(gui, "Sound/click");
	}
}
