/*
 * Keeps one static list of screen rectangles shared by all instances and answers whether a point
 * lies strictly inside any of them.
 */
using UnityEngine;
using System.Collections;

/*
 * 座標位置判別クラス
 */
public class TouchRejectScript {
	
	private static System.Collections.ArrayList mNoneTouchArea;
	
	
	public TouchRejectScript () {
		// Only the first construction allocates the list, so later instances see rectangles added
		// through earlier ones.
		if(mNoneTouchArea == null){
			mNoneTouchArea = new System.Collections.ArrayList();
		}
	}
	
	public System.Collections.ArrayList noneTouchRects {
		get{ return mNoneTouchArea; }
	}
	
	public bool touchInteraction {
		get{ return mTouchInteraction; }
	}
	
	public bool TouchRejectCheckFromTouchPosition(Vector2 vector){
		bool answer = false;
		
		float tx = vector.x;
		float ty = vector.y;
		
		foreach(Rect rect in mNoneTouchArea) {
			float txMArea = rect.x;		// 左端
			float txPArea = rect.x + rect.width;	// 右端
			float tyMArea = rect.y;			// 下段
			float tyPArea = rect.y + rect.height;// 上段
			
			// Strict comparisons leave the edges out, and the loop keeps going after a hit. An
			// empty list yields false, and a non-Rect item makes the foreach cast throw.
			if((tx > txMArea && tx < txPArea) && (ty > tyMArea && ty < tyPArea)){
				answer = true;
			}
		}
		
		return answer;
	}
	
	/// <summary>
	/// This shared flag is written by TouchInteractionScript and read through touchInteraction.
	/// </summary>
	public static bool mTouchInteraction = true;
}
