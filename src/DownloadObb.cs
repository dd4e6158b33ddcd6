/*
 * Makes the app wait for an Android expansion (OBB) file before leaving this scene. A coroutine
 * first copies two Vuforia data files from streaming assets into persistent storage and then sets
 * datfileCopy. OnGUI then asks GooglePlayDownloader for the main OBB path. If the path is found,
 * OnGUI starts loadLevel; if not, it shows a yes/no popup that requests the download. The boolean
 * fields are the only link between OnGUI and the coroutines, so the order in which they are set
 * decides what runs next.
 */
using UnityEngine;
using System.Collections;

public class DownloadObb : MonoBehaviour {

	// UI Content
	public Texture2D introImage;
	Rect introImageRect;
	GUIStyle introImageStyle;
	
	/// <summary>
	/// Expansion directory, assigned in OnGUI before either polling coroutine starts, because both
	/// pass it to GetMainOBBPath.
	/// </summary>
	string expPath;
	bool alreadyLogged = false;
	bool downloadStarted = false;
	bool downloadEnd = false;
	bool datfileCopy = false;
	bool showObbPopup = false;
	bool datfileStart = false;
	bool loadLevelStart = false;
	/// <summary>
	/// Set by OBBDownloadCheck as soon as it starts; it keeps the popup from reappearing and lets
	/// the bottom of OnGUI restart the copy.
	/// </summary>
	bool OBBDownloadStart = false;
	
	string nextScene = "MainSelect";
	bool isPlayIntro = true;
	
	//External Obb Popup
	public Texture2D popupTexture;
	public Texture2D yesNTexture;
	public Texture2D yesFTexture;
	public Texture2D noNTexture;
	public Texture2D noFTexture;
	public Texture2D bgTexture;
	
	GUIStyle popupStyle;
	GUIStyle yesStyle;
	GUIStyle noStyle;
	GUIStyle bgStyle;
	
	Rect popupRect;
	Rect yesRect;
	Rect noRect;
	Rect bgRect;
	
	void Start () {
		introImageStyle = new GUIStyle();
		introImageStyle.alignment = TextAnchor.MiddleCenter;
		introImageStyle.normal.background = introImage;
	
		introImageRect = new Rect(0,0,Screen.width,Screen.height);

		StartCoroutine(ExtractObbDatasets());

		popupStyle = new GUIStyle();
		popupStyle.alignment = TextAnchor.MiddleCenter;
		popupStyle.normal.background = popupTexture;
		
		yesStyle = new GUIStyle();
		yesStyle.alignment = TextAnchor.MiddleCenter;
		yesStyle.normal.background = yesNTexture;
		yesStyle.active.background = yesFTexture;
		
		noStyle = new GUIStyle();
		noStyle.alignment = TextAnchor.MiddleCenter;
		noStyle.normal.background = noNTexture;
		noStyle.active.background = noFTexture;
		
		bgStyle = new GUIStyle();
		bgStyle.alignment = TextAnchor.MiddleCenter;
		bgStyle.normal.background = bgTexture;
		
		// Both popup sides scale from screen width, so its aspect stays fixed: on a 1000x600
		// screen it is 378 by 431.2, centered at x 311, y 84.4.
		float width = Screen.width * 0.378f;
		float height = Screen.width * 0.4312f;
		
		float x = (Screen.width - width)/2f;
		float y = (Screen.height - height)/2f;
		popupRect = new Rect(x,y,width,height);
		
		
		// Both buttons take the yes texture's pixel size and sit 10 pixels inside the popup's
		// bottom corners, no on the left and yes on the right.
		width = yesNTexture.width;
		height = yesNTexture.height;
		
		x = popupRect.x + 10;
		y = popupRect.y + popupRect.height - height - 10;
		noRect = new Rect(x,y,width,height);
		
		x = popupRect.x + popupRect.width - width - 10;
		yesRect = new Rect(x,y,width,height);
		
		width = Screen.width;
		height = Screen.height;
		
		x = 0;
		y = 0;
		bgRect = new Rect(x,y,width,height);
		
	}

