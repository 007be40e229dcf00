/*
 * Scene controller for the arena menu. At start it sets up the pool tag, BGM, sound effects, input
 * state and fade. Each frame it also counts down, once per second, the combo timer and reload
 * timer held in ArenaSystem. It owns the figure: InitFigure spawns and loads it, and
 * SetFigureActive and SetFigureType drive it. Touches raise a frame counter that changes the
 * expression until it decays. PlayLoadingAnim and StopLoadingAnim pair a fade with locking and
 * unlocking buttons around server requests. When the scene is destroyed, arena battle state is
 * reset unless return_arena was set.
 */
using UnityEngine;

public class ArenaMain : MenuMainBase {
	public const int REWARD_RESULT_PRIZE	= 0;		// 景品切手あり
	public const int REWARD_RESULT_FAILED	= 9;		// 特別景品獲得失敗
	public const int REWARD_RESULT_NONE		= 10;		// メッセージ1
	
	public FigureCtrl figure_ctrl { get; private set; }	// フィギュアコントローラ

	[HideInInspector]
	public bool debug_offline = false;

	[Header("Arena")]
	float timeElapsed;

	private Transform figure_tr_ = null;						//フィギュア情報

	[SerializeField]
	private Transform figure_prefab_  = null;					//フィギュアデフォルトリソース

	[SerializeField]
	private GameObject adv_root_main_ = null;					// アドベンチャーの親

	[SerializeField]
	private GameObject adv_root_sub_ = null;					// アドベンチャーのサブ表示

	[SerializeField]
	private BoxCollider adv_col_ = null;						// アドベンチャーの当たり判定
	
	public MenuFade menu_fade;									// フェードコントローラ

	private ArenaSystem arena_system_;

	private bool navi_touch_ = true;                            // ナビ操作ができるか
	/// <summary>
	/// Counted in frames: each touch adds 30, capped at 300, and Update subtracts one per frame.
	/// </summary>
	private int panic_wait_ = 0;								// なで続けた時のフレーム数

	/// <summary>
	/// When true at destroy time, the battle type, win streak and boss bonus in ArenaSystem are
	/// kept.
	/// </summary>
	private bool return_arena_ = false;

	public bool return_arena{
		get{ return return_arena_;}
		set{return_arena_ = value;}
	}
	//========================================
	// 
	// 継承関数
	// 
	//========================================
	// 起動時に呼ばれる
	protected override void Awake() {
		arena_system_ = GameSystem.instance.data_system.arena_system;
		base.Awake();
	}

	// 開始時に呼ばれる
	protected override void Start() {
		arena_system_ = GameSystem.instance.data_system.arena_system;
		
		GameSystem.instance.pool_system.CreateTag("Arena");

		// プレハブ作成時の関数を作る
		prefab_manager_.SetCallBack(OnPrefabMake);
		
		//BGMを再生
		GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_mission_0001", true, 15.0f);

		//SE系
		GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu");
		
		// タッチ状態を解除にする
		GameSystem.instance.button_system.state = ButtonState.Normal;

		// Cleared on each start, so a value set in an earlier visit does not carry over.
		return_arena_ = false;
		
		//Fadein
		Fade fade = GameSystem.instance.fade;
		
		// Fades in only if no fade is already running.
		if(!fade.is_fade)
		{
			fade.fade_in();
		}

		LoadingTipsCtrl tipsCtrl = GameSystem.instance.loading_tips_ctrl;
		if(tipsCtrl.is_play)
		{
			tipsCtrl.stop();
		}

		base.Start();
	}

	// 終了時に呼ばれる関数
	protected override void EndCallBack() {
		base.EndCallBack();

		// プールを破棄
		GameSystem.instance.pool_system.DespawnAll("Arena");
	}

	// 破棄される時に呼ばれる関数
	protected override void OnDestroy() {
		base.OnDestroy();

		GameSystem.instance.sound_ctrl.SoundDataClear("sound_menu");
		
        // Leaving the arena without this flag drops back to a normal battle type and clears the
        // boss win streak and bonus flag.
        if (!return_arena_){
            GameSystem.instance.data_system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.NORMAL;
            GameSystem.instance.data_system.arena_system.succession_win_count = 0;
            GameSystem.instance.data_system.arena_system.bonus_add_parameter = false;
 		}

		// フィギュア表示用のプールを破棄
		GameSystem.instance.pool_system.DespawnAll("Adventure");

	}

