/*
 * Keeps this object on Target's position every frame. It turns on all renderers under this object
 * only while the tracker shows a marker and reports this ContentID as found. Unlike the effect
 * scripts, it starts no particles or sound.
 */
using UnityEngine;

public class Particle_Position : MonoBehaviour {

    public GameObject Target;//子のTargetを格納する変数
    ObdatraCheckMarkerScript checkMarkerScript;
    public int ContentID;
    void Start () {
        checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.position = Target.transform.position;
        if (checkMarkerScript.IsShowing()&& checkMarkerScript.GetFoundContentID(ContentID))
        {
            SetRenderControl(true);
        }
        else
        {
            SetRenderControl(false);
        }
    }

    void SetRenderControl(bool flag)
    {
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = flag;
        }
    }
}
