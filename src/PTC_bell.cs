/*
 * Shows a particle-and-sound effect that follows Target while the tracker reports a marker,
 * reports this ContentID as found, and Target's Animation is playing "enter"; otherwise the effect
 * is hidden. Start caches the marker checker and the particle systems and stops them. Each Update
 * moves this object onto Target, then hands one flag to RenderControl. RenderControl toggles the
 * renderers through SetRenderControl and starts or stops the particles and audio, with isPlay
 * remembering the state of earlier frames.
 */
using UnityEngine;

public class PTC_bell : MonoBehaviour
{
    public GameObject Target;//子のTargetを格納する変数
    public int ContentID;

    /// <summary>
    /// Set on the first visible frame and cleared on a hidden one. While it is set, finished
    /// systems are not replayed.
    /// </summary>
    bool isPlay;
    ParticleSystem[] particleSystems;//パーティクルを取得
    ObdatraCheckMarkerScript checkMarkerScript;
    // Use this for initialization
    void Start()
    {
        checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<ObdatraCheckMarkerScript>();//マーカーが写っているかどうか取得
        // The result includes any system on this object itself and is reused by RenderControl on
        // every frame.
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
        // Copied on every frame, hidden or not, so the effect appears already in position.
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
                // Trace: on visible frame 1, with isPlay false, each stopped system plays. On
                // visible frame 2, with isPlay true, nothing plays. After a hidden frame, the next
                // visible frame plays them again.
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
        // Fetched on each call; disabled renderer components are still returned and can be
        // re-enabled.
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = flag;
        }
    }
}
