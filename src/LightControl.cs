using UnityEngine;

public class LightControl : MonoBehaviour {

	private int Light_toggle;

	// Use this for initialization
	void Start () {
		// Reads the saved light setting; 1 turns hard shadows on, 2 turns them off, and any other
		// value keeps the inspector setting.
		Light_toggle = PlayerPrefs.GetInt ("LightNum");
		if (Light_toggle == 1) {
			GetComponent<Light>().shadows = LightShadows.Hard;
		}
		if (Light_toggle == 2) {
			GetComponent<Light>().shadows = LightShadows.None;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
