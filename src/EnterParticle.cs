/*
 * Shows a particle effect and its sound only while a tracked target is showing. Start hides every
 * child renderer and stops all particle systems and audio. Each Update picks, from the objects
 * tagged "Target1", the one whose child content ID equals the help script's ID. It shows the
 * effect while tracking holds and that target's "enter" animation plays. RenderControl switches
 * both states, and isPlay limits particle starts to once per showing.
 */
using UnityEngine;

public class EnterParticle : MonoBehaviour {
	GameObject[] Targets;
	GameObject Target;
	ContentIDScript script_ContentId;
	Help_ExitScript script_Help;
	ParticleSystem[] particleSystems;
	bool isPlay = false;

	// Use this for initialization
	void Start () 
	{
		Targets = GameObject.FindGameObjectsWithTag ("Target1");
		script_Help = GameObject.FindGameObjectWithTag ("GUI_event").GetComponent<Help_ExitScript> ();
		
		//랜터러들 다 꺼줌
		SetRenderControl (false);		
		particleSystems = GetComponentsInChildren<ParticleSystem> ();
		foreach( ParticleSystem particle in particleSystems ){
			if( particle != null && particle.isStopped == false){
				particle.Stop ();
				particle.Clear();
			}
		}
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().Stop ();
	}

	// Update is called once per frame
	void Update () 
	{
		// Every match overwrites Target, so the last matching entry wins; with no match Target
		// keeps its earlier value.
		for (int n = 0; n < Targets.Length; n++) 
		{
			script_ContentId = Targets[n].GetComponentInChildren<ContentIDScript>();
			if(script_Help.ContentID == script_ContentId.ContentID){
				Target = Targets[n];
			}
		}
		// Target is null until some match is found; the effect stays hidden until then.
		if(script_Help.GetTrackerState () && Target != null && Target.transform.GetComponent<Animation>().IsPlaying("enter")){
			RenderControl(true);
		}else{
			RenderControl(false);
		}
	}
	
	void RenderControl(bool flag){
		if( flag ){
			SetRenderControl (true);

			foreach( ParticleSystem particle in particleSystems ){
				// isPlay stays false for the whole first showing frame, so all stopped systems
				// start then; later frames restart nothing until a hide resets the flag.
				if( particle != null && particle.isPlaying == false && isPlay == false){
					particle.Play();
					
					if(!GetComponent<AudioSource>().isPlaying)
						GetComponent<AudioSource>().Play();
				}
			}
			isPlay = true;
		}else{
			
			SetRenderControl (false);
			foreach( ParticleSystem particle in particleSystems ){
				if( particle != null && particle.isStopped == false){
					particle.Stop ();
					particle.Clear();
				}
			}
			// The sound stops with the effect, even when every system had already finished.
			if(GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Stop();
			isPlay = false;
		}
	}
	
	//랜더컨트롤
	void SetRenderControl(bool flag){
		Renderer[] renderers =  GetComponentsInChildren<Renderer>();
		foreach( Renderer renderer in renderers ){
			renderer.enabled = flag;
		}
	}
}
