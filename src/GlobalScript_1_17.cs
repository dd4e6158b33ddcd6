using UnityEngine;

public class GlobalScript_1_17 : MonoBehaviour
{
    //Variable
	public int PlayIndex; //再生開始変数
	public int SubPlayIndex; //補助再生変数
	public bool PlayStart; //スタートフラグ
	
	//Object
	private Object[] audioClips; //audioClipsの要素

	public int ContentID; //0:ドイツ語 1:英会話B
	public string audio_path; //音データパス

	private AnimationState state;

	/// <summary>
	/// Assigned only in ValueInit. A missing "TargetNum" key reads as 0, which never equals 7, so
	/// the model stays hidden.
	/// </summary>
	public int targetNum;
	
    //Animation
	private readonly string ANI_WAIT	    = "wait";
	/// <summary>
	/// Holds the same name as ANI_WAIT, so the ClampForever mode set through ANI_WAIT applies to
	/// this playback.
	/// </summary>
	private readonly string ANI_WAIT_1	  = "wait";

	private enum PlayIndexPart {//アニメーション開始Index
		PLAY_INDEX_WAIT	    = 0   
	}

	void Start ()
	{
		ValueInit();
	}

	private void ValueInit()
	{
		//ターゲットナンバーを取得
		targetNum = PlayerPrefs.GetInt("TargetNum");

		SetRenderControl(false);

		//値を初期化
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		
		//アニメーションプレイ設定
		SetAnimationPlayMode();
		
		//オーディオデータをロード
		GetAudioClips();

		//アニメーション状態を取得
		state = this.GetComponent<Animation>()[ANI_WAIT];
	}

	//アニメーションプレイ設定
	private void SetAnimationPlayMode()
	{
		//シーン開始時にアニメーション終了時点で固定
		this.transform.GetComponent<Animation>()[ANI_WAIT].wrapMode = WrapMode.ClampForever;
		//シーン開始時に再生を停止
		this.transform.GetComponent<Animation>().Stop();
	}

	//オーディオデータをロード
	private void GetAudioClips()
	{
		//リソースをロード
		audioClips = Resources.LoadAll(audio_path);
		//Unity画面上のAnimationがオーディオに使われないようにする
		this.transform.GetComponent<AudioSource>().Stop();
		//キャラクターの鳴き声アニメーションを常時ループ
		this.transform.parent.GetComponent<AudioSource>().loop = true;
		//キャラクターの鳴き声を一旦停止する
		this.transform.parent.GetComponent<AudioSource>().Stop();
	}

	//更新
	void Update ()
	{
		if(targetNum == 7)
		{
			if (!this.transform.parent.GetComponent<AudioSource>().isPlaying) { this.transform.parent.GetComponent<AudioSource>().Play(); }

			SetRenderControl(true);

			//再生開始
			switch(PlayIndex)
			{
			//待機
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				
				//アニメーション開始フラグ
				if(!PlayStart){
					
					PlayStart = true;
					state = this.GetComponent<Animation>()[ANI_WAIT_1];
					this.transform.GetComponent<Animation>().Play(ANI_WAIT_1);
					
				}//待機中にオーディオを再生
				// The clamped animation holds its last frame and still reports IsPlaying, so this
				// restarts the audio whenever it has stopped. Once looping, the clip keeps running
				// and this block is skipped.
				if (!this.transform.GetComponent<AudioSource>().isPlaying && this.transform.GetComponent<Animation>().IsPlaying(ANI_WAIT_1))
				{//オーディオが停止していたらループ再生する
					this.transform.GetComponent<AudioSource>().loop = true;
					// audio_path must load at least two assets, with element 1 an AudioClip;
					// otherwise the index or cast throws.
					this.transform.GetComponent<AudioSource>().clip = (AudioClip)audioClips[1];
					this.transform.GetComponent<AudioSource>().Play();
				}
				break;
				
			default:
				break;
			}
		}
		else
		{
			//初期化
			SetRenderControl(false);
			// Runs on every frame the number differs, keeping the model hidden and PlayStart false
			// so a later match replays from the start.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			SubPlayIndex = 0;
			PlayStart = false;
			this.transform.GetComponent<Animation>().Stop();
			this.transform.GetComponent<AudioSource>().Stop();
		}
	}

		//部品のレンダリング制御
	private void SetRenderControl(bool flag)
	{
		//ローカル変数
		Renderer[] renderers;
		Collider[] colliders;

		//配下のレンダラコンポーネント取得
		renderers = this.transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer component in renderers)
		{
			//レンダリングを操作
			component.enabled = flag;
		}

		//配下のコライダコンポーネント取得
		colliders = GetComponentsInChildren<Collider>();
		foreach(Collider component in colliders)
		{
			//コライダを操作
			component.enabled = flag;
		}
	}
}
