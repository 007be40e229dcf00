/*
 * Runs the home room scene and exposes its camera, touch, character and adventure components to
 * the menu parts. It also coordinates the character placement step. A part calls
 * StartInitializeCharacter with a callback, which starts the arrangement and the character
 * manager. EndInitializeCharacter then runs that callback once and stops the loading displays.
 * Pool tags created in Awake are despawned again in EndCallBack when the scene ends.
 */
using UnityEngine;
using System;

// マイルーム上での処理
public class HomeMain : MenuMainBase {

	//==========================================================================
	// 別クラス参照部分
	//==========================================================================
	[SerializeField] private MenuStateController menu_state_controller_;
	[SerializeField] private MapTouchSystemManager touch_system_;
	[SerializeField] private HomeRoomCamera home_room_camera_;
	[SerializeField] private HomeCharacterArrangement character_arrangement_;
	[SerializeField] private HomeCharacterManager home_character_manager_;
	[SerializeField] private HomeAdvMain adventure_main_;
	[SerializeField] private CaptureTexture capture_texture_;
    [SerializeField] private LookatTargetViewMode view_control_;

	public HomeCharacterManager home_character_manager { get { return home_character_manager_; } }
	public LookatTargetViewMode view_control { get { return view_control_; } }
	public MenuStateController menu_state_controller { get { return menu_state_controller_; } }
	public MapTouchSystemManager touch_system { get { return touch_system_; } }
	public HomeAdvMain adventure_main { get { return adventure_main_; } }
	public HomeCharacterArrangement character_arrangement { get { return character_arrangement_; } }
	public HomeRoomCamera home_room_camera { get { return home_room_camera_; } }

    //演出終了フラグ
    private bool end_initialize_ = false;

    /// <summary>
    /// Set from outside through SetHomeUIManager; it stays null until a UI manager registers
    /// itself.
    /// </summary>
    public HomeUIManager home_ui_manager { get; private set; }

    // キャラクター配置終了時にコールされるデリゲート
    public delegate void CharacterArrangementEnd();

	// キャラクター配置終了時にコールされるデリゲート実体
	private CharacterArrangementEnd arrangement_end_ = null;

    protected override void Awake() 
    {
        GameSystem game_system = GameSystem.instance;

        // These tags are created before base.Awake runs and are despawned by the same names in
        // EndCallBack.
        game_system.pool_system.CreateTag("Adventure");
        game_system.pool_system.CreateTag("Shop");

        base.Awake();
    }

    //==========================================================================
    // 開始処理
    //==========================================================================
    protected override void Start()
    {
        // Entering the home scene resets the button state, the shop kind, speedrun mode and auto
        // play before the base start runs.
        GameSystem.instance.button_system.state = ButtonState.Normal;
        //データ初期化
        GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Shop;
        GameSystem.instance.data_system.speedrun_system.is_speedrun = false;         
        GameSystem.instance.data_system.user_param.play_auto = false;

        base.Start();
    }

    //==========================================================================
	// キャラクター配置の開始
	// param:コールバック
	//==========================================================================
	public void StartInitializeCharacter(CharacterArrangementEnd callback) {
		// The callback is stored before placement begins because EndInitializeCharacter invokes it
		// later without a null check. This method must therefore be called first.
		arrangement_end_ = callback;

        // 配置開始
		character_arrangement_.Initialization(this);
        home_character_manager_.Initialization(this);
	}

    //==========================================================================
	// キャラクター配置の終了
	//==========================================================================
    public void EndInitializeCharacter()
    {
        // end_initialize_ lets the body run only on the first call; any later call returns at
        // once, so the stored callback fires a single time.
        if(end_initialize_ == false)
        {
            end_initialize_ = true;
        }
        else
        {
            return;
        }
        // 登録された終了デリゲート実行
        arrangement_end_();

        LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;
        // The loading tips are stopped directly, while the member loading display is only flagged
        // to stop.
        if(loading_tips_ctrl.is_play)
        {
            loading_tips_ctrl.stop();
        }

        LoadingMemberCtrl loading_member_ctrl = GameSystem.instance.loading_member_ctrl;
        if(loading_member_ctrl.is_play)
        {
            loading_member_ctrl.is_stop = true;
        }
    }

    //==========================================================================
	// このSCENEが終了するときの処理
	//==========================================================================
	protected override void EndCallBack() 
    {
        // The base end handling runs first, then the texture capture stops and the pooled objects
        // are released.
        base.EndCallBack();
		// cubemapの使えるテクスチャを作るのを止める
		capture_texture_.end();

		// クラスルームの解放
		character_arrangement_.ClassRoomDespawn();

		// メニューオブジェクトの解放
		GameSystem.instance.pool_system.DespawnAll("Menu");
        // These two despawns match the tags created in Awake. "Menu" is not created in this class.
        GameSystem.instance.pool_system.DespawnAll("Adventure");
        GameSystem.instance.pool_system.DespawnAll("Shop");
	}

    //==========================================================================
    // HomeUIManagerのセット
    //==========================================================================
    public void SetHomeUIManager(HomeUIManager ui_manager)
    {
        home_ui_manager = ui_manager;
    }

    //==========================================================================
	// 通信終了待ちのコールバック処理
	// param:コールバックのデリゲート
	//==========================================================================
	public void SetBadgeData(System.Action call_back) {
		// The callback runs immediately and synchronously; nothing is requested or awaited here.
		call_back();
	}
}