	void OnGUI () {
		GUI.Label (introImageRect, string.Empty, introImageStyle);
	
		if (datfileCopy == true)
		{
			// Off Android this returns early, so the rest of OnGUI is skipped, including the
			// restart of the copy at the bottom.
			if (!GooglePlayDownloader.RunningOnAndroid ())
			{
				GUI.Label (new Rect (10, 10, Screen.width-10, 20), "Use GooglePlayDownloader only on Android device!");
				return;
			}
	
			expPath = GooglePlayDownloader.GetExpansionFilePath ();
			if (expPath == null)
			{
				GUI.Label (new Rect (10, 10, Screen.width-10, 20), "External storage is not available!");
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
				if (alreadyLogged == false)
				{
					alreadyLogged = true;
					Debug.Log ("expPath = " + expPath);
					Debug.Log ("Main = " + mainPath);
					// Logs the OBB path relative to the expansion directory by cutting off the
					// expPath prefix.
					Debug.Log ("Main = " + (mainPath != null ? mainPath.Substring(expPath.Length) : mainPath));
					if (mainPath != null)
					{
						StartCoroutine(loadLevel ());
					}
				}
	
				if (mainPath == null && OBBDownloadStart == false) 
				{
					showObbPopup = true;
				}		
			}

			// loadLevel sets loadLevelStart before its first yield, so although OnGUI runs many
			// times, only one loadLevel is started here.
			if (datfileStart == true && loadLevelStart == false) {
				StartCoroutine(loadLevel());
			}
			else if (isPlayIntro == true && downloadEnd == true) {
				if(loadLevelStart == true) {
					Application.LoadLevel(nextScene);
				}
			}
	
			if((isPlayIntro == true) && (showObbPopup == true))
			{
				GUI.Label(bgRect, string.Empty, bgStyle);
				GUI.Label(popupRect, string.Empty, popupStyle);
				
				//No
				if(GUI.Button(noRect, string.Empty, noStyle))
				{	
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
	
				//Yes
				if(GUI.Button(yesRect, string.Empty, yesStyle))
				{	
					showObbPopup = false;
					// OBBDownloadCheck polls for the file; once it exists it clears datfileCopy,
					// which sends control back through the copy and then into loadLevel.
					GooglePlayDownloader.FetchOBB();
					StartCoroutine (OBBDownloadCheck ());
				}
			}
	
		}
		
		if(datfileStart == true && datfileCopy == false && OBBDownloadStart == true) {
			StartCoroutine(ExtractObbDatasets());
		}
	}
	
	protected IEnumerator loadLevel() {
	
		loadLevelStart = true;
		string mainPath;
		do {
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			Debug.Log("waiting mainPath = " + mainPath);
		} while (mainPath == null);
		if (downloadStarted == false)
		{
	
			downloadStarted = true;
			
			string uri = "file://" + mainPath;
			Debug.Log("downloading = " + uri);
			
			WWW www = WWW.LoadFromCacheOrDownload (uri, 0);
			
			yield return www;
			
			if(www.error != null) {
				Debug.Log("wwww error = " + www.error);
			} else {
				if(isPlayIntro == true) {
					Application.LoadLevel(nextScene);
				} else {
					downloadEnd = true;
				}
			}
		}
	}
	
	protected IEnumerator OBBDownloadCheck() {
	
		OBBDownloadStart = true;
		string mainPath;
		do {
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			Debug.Log("waiting mainPath = " + mainPath);
		} while (mainPath == null);
		
		datfileStart = true;
		datfileCopy = false;
	}
	
	/// <summary>
	/// Each file is read from streaming assets with WWW, since on Android that folder lies inside
	/// the APK where System.IO cannot reach it.
	/// </summary>
	IEnumerator ExtractObbDatasets()
	{		
		string[] filesInOBB = new string[] {
			"iFunSand.dat",
			"iFunSand.xml",
		};
		
		foreach (string filename in filesInOBB) {

			string uri = Application.streamingAssetsPath + "/Vuforia/" + filename;

			string outputFilePath = Application.persistentDataPath + "/Vuforia/" + filename;

    		Debug.Log ("Application.streamingAssetsPath = " + Application.streamingAssetsPath);

			if(!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(outputFilePath)))
			{
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(outputFilePath));
			}

			WWW www;
			www = new WWW(uri);
			yield return www;

			Save (www, outputFilePath);
			yield return new WaitForEndOfFrame();
		}
		datfileCopy = true;
	}
	
	/// <summary>
	/// WriteAllBytes replaces any earlier copy; the existence check afterwards only decides which
	/// message is logged.
	/// </summary>
	void Save(WWW www, string outputPath) 
	{
	    System.IO.File.WriteAllBytes(outputPath, www.bytes);
	
	    if (System.IO.File.Exists(outputPath)) 
	    {
	        Debug.Log("File successfully saved at: " + outputPath);
	    }
	    
	    else 
	    {
	        Debug.Log("Failure!! - File does not exist at: " + outputPath);
	    }
	}
}
