using UnityEngine;

/// <summary>
/// The Dino pack's tracker check: the same rules as ObdatraCheckMarkerScript, for ten pages.
/// </summary>
public class CheckMarkerScript : ObdatraCheckMarkerScript
{
	void Awake ()
	{
		maxContents = 10;
		bStart = new bool[10];
	}
}
