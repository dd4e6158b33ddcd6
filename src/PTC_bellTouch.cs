/*
 * Plays a particle-and-sound effect while the tracker shows a marker, the selected target's
 * Animation is playing "touch", and the marker checker's scriptNum is 2. Start finds every
 * Target1-tagged object and the GUI and tracker scripts, then hides the renderers and silences the
 * particles and audio. Each Update chooses the target whose ContentIDScript matches the help
 * script's ContentID and tests it. It then passes a flag to RenderControl, which drives
 * SetRenderControl, the particle systems and the AudioSource. isPlay links frames, so playback
 * starts once each time the effect becomes visible.
 */
using UnityEngine;
using Vuforia;

public class PTC_bellTouch : MonoBehaviour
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
        // Gathered only once; objects tagged after Start are never searched.
        Targets = GameObject.FindGameObjectsWithTag("Target1");
        script_Help = GameObject.FindGameObjectWithTag("GUI_event").GetComponent<ObdatraHelp_ExitScript>();
        script_Base = GameObject.FindGameObjectWithTag("GUI_base").GetComponent<ObdatraBasebuttonScript>();
        script_Marker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();//マーカーが写っているかどうか取得

        // Hidden immediately, so nothing shows before the first Update runs its test.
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
        // Non-looping, so each start from RenderControl plays the clip a single time.
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Stop();
    }

    void Update()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            // When several targets match, the last match wins. When none match, the previous
            // Target is kept, which is null before any match, and the effect stays hidden.
            script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
            // The help script's ContentID is reread on each frame, so changing it moves Target on
            // the next frame.
            if (script_Help.ContentID == script_ContentId.ContentID)
            {
                Target = Targets[i];
            }
        }

        if (script_Marker.IsShowing() && Target != null && Target.transform.GetComponent<Animation>().IsPlaying("touch"))    //マーカーが表示されていて
        {
            // If the outer test passes but scriptNum is not 2, no branch runs and the previous
            // frame's state remains. For example, scriptNum 3 after a visible frame keeps this
            // effect showing.
            if (script_Marker.scriptNum == 2)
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
                // Trace: on the first visible frame, isPlay is false and each stopped system
                // plays. On later visible frames, isPlay is true and nothing replays. A hidden
                // frame clears isPlay, so the next visible frame plays again.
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
        // Looked up on every call; renderers whose component is disabled are still found and
        // switched.
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = flag;
        }
    }
}
