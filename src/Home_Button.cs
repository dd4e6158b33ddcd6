using UnityEngine;
using System.Collections;

public class Home_Button : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Stop();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the click sound, then delays the scene load so the sound can start before the scene
	/// changes.
	/// </summary>
	public void Home_Onclick()
	{
		GetComponent<AudioSource>().Play();
		StartCoroutine(MoveToScene());
	}

	IEnumerator MoveToScene()
	{
		// 0.2s wait. Loading immediately would unload this AudioSource before the click is heard.
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("Menu");
	}
}
