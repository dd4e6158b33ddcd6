// Scene globalevent: the Dino event scene (a creature viewer and the event menu), for the card
// whose number the AR scene's Event button saved as TargetNum.
using UnityEngine;

public static partial class Scenes
{
	public static void globalevent()
	{
		GameObject gui = Obj("GUI_base", "GUI_base");
		gui.AddComponent<EventbuttonScript>();
		Audio(gui, "Sound/click");

		EventCreature<GlobalScript_1_11, ViewportScript11>(1).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_12, ViewportScript12>(2).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_13, ViewportScript13>(3).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_14, ViewportScript14>(4).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_15, ViewportScript15>(5).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_16, ViewportScript16>(6).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_17, ViewportScript17>(7).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_18, ViewportScript18>(8).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_19, ViewportScript19>(9).audio_path = "Sound/Dino";
		EventCreature<GlobalScript_1_20, ViewportScript20>(10).audio_path = "Sound/Dino";

		Obj("Camera").AddComponent<Camera>();
	}

	/// <summary>Creature K: a parent "CreatureK" with the background source, and under it the model
	/// "DinoK", which its script G shows for card K only; returns G for its inspector values.</summary>
	static G EventCreature<G, V>(int k) where G : MonoBehaviour, new() where V : MonoBehaviour, new()
	{
		GameObject parent = Obj("Creature" + k);
		Audio(parent, "Sound/Dino/1_idle");
		GameObject model = Obj("Dino" + k, null, parent.transform);
		Anim(model, "wait", 2);
		Audio(model);
		G script = model.AddComponent<G>();
		model.AddComponent<TouchInteractionScript>();
		model.AddComponent<V>();
		model.AddComponent<Renderer>();
		model.AddComponent<Collider>();
		return script;
	}
}
