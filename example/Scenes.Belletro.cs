// Scene MainBelletro: the Belletro AR scene, eight cards that each open a video.
using UnityEngine;
using Vuforia;

public static partial class Scenes
{
	public static void MainBelletro()
	{
		Obj("ARCamera", "MainCamera").AddComponent<Camera>();
		for (int page = 1; page <= 8; page++)
		{
			GameObject target = Obj("ImageTarget_" + page, "Target");
			target.AddComponent<TrackableBehaviour>();
			target.AddComponent<DefaultTrackableEventHandler>().pageID = page;
		}
		PinkCheckMarkerScript check = Obj("CheckMarker").AddComponent<PinkCheckMarkerScript>();
		GameObject gui = Obj("GUI_base");
		PinkBasebuttonScript buttons = gui.AddComponent<PinkBasebuttonScript>();
		buttons.checkMarkerScript = check;
		buttons.YoutubeFlag = true;
		Audio(gui, "Sound/click");
	}
}
