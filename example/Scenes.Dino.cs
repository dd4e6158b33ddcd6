// Scene globalsmart: the Dino AR scene (ten cards, their creatures, the menu bar, photo, top bar,
// joystick, entrance particles and light).
using UnityEngine;

public static partial class Scenes
{
	public static void globalsmart()
	{
		GameObject camera = Obj("ARCamera", "MainCamera");
		camera.AddComponent<Camera>();
		// ScreenMode and its light are children of the camera, so their local offsets move with
		// it.
		camera.transform.localPosition = new Vector3(0, 2, -4);
		GameObject screen = Obj("ScreenMode", "ScreenMode", camera.transform);
		screen.transform.localPosition = new Vector3(0, -1, 3);
		screen.transform.localEulerAngles = new Vector3(30, 0, 0);
		GameObject screenLight = Obj("ScreenMode_Light", "ScreenMode_Light", camera.transform);
		screenLight.transform.localPosition = new Vector3(1, 2, 0);
		screenLight.transform.localEulerAngles = new Vector3(60, 0, 0);

		// The cards are Card1 to Card10 with pageID 1 to 10, the same numbers as creature n's
		// ContentID.
		Targets("Card", 10);

		CheckMarkerScript check = Obj("TrackerCheck", "TrackerCheck").AddComponent<CheckMarkerScript>();
		Transform content = Obj("Content").transform;
		content.gameObject.AddComponent<ResetPosition>();
		// dinos[i] is the creature for page i + 1.
		GameObject[] dinos =
		{
			Dino<GlobalScript_1, WalkScript1>(1, content), Dino<GlobalScript_2, WalkScript2>(2, content),
			Dino<GlobalScript_3, WalkScript3>(3, content), Dino<GlobalScript_4, WalkScript4>(4, content),
			Dino<GlobalScript_5, WalkScript5>(5, content), Dino<GlobalScript_6, WalkScript6>(6, content),
			Dino<GlobalScript_7, WalkScript7>(7, content), Dino<GlobalScript_8, WalkScript8>(8, content),
			Dino<GlobalScript_9, WalkScript9>(9, content), Dino<GlobalScript_10, WalkScript10>(10, content),
		};
		// Contents holds the page objects, not the creatures: each creature's parent is the PageN
		// that Dino created. Index 0 is therefore page 1.
		check.Contents = new GameObject[10];
		for (int i = 0; i < 10; i++) check.Contents[i] = dinos[i].transform.parent.gameObject;

		GameObject particle = Obj("EnterParticle");
		Audio(particle, "Sound/Dino/0_enter");
		Obj("EnterSparks", null, particle.transform).AddComponent<ParticleSystem>();
		Obj("EnterGlow", null, particle.transform).AddComponent<Renderer>();
		particle.AddComponent<EnterParticle>();

		GameObject light = Obj("Light");
		light.transform.localPosition = new Vector3(0, 5, 0);
		light.AddComponent<Light>().shadows = LightShadows.Hard; // the scene's own setting
		light.AddComponent<LightControl>();
		light.AddComponent<ResetPositionLight>();

		GuiObjects<BasebuttonScript, Help_ExitScript>();

		JoyStickScript joy = Obj("JoyStick", "JoyStick").AddComponent<JoyStickScript>();
		// The joystick targets follow the same order, so Target1 is Dino1.
		joy.Target1 = dinos[0]; joy.Target2 = dinos[1]; joy.Target3 = dinos[2]; joy.Target4 = dinos[3];
		joy.Target5 = dinos[4]; joy.Target6 = dinos[5]; joy.Target7 = dinos[6]; joy.Target8 = dinos[7];
		joy.Target9 = dinos[8]; joy.Target10 = dinos[9];

		GameObject scan = Obj("Scan", "Scan");
		// The scan guide has a single clip, "ani01", two seconds long.
		Anim(scan, "ani01", 2);
		Obj("ScanGuide", null, scan.transform).AddComponent<Renderer>();
	}

	/// <summary>Page N under the content root: its background source, creature DinoN (tagged
	/// Target1) and narration button. Every creature's clips are the five in Sound/Dino.</summary>
	static GameObject Dino<TGlobal, TWalk>(int n, Transform content) where TGlobal : MonoBehaviour, new() where TWalk : MonoBehaviour, new()
	{
		GameObject page = Obj("Page" + n, null, content);
		Audio(page, "Sound/Dino/1_idle");
		// All ten creatures share the tag Target1, so a lookup by that tag alone cannot tell them
		// apart.
		GameObject dino = Obj("Dino" + n, "Target1", page.transform);
		Anim(dino, "enter", 3, "wait", 2, "walk", 1, "roar", 2, "eat", 2);
		Audio(dino);
		// Both scripts get the same ContentID and audio path by field name. If either type has no
		// such public field, GetField returns null and building the scene throws.
		foreach (Component script in new Component[] { dino.AddComponent<TGlobal>(), dino.AddComponent<TWalk>() })
		{
			Inspector(script, "ContentID", n);
			Inspector(script, "audio_path", "Sound/Dino");
		}
		// Only the walk script gets footEffect, and it is set to an empty array.
		Inspector(dino.GetComponent<TWalk>(), "footEffect", new GameObject[0]);
		// ContentIDScript carries the same n, giving other scripts a shared way to read the page
		// number.
		dino.AddComponent<ContentIDScript>().ContentID = n;
		dino.AddComponent<Renderer>();
		GameObject narration = Obj("Narration" + n, null, page.transform);
		// The narration button is a sibling of the creature under the same page and carries the
		// same ContentID.
		narration.AddComponent<Sound_Button>().ContentID = n;
		Audio(narration);
		return dino;
	}
}