	void Update(){
		timeElapsed += Time.deltaTime ;
		
		// Each tick covers a whole second. A long frame still counts only once, because the
		// leftover time is discarded rather than carried over.
		if(timeElapsed >= 1.0f){
			
			// The combo lasts only while its timer runs; reaching zero clears both values, the
			// same result as ArenaSystem.ClearCombo.
			if(arena_system_.self_data.combo_time > 0){
				arena_system_.self_data.combo_time--;
				
				if(arena_system_.self_data.combo_time <= 0){
					arena_system_.self_data.combo_time = 0;
					arena_system_.self_data.combo = 0;
				}
			}

			// Seconds left until the next reload, taken from the server in ConvGetTopInfoData.
			if(arena_system_.last_reload_time > 0){
				arena_system_.last_reload_time -= 1;
			}
			
			//フレーム計算をリセットする
			timeElapsed = 0.0f ;
		}

		//表情が戻らない場合
		if(panic_wait_ > 0) {
			// Example: three touches set 90, so Fright shows for 90 frames before Delight returns.
			--panic_wait_;
			
			//表情を戻す
			if(panic_wait_ <= 0) {
				
				//表情をもとに戻す
				SetFigureType(FigureModelData.Type.Delight);
				
				//タッチを許可する
				if(adv_col_ != null) SetFigureActive(adv_col_.enabled);

			}
		}

	}

	/// <summary>
	/// フィギュアを作る
	/// </summary>
	public void InitFigure() {

		//フィギュア表示用のタグを作る
		GameSystem.instance.pool_system.CreateTag("Adventure");

		//フィギュアを呼ぶ		
		this.figure_tr_ = GameSystem.instance.pool_system.Spawn("Adventure", this.figure_prefab_,Vector3.zero, Quaternion.identity, this.transform);
		// figure_ctrl stays null until this runs; IsLoadFigure, SetFigureActive and SetFigureType
		// all read it.
		this.figure_ctrl = this.figure_tr_.GetComponent<FigureCtrl>();
		this.figure_ctrl.rootMain = this.adv_root_main_;					// アドベンチャーの親
		this.figure_ctrl.rootSub = this.adv_root_sub_;						// アドベンチャーのサブ表示

		//フィギュアデータを読み込む
		this.figure_ctrl.load("data/figure/","figure_1001");
	}

	/// <summary>
	/// フィギュア読み込み監視
	/// </summary>
	public bool IsLoadFigure() {
		
		//読み込み完了を監視
		return this.figure_ctrl.is_load;
	}

	/// <summary>
	/// フィギュアのアクティブ状態を設定
	/// </summary>
	public void SetFigureActive(bool flag) {

		//メインボタンのタッチ判定を設定
		this.adv_col_.enabled = flag;

		//フィギュアのアクティブ状態を変更
		foreach (FigureModel fm in this.figure_ctrl.figure_model_list) {
			// The touch collider and every figure model share one active flag.
			fm.is_active = flag;
		}
	}

	/// <summary>
	/// フィギュアの表情を設定
	/// </summary>
	public void SetFigureType(FigureModelData.Type type) {
		foreach (FigureModel fm in this.figure_ctrl.figure_model_list) fm.setType((int)type);
	}

	/// <summary>
	/// プレハブ生成時に呼ばれる
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnPrefabMake(GameObject obj) {
	}

	// キャラクター詳細画面
	public void CharacterDetailWindow(){
	}

	public void OnDefault() {
	}

	public void PlayLoadingAnim() {
		// Fade-out plus disabled buttons block input while a request runs; StopLoadingAnim undoes
		// both and enables all buttons.
		menu_fade.fade_out();
		
		//タッチ状態をOffにする
		GameSystem.instance.button_system.state = ButtonState.Off;
	}
	
	public void StopLoadingAnim() {
		menu_fade.fade_in();
		
		//タッチ状態をAllにする
		GameSystem.instance.button_system.state = ButtonState.All;
	}
	
//========================================
//　プライベートメソッド定義
//========================================

	// ナビを操作した時の処理
	private void PushNaviTouch() {

		//ナビ操作が禁止になっている場合は処理しない
		if(!this.navi_touch_) return;

		//怒った表情にする		
		this.panic_wait_ += 30;

		//限界値を超えた場合				
		if(this.panic_wait_ >= 300) {
			// Ten touches reach the 300 cap and switch to Anger; below the cap each touch shows
			// Fright.
			this.SetFigureType(FigureModelData.Type.Anger);
			this.panic_wait_ = 300;
		}
		//怯えた表情にする				
		else this.SetFigureType(FigureModelData.Type.Fright);

	}
	
	/// <summary>
	/// ネームボードのテキストをセットする
	/// </summary>
	public void SetNameBoard(string text_key) {
		prefab_manager_.SetNameBoardNameOnly("NameBoard", text_key);
	}
	
}
