/*
 * Shows a particle-and-sound effect that follows Target while the tracker reports a marker,
 * reports this component's ContentID as found, and Target's Animation is playing the "enter" clip;
 * otherwise the effect is hidden. Start caches the marker checker and the particle systems and
 * stops them. Each Update copies Target's position, then passes one flag to RenderControl.
 * RenderControl switches the renderers through SetRenderControl and starts or stops the particles
 * and the AudioSource, using isPlay to remember what happened on earlier frames.
 */
using UnityEngine;

public class PTC_Rapunzel : MonoBehaviour
{
    public GameObject Target;//子のTargetを格納する変数
    public int ContentID;

    /// <summary>
    /// True from the first visible frame until the next hidden one. While it is true, no system is
    /// restarted, so a system that finishes while still visible stays finished until the effect has
    /// been hidden once.
    /// </summary>
    bool isPlay;
    private ParticleSystem[] particleSystems;//パーティクルを取得
    ObdatraCheckMarkerScript checkMarkerScript;
    // Use this for initialization
    void Start()
    {
        checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();//マーカーが写っているかどうか取得
        // GetComponentsInChildren also returns a system on this object itself; every later
        // RenderControl call reuses this array.
        particleSystems = GetComponentsInChildren<ParticleSystem>();//パーティクルを取得
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (particleSystem != null && particleSystem.isStopped == false)
            {
                particleSystem.Stop();
                particleSystem.Clear();
            }
        }

    }

    void Update()
    {
        // The position is copied even on hidden frames, so the effect is already in place on the
        // frame it appears.
        this.transform.position = Target.transform.position;

        if (checkMarkerScript.IsShowing() && checkMarkerScript.GetFoundContentID(ContentID)
            && Target.transform.GetComponent<Animation>().IsPlaying("enter"))//エフェクトコントロールスクリプトのIsShowingメソッドを使って子の表示
        {
            RenderControl(true);
        }
        else
        {
            RenderControl(false);
        }
    }

    //オブジェクト表示/非表示コントローラ
    void RenderControl(bool flag)
    {


        if (flag)
        {
            SetRenderControl(true);//フラグがtrueだったら描画

            foreach (ParticleSystem particleSystem in particleSystems)
            {
                // Trace: on visible frame 1, isPlay is false, so each stopped system plays. On
                // visible frame 2, isPlay is true and nothing plays. A hidden frame resets isPlay,
                // so the next visible frame plays again.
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
        // The lookup runs on every call, which is every frame. Disabled renderer components are
        // still returned, so they can be switched back on.
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = flag;
        }
    }
}
