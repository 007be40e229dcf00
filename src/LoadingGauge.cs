/*
 * Shows a download gauge whose fill and percent label follow gauge_rate while a coroutine runs.
 * play shows the body and refreshes it every frame. end asks the loop to stop, after which the
 * body is hidden and is_end becomes true.
 */
using UnityEngine;
using System.Collections;
using tm;

//---------------------------
//ローディングっぽいもの
//---------------------------
public class LoadingGauge : MonoBehaviour {
	[SerializeField] GameObject			body_;				// BODY
	[SerializeField] UISprite			gauge_sprite_;		// ゲージスプライト
	[SerializeField] UILabel			title_;				// タイトル
	[SerializeField] UILabel			message_;			// メッセージ
	[SerializeField] UILabel			percent_;			// パーセント

	bool						is_end_;			// 終了フラグ
	float						gauge_rate_;		// ゲージレート
	bool						play_end_;			// 再生終了要求
	
	//-------------------
	// プロパティ
	//-------------------
	public bool is_end				{ get{ return is_end_; } }
	public float gauge_rate			{ get{ return gauge_rate_; } set{ gauge_rate_ = value; } }
	public UISprite gauge_sprite	{ get{ return gauge_sprite_; } }

    //-------------------
    // 初期化
    //-------------------
    void Awake()
    {
        init();
    }

	public void init(){
		gauge_sprite_.fillAmount	= gauge_rate_;
		title_.text					= "ダウンロード中";
		message_.text				= "通信環境の良い所で実行してください。";
		percent_.text				= ((int)(gauge_rate_*100)) + "%";
	}

	private IEnumerator playCoroutine()
	{
		is_end_		= false;
		play_end_	= false;
		body_.SetActive(true);
		while( true )
		{
			// Out-of-range rates are logged and clamped to 0..1, e.g. 1.2 shows as 100%.
			if( gauge_rate_>1 ){
				Debug.LogError( "LoadingGauge rate error!! "+gauge_rate_ );
				gauge_rate_ = 1;
			}
			if( gauge_rate_<0 ){
				Debug.LogError( "LoadingGauge rate error!! "+gauge_rate_ );
				gauge_rate_ = 0;
			}
			gauge_sprite_.fillAmount	= gauge_rate_;
			// Truncates rather than rounds: 0.456 gives (int)45.6, shown as 45%.
			percent_.text = ((int)(gauge_rate_*100)) + "%";

			if( play_end_ ){ break; }
			yield return null;
		}
		// is_end turns true one frame after the loop sees the end request.
		yield return null;

		body_.SetActive(false);
		is_end_ = true;
	}
	
	public void play()
	{
		StartCoroutine(playCoroutine());
	}

	public void end()
	{
		play_end_ = true;
	}
}
