/*
 * Asks for a second Escape press to quit. The first press raises exit_flag for 3 seconds, and a
 * second press in that window kills the process. While the flag is up, the popup fades in at the
 * bottom of the screen; it fades out afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuExit : MonoBehaviour {

	private Texture2D mExitImage;
	private Rect originRect; 
	private float mAlpha = 0;
	private Boolean exit_flag;

	// Use this for initialization
	void Start () {
		mExitImage = Resources.Load ("Images/GUI/exit_Pop") as Texture2D;
	}
	
	// Update is called once per frame
	void Update () {
		GetExitPopRect ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (exit_flag) {
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}else {
				StartCoroutine (ExitTimer ());
			}
		}
	}
	
	void OnGUI() {
		if (exit_flag) {
			mAlpha = IncreaseAlphaValue(mAlpha);
		}else{
			mAlpha = DecreaseAlphaValue(mAlpha);
		}

		SetGUIColorNDrawTexture (mAlpha);
	}

	private void GetExitPopRect() {
		float aspectRatio;
		float marginY = Screen.height * 0.05f;
		float width;
		float height;

		// Example: on a 1080×1920 screen with an 800×200 image, width is 540 and height is 135.
		// The margin is 96, so the rect starts at (270, 1689).
		aspectRatio = (float) mExitImage.width / mExitImage.height;
		width = Screen.width * 0.5f;
		height = width / aspectRatio;
		originRect = new Rect ((Screen.width - width) / 2, Screen.height - height - marginY, width, height);	
	}

	private void SetGUIColorNDrawTexture(float alpha) {
		Color mColor = GUI.color;
		
		GUI.color = new Color(mColor.r, mColor.g, mColor.b, alpha);
		GUI.depth = -5;
		GUI.DrawTexture (originRect, mExitImage);
		GUI.color = mColor;
	}

	private IEnumerator ExitTimer() {
		exit_flag = true;
		yield return new WaitForSeconds (3);
		exit_flag = false;
	}

	private float IncreaseAlphaValue (float mAlpha) {
		if (mAlpha < 1.0f) {
			// Moves 0.04 per OnGUI call, which can run more than once a frame. It reaches 1 after
			// about 25 calls and is clamped on the next call.
			mAlpha += 0.04f;
		} else {
			mAlpha = 1f;
		}

		return mAlpha;
	}

	private float DecreaseAlphaValue(float mAlpha) {
		if (mAlpha > 0f) {
			mAlpha -= 0.04f;
		} else {
			mAlpha = 0f;
		}
		return mAlpha;
	}
}
