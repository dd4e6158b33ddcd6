/*
 * Plays a particle-and-sound effect while the tracker shows a marker, the selected target's
 * Animation is playing the "touch" clip, and the marker checker's scriptNum is 3. Start gathers
 * every object tagged Target1 and the GUI and tracker scripts, then hides the renderers and
 * silences the particles and audio. Each Update selects the target whose ContentIDScript matches
 * the help script's ContentID and tests it. It then hands a flag to RenderControl, which drives
 * SetRenderControl, the particle systems and the AudioSource. isPlay carries over between frames,
 * so playback starts once each time the effect becomes visible.
 */
using UnityEngine;
using Vuforia;

public class PTC_RapunzelTouch : MonoBehaviour
{

    private GameObject Target;//子のTargetを格納する変数
    private GameObject[] Targets;
    private ContentIDScript script_ContentId;
    ObdatraHelp_ExitScript script_Help;
    ObdatraBasebuttonScript script_Base;
    ObdatraCheckMarkerScript script_Marker;

    private ParticleSystem[] particleSystems;//パーティクルを取得
    // Use this for initialization
    bool isPlay;
    void Start()
    {
        // Collected once in Start; objects tagged later are not part of the per-frame search.
        Targets = GameObject.FindGameObjectsWithTag("Target1");
        script_Help = GameObject.FindGameObjectWithTag("GUI_event").GetComponent<ObdatraHelp_ExitScript>();
        script_Base = GameObject.FindGameObjectWithTag("GUI_base").GetComponent<ObdatraBasebuttonScript>();
        script_Marker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();//マーカーが写っているかどうか取得

        // Hidden at once, so nothing is drawn before the first Update decides.
        SetRenderControl(false);
        particleSystems = GetComponentsInChildren<ParticleSystem>();//パーティクルを取得
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (particleSystem != null && particleSystem.isStopped == false)
            {
                particleSystem.Stop();
                particleSystem.Clear();
            }
        }
        // With looping off, the clip plays once for each start in RenderControl and does not
        // repeat while the effect stays visible.
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            // When several targets match, the last one wins. When none match, Target keeps its
            // previous value, which is null until a first match, and the effect stays hidden.
            script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
            // The help script's ContentID is read again on every frame, so a change there switches
            // Target on the next frame.
            if (script_Help.ContentID == script_ContentId.ContentID)
            {
                Target = Targets[i];
            }
        }

        if (script_Marker.IsShowing() && Target != null && Target.transform.GetComponent<Animation>().IsPlaying("touch"))    //マーカーが表示されていて
        {
            // When the outer test passes but scriptNum is not 3, neither branch runs, and the
            // renderers, particles and audio keep the state the previous frame left. For example,
            // scriptNum 2 right after a visible frame leaves the effect showing.
            if (script_Marker.scriptNum == 3)
            {
                RenderControl(true);
            }
        }
        else
        {
            RenderControl(false);
        }
    }

    void RenderControl(bool flag)
    {
        if (flag)
        {
            SetRenderControl(true);//フラグがtrueだったら描画

            foreach (ParticleSystem particleSystem in particleSystems)
            {
                // Trace: on the first visible frame, isPlay is false, so each stopped system
                // plays. On the next visible frame, isPlay is true and nothing plays. A hidden
                // frame resets isPlay, so the next visible frame plays again.
                if (particleSystem != null && particleSystem.isPlaying == false && isPlay == false)//パーティクルが止まっていて
                {

                    particleSystem.Play();//パーティクル再生
                    if (!GetComponent<AudioSource>().isPlaying)//オーディオソースが流れていなかったら
                    {
                        GetComponent<AudioSource>().Play();//オーディオソース再生
                    }

                }
            }
            isPlay = true;

        }
        else//フラグがfalseだったら
        {
            SetRenderControl(false);
            foreach (ParticleSystem particleSystem in particleSystems)
            {
                if (particleSystem != null && particleSystem.isStopped == false)//パーティクルが再生されていて
                {
                    particleSystem.Stop();//パーティクル停止
                    particleSystem.Clear();//パーティクル削除
                }
            }
            // The sound stops with the effect, even when every system had already finished.
            if (GetComponent<AudioSource>().isPlaying)//オーディオソースが流れていたら
            {
                GetComponent<AudioSource>().Stop();//オーディオソース停止
            }
            isPlay = false;



        }

    }

    void SetRenderControl(bool flag)
    {
        // Renderers are looked up on every call. Disabled renderer components are still returned,
        // so they can be turned back on.
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = flag;
        }
    }
}
