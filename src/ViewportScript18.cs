using UnityEngine;

public class ViewportScript18 : MonoBehaviour {
	GameObject obj;
	EventbuttonScript script;

	// Use this for initialization
	void Start () {
		// This throws in Start if no object carries the GUI_base tag.
		obj = GameObject.FindGameObjectWithTag("GUI_base");
		script = obj.GetComponent<EventbuttonScript>();		
	}
	// Update is called once per frame
	void Update () {
		
	}	
}
