/*
 * Plays battle UI animations and the win and lose result sequences. BattleAnimePlay instantiates
 * the animator for a kind on first use, caches it in animators, activates it and makes it
 * play_animator_. PlayLeftTime reads play_animator_, and BattleAnimeClose hides and clears it.
 * PlayResultWin and PlayResultLose start coroutines that show a result prefab, switch the BGM,
 * wait three seconds, call the fade and destroy the prefab. They then set is_result_win_end or
 * is_result_lose_end for callers that poll them.
 */
using UnityEngine;
using System.Collections;

public class BattleAnimeControl : BattleUIBase
{
	[System.Serializable]
	public enum AnimeKind
	{
		BattleStart = 0,
		KizunaDrive,
	}

	/*
		プレハブの要素
		@BattleStart	 バトル開始
		@KizunaDrive	 絆開放
	*/
	[SerializeField] private GameObject battle_start_anime_prefab_;
	[SerializeField] private GameObject battle_result_win_prefab_;   
	[SerializeField] private GameObject battle_result_lose_prefab_;  
	[SerializeField] private AlphaAnimation fade_;

	private  Animator play_animator_;
	private bool is_result_win_end_ = false;
	private bool is_result_lose_end_ = false;

	/// <summary>
	/// Cache indexed by AnimeKind; only the BattleStart slot is filled by BattleAnimePlay.
	/// </summary>
	private Animator[] animators = new Animator[4];
	public bool is_result_win_end{
		get {return is_result_win_end_;}
	}

	public bool is_result_lose_end{
		get {return is_result_lose_end_;}
	}

	/// <summary>
	/// Returns -1 before any BattleAnimePlay or after BattleAnimeClose, when no animator is active.
	/// </summary>
	public float PlayLeftTime {
		get {
			return play_animator_ != null ? GetPlayLeftTime() : -1;
		}
	}

	public void FadeIn(){
		fade_.reset();
		fade_.reverse();
	}

	public void FadeOut(){
		fade_.reset();
		fade_.play();
	}
	
	public void BattleAnimePlay( AnimeKind kind_ )
	{
		play_animator_ = null;
		// Built once and reused; playing the same kind again only reactivates the cached object.
		if (!animators[(int)kind_]) {
			// 未初期化のものは初期化
			switch(kind_) {
			case AnimeKind.BattleStart:
				// アニメーション再生用のゲームオブジェクトを初期化
				animators [(int)kind_] = (Instantiate (battle_start_anime_prefab_) as GameObject).GetComponent<Animator>();

				// 親子構造定義
				Transform t = animators[(int)kind_].transform;
				// Parented under this control at unit scale and zero local offset.
				t.parent = this.transform;
				t.localScale = Vector3.one;
				t.localPosition = Vector3.zero;
				
				break;
			default:
				break;
			}
		}
		play_animator_ = animators [(int)kind_];
		
		// ゲームオブジェクトのアクティブ化
		play_animator_.gameObject.SetActive( true );
	}

	// アニメーションの再生残り秒数を取得する @param timeLeft 残り/全体
	private float GetPlayLeftTime( bool timeLeft = true ) {
        // 実際に再生中のアニメーション情報を取得
		AnimatorStateInfo anim_state = play_animator_.GetCurrentAnimatorStateInfo(0);
	    // アニメーションの全体秒数を取得
		float play_time = anim_state.length;
	    // 残り秒数を取得する
	    if( timeLeft ) {
	        // 全体秒数 x 再生位置(0:開始 1:終端) 
			play_time -= anim_state.length * anim_state.normalizedTime;
	    }
		return play_time;
	}
	
	
	/// <summary>
	/// Requires a prior BattleAnimePlay; clearing play_animator_ makes PlayLeftTime return -1
	/// again.
	/// </summary>
	public void BattleAnimeClose()
	{
		// ゲームオブジェクトの非アクティブ化
		play_animator_.gameObject.SetActive( false );
		play_animator_ = null;
	}

	private IEnumerator ResultWinCoroutine()
	{
		GameSystem game_system = GameSystem.instance;

		// Reset first so a caller polling is_result_win_end waits for this run to finish.
		is_result_win_end_ = false;
		
		GameObject obj;
		
		obj = Instantiate(battle_result_win_prefab_) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		// The result prefab is scaled by 450 on every axis.
		obj.transform.localScale = new Vector3(450f, 450f, 450f);
		Animator anime = obj.GetComponent<Animator>();

		anime.enabled = true;
		anime.Play("ui_result_win");

		game_system.sound_ctrl.FadeBGMIn( "bgm", "bgm/", "bgm_result_0001", true, 15.0f );
		game_system.sound_ctrl.PlaySE("se_qu_00_000_61");
		// ゲームオブジェクト削除
		yield return new WaitForSeconds(3);

		Fade.instance.fade_on(Color.white, 0);
		
		anime.enabled = false;
		Destroy(obj);
		obj = null;

		// Set only after the result object has been destroyed.
		is_result_win_end_ = true;
	}

	private IEnumerator ResultLoseCoroutine()
	{
		GameSystem game_system = GameSystem.instance;

		// Reset first so a caller polling is_result_lose_end waits for this run to finish.
		is_result_lose_end_ = false;
		
		GameObject obj;
		
		obj = Instantiate(battle_result_lose_prefab_) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3(450f, 450f, 450f);
		Animator anime = obj.GetComponent<Animator>();

		anime.enabled = true;
		anime.Play("ui_result_lose");

		game_system.sound_ctrl.FadeBGMIn( "bgm", "bgm/", "bgm_gameover_0001", true, 15.0f );

		// ゲームオブジェクト削除
		yield return new WaitForSeconds(3);

		Fade.instance.fade_on(Color.white, 0);
		
		anime.enabled = false;
		Destroy(obj);
		obj = null;

		is_result_lose_end_ = true;
	}

	/// <summary>
	/// Each call starts a new coroutine with its own prefab instance; overlapping calls share the
	/// same end flag.
	/// </summary>
	public void PlayResultWin(){     
		Debug.Log("BattleAnimeControl.PlayResultWin");
		StartCoroutine( ResultWinCoroutine()); 
	}
	
	public void PlayResultLose(){
		Debug.Log("BattleAnimeControl.PlayResultLose");
		StartCoroutine( ResultLoseCoroutine()); 
	}
}
