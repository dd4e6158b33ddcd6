// Scenes Splash (the first scene) and MainSelect.
using UnityEngine;

public static partial class Scenes
{
	public static void Splash()
	{
		// The splash textures are blank but named and sized: the intro and background are
		// 1920x1080, the popup 720x820, and each yes and no state 240x100.
		DownloadObb splash = Obj("Splash").AddComponent<DownloadObb>();
		splash.introImage = Blank("intro", 1920, 1080);
		splash.popupTexture = Blank("popup", 720, 820);
		splash.yesNTexture = Blank("yesN", 240, 100);
		splash.yesFTexture = Blank("yesF", 240, 100);
		splash.noNTexture = Blank("noN", 240, 100);
		splash.noFTexture = Blank("noF", 240, 100);
		splash.bgTexture = Blank("popupBg", 1920, 1080);
	}

	public static void MainSelect()
	{
		GameObject menu = Obj("MainSelect");
		// The selection and exit scripts sit on one object, which also holds the click sound.
		menu.AddComponent<MenuSelectButton>();
		menu.AddComponent<MenuExit>();
		Audio(menu, "Sound/click");
	}
}
