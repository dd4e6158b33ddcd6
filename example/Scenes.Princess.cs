// Scene MainPrincess: the Princess AR scene. Pages 1 = Cinderella, 2 = Belle, 3 = Rapunzel.
using UnityEngine;

public static partial class Scenes
{
	public static void MainPrincess()
	{
		Obj("ARCamera", "MainCamera").AddComponent<Camera>();
		Obj("ScreenMode", "ScreenMode").transform.position = new Vector3(0, -0.5f, 2);
		GameObject lightPose = Obj("ScreenMode_Light", "ScreenMode_Light");
		lightPose.transform.position = new Vector3(0, 2, -3);
		lightPose.transform.localEulerAngles = new Vector3(30, 0, 0);

		Targets("ImageTarget_", 3);
		ObdatraCheckMarkerScript check = Obj("TrackerCheck", "TrackerCheck").AddComponent<ObdatraCheckMarkerScript>();

		// The content root glides to ScreenMode when the card is lost; under it the page roots
		// (TrackerCheck's Contents), each with its character.
		GameObject content = Obj("Content");
		content.AddComponent<ObdatraResetPosition>();
		string[] ptc = { "PTC_cinderella", "PTC_bell", "PTC_Rapunzel" };
		GameObject[] pages = new GameObject[3];
		for (int i = 1; i <= 3; i++)
		{
			pages[i - 1] = Obj("Content_" + i, null, content.transform);
			Audio(pages[i - 1]);
			GameObject narration = Obj("Narration_" + i);
			narration.AddComponent<ObdatraSound_Button>().ContentID = i;
			Audio(narration);
		}
		check.Contents = pages;
		GameObject[] characters =
		{
			Character<GlobalScript_11, WalkScript11>(1, pages[0].transform),
			Character<GlobalScript_12, WalkScript12>(2, pages[1].transform),
			Character<GlobalScript_13, WalkScript13>(3, pages[2].transform),
		};

		// The particle sets stand outside the page roots, whose renderers TrackerCheck switches.
		PTC_cinderella cinderella = PTC<PTC_cinderella>(ptc[0]);
		cinderella.Target = characters[0];
		cinderella.ContentID = 1;
		PTC_bell bell = PTC<PTC_bell>(ptc[1]);
		bell.Target = characters[1];
		bell.ContentID = 2;
		PTC_Rapunzel rapunzel = PTC<PTC_Rapunzel>(ptc[2]);
		rapunzel.Target = characters[2];
		rapunzel.ContentID = 3;
		PTC<PTC_cinderellaTouch>(ptc[0] + "Touch");
		PTC<PTC_bellTouch>(ptc[1] + "Touch");
		PTC<PTC_RapunzelTouch>(ptc[2] + "Touch");

		Particle_Position decoration = Obj("Particle_Position").AddComponent<Particle_Position>();
		decoration.Target = characters[1];
		decoration.ContentID = 2;
		Obj("Particle_Position_fx", null, decoration.transform).AddComponent<Renderer>();

		GameObject light = Obj("Light");
		light.transform.position = new Vector3(0, 3, 0);
		light.AddComponent<ObdatraResetPositionLight>();

		GuiObjects<ObdatraBasebuttonScript, ObdatraHelp_ExitScript>();

		ObdatraJoyStickScript joy = Obj("JoyStick", "JoyStick").AddComponent<ObdatraJoyStickScript>();
		joy.Target1 = characters[0];
		joy.Target2 = characters[1];
		joy.Target3 = characters[2];

		GameObject scan = Obj("Scan", "Scan");
		Anim(scan, "ani01", 1);
		Obj("Scan_guide", null, scan.transform).AddComponent<Renderer>();
	}

	/// <summary>Character i under its page root: clips, sound, scripts, ContentID i.</summary>
	static GameObject Character<TGlobal, TWalk>(int i, Transform page) where TGlobal : MonoBehaviour, new() where TWalk : MonoBehaviour, new()
	{
		GameObject c = Obj("Character_" + i, "Target1", page);
		Anim(c, "enter", 2, "wait", 1, "walk", 1, "touch", 1);
		Audio(c);
		foreach (Component script in new Component[] { c.AddComponent<TGlobal>(), c.AddComponent<TWalk>() })
		{
			Inspector(script, "ContentID", i);
			Inspector(script, "audio_path", "Sound/Princess");
		}
		Inspector(c.GetComponent<TWalk>(), "footEffect", new GameObject[0]); // an empty inspector array
		c.AddComponent<ContentIDScript>().ContentID = i;
		c.AddComponent<Renderer>();
		c.AddComponent<Collider>();
		return c;
	}

	/// <summary>A particle set: the script, an AudioSource and a child with particles and a renderer.</summary>
	static T PTC<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = Obj(name);
		T script = go.AddComponent<T>();
		Audio(go);
		GameObject fx = Obj(name + "_fx", null, go.transform);
		fx.AddComponent<ParticleSystem>();
		fx.AddComponent<Renderer>();
		return script;
	}
}
