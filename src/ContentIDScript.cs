using UnityEngine;

/// <summary>
/// Names the page (card) a content object belongs to; set in the scene.
/// </summary>
public class ContentIDScript : MonoBehaviour {

	public int ContentID;
}
