/*
 * Builds and wires the controllers for adventure playback in the album scene and holds back the
 * start button until two readiness signals arrive. CreateCtrl spawns background, figure, message,
 * flash, adventure and Lua controllers from prefabs under the "Adventure" pool tag. It parents
 * each one and hands it the scene objects and sibling controllers it needs. StillReady and
 * LuaReady each set one flag, and ReadyCheck enables the start button and all buttons only once
 * both are set. It then clears both flags, so the pair must be signalled again.
 */
using UnityEngine;


public class AlbumAdventureMain : MonoBehaviour
{

	private		bool						still_ready_ = false;			// スチルの準備完了フラグ
	private		bool						lua_ready_ = false;				// Lua実行の準備完了フラグ

	private		SceneState					scene_state_;					// シーン状態
	/// <summary>
	/// Controller instances taken from the pool; CreateCtrl fills each one only while it is still
	/// null.
	/// </summary>
	private		BgCtrl						bg_ctrl_;						// 背景コントローラ
	private		FigureCtrl					figure_ctrl_;					// キャラクターコントローラ
	private		MessageCtrl					message_ctrl_;					// メッセージテキストコントローラ
	private		AdventureCtrl				adventure_ctrl_;				// アドベンチャーコントローラ
	private		AdventureLuaCtrl			adventure_lua_ctrl_;			// アドベンチャーLuaスクリプトコントローラ
	private		FlashEffect					flash_effect_ = null;			// 画面フラッシュ

	/// <summary>
	/// Parent for most spawned controllers, and the object whose AlbumAdventureStateCtrl ReadyCheck
	/// calls.
	/// </summary>
	[SerializeField]
	private		GameObject					state_obj_ = null;				// ステート制御オブジェクト
	[SerializeField]
	private		BgCtrl						prefab_bg_ctrl_ = null;			// 背景コントローラプレハブ
	[SerializeField]
	private		FigureCtrl					prefab_figure_ctrl_ = null;		// キャラクターコントローラプレハブ
	[SerializeField]
	private		MessageCtrl					prefab_message_ctrl_ = null;	// メッセージテキストコントローラプレハブ
	[SerializeField]
	private		AdventureCtrl				prefab_adventure_ctrl_ = null;	// アドベンチャーコントローラプレハブ
	[SerializeField]
	private		AdventureLuaCtrl			prefab_adventure_lua_ctrl_ = null;	// アドベンチャーLuaスクリプトコントローラプレハブ
	[SerializeField]
	private		FlashEffect					prefab_flash_effect_ = null;	// 画面フラッシュプレハブ

	[SerializeField]
	private		GameObject					camera_main_ = null;			// メインカメラ
	[SerializeField]
	private		GameObject					camera_sub_ = null;				// サブカメラ
	[SerializeField]
	private		CameraViewport				camera_viewport_ = null;		// カメラビューポートサイズ

	/// <summary>
	/// The three top anchors go to both the message and adventure controllers; UIBottom_ also
	/// parents the flash effect.
	/// </summary>
	[SerializeField]
	private		GameObject					UITop_ = null;					// スチルUIのトップ
	[SerializeField]
	private		GameObject					UITopRight_ = null;				// スチルUIのトップ右
	[SerializeField]
	private		GameObject					UITopLeft_ = null;				// スチルUIのトップ左
	[SerializeField]
	private		GameObject					UICenter_ = null;				// スチルUIのセンター
	[SerializeField]
	private		GameObject					UIBottom_ = null;				// スチルUIのボトム
	[SerializeField]
	private		GameObject					UIBottomCenter_ = null;			// スチルUIのボトムセンター

	/// <summary>
	/// Passed to both the background and the figure controllers.
	/// </summary>
	[SerializeField]
	private		GameObject					rootMain_ = null;				// ビューポート親背景差分1
	[SerializeField]
	private		GameObject					rootSub_ = null;				// ビューポート親背景差分2

	// プロパティ
	public		SceneState					scene_state { get{ return this.scene_state_; }	set{ this.scene_state_ = value; }}	
	/// <summary>
	/// These read-only accessors stay null until CreateCtrl runs; only scene_state can also be set
	/// from outside.
	/// </summary>
	public		AdventureCtrl				adventure_ctrl	{ get{ return this.adventure_ctrl_; } }
	public		AdventureLuaCtrl			adventure_lua_ctrl	{ get{ return this.adventure_lua_ctrl_; } }
	public		MessageCtrl					message_ctrl	{ get{ return this.message_ctrl_; } }
	public		FlashEffect					flash_effect	{ get{ return this.flash_effect_; } }

	public		BgCtrl						bg_ctrl	{ get{ return this.bg_ctrl_; } }
	public		FigureCtrl					figure_ctrl	{ get{ return this.figure_ctrl_; } }

	/// <summary>
	/// コントローラを作成
	/// </summary>
	public void CreateCtrl()
	{
		// Each controller is spawned only while its field is null, so calling this again keeps the
		// existing instances. The order matters because later controllers receive earlier ones:
		// the message controller gets figure_ctrl_, and the adventure controller gets the
		// background, figure, message and flash controllers.
		GameSystem game_system = GameSystem.instance;

		// テーブルタグ
		GameSystem.instance.pool_system.CreateTag( "Adventure" );
		
		if ( this.bg_ctrl_ == null )
		{
			// 背景
			this.bg_ctrl_ = game_system.pool_system.Spawn( "Adventure", this.prefab_bg_ctrl_.transform ).GetComponent<BgCtrl>();
			// Local position and scale are reset after reparenting so the spawned object sits at
			// the parent's origin at unit scale.
			this.bg_ctrl_.transform.parent = this.state_obj_.transform;
			this.bg_ctrl_.transform.localPosition	= Vector3.zero;
			this.bg_ctrl_.transform.localScale	= Vector3.one;
			this.bg_ctrl_.rootMain = this.rootMain_;
			this.bg_ctrl_.rootSub = this.rootSub_;
		}

		if ( this.figure_ctrl_ == null )
		{
			// キャラクター
			this.figure_ctrl_ = game_system.pool_system.Spawn( "Adventure", this.prefab_figure_ctrl_.transform ).GetComponent<FigureCtrl>();
			this.figure_ctrl_.transform.parent = this.state_obj_.transform;
			this.figure_ctrl_.transform.localPosition	= Vector3.zero;
			this.figure_ctrl_.transform.localScale	= Vector3.one;

			this.figure_ctrl_.rootMain = this.rootMain_;
			this.figure_ctrl_.rootSub = this.rootSub_;
		}

		if ( this.message_ctrl_ == null )
		{
			// メッセージ
			this.message_ctrl_ = game_system.pool_system.Spawn( "Adventure", this.prefab_message_ctrl_.transform ).GetComponent<MessageCtrl>();
			this.message_ctrl_.transform.parent = this.state_obj_.transform;
			this.message_ctrl_.transform.localPosition	= Vector3.zero;
			this.message_ctrl_.transform.localScale	= Vector3.one;
			this.message_ctrl_.UITop = this.UITop_;
			this.message_ctrl_.UITopRight = this.UITopRight_;
			this.message_ctrl_.UITopLeft = this.UITopLeft_;
			this.message_ctrl_.UICenter = this.UICenter_;
			this.message_ctrl_.UIBottom = this.UIBottom_;
			this.message_ctrl_.UIBottomCenter = this.UIBottomCenter_;
			this.message_ctrl_.figure_ctrl = this.figure_ctrl_;
		}
		
		if ( this.flash_effect_ == null )
		{
			// フラッシュエフェクト
			this.flash_effect_ = game_system.pool_system.Spawn( "Adventure", this.prefab_flash_effect_.transform ).GetComponent<FlashEffect>();
			// Unlike the others, the flash effect is parented to the bottom UI anchor and raised
			// 400 units on local y.
			this.flash_effect_.transform.parent = this.UIBottom_.transform;
			this.flash_effect_.transform.localPosition	= new Vector3(0,400,0);
			this.flash_effect_.transform.localScale	= Vector3.one;
		}

		if ( this.adventure_ctrl_ == null )
		{
			// アドベンチャーコントローラ
			this.adventure_ctrl_ = game_system.pool_system.Spawn( "Adventure", this.prefab_adventure_ctrl_.transform ).GetComponent<AdventureCtrl>();
			this.adventure_ctrl_.transform.parent = this.state_obj_.transform;
			this.adventure_ctrl_.transform.localPosition	= Vector3.zero;
			this.adventure_ctrl_.transform.localScale	= Vector3.one;
			this.adventure_ctrl_.camera_viewport = this.camera_viewport_;
			this.adventure_ctrl_.bg_ctrl = this.bg_ctrl_;
			this.adventure_ctrl_.figure_ctrl = this.figure_ctrl_;
			this.adventure_ctrl_.message_ctrl = this.message_ctrl_;
			this.adventure_ctrl_.flash_effect = this.flash_effect_;
			this.adventure_ctrl_.camera_main = this.camera_main_;
			this.adventure_ctrl_.camera_sub = this.camera_sub_;
			this.adventure_ctrl_.UITop = this.UITop_;
			this.adventure_ctrl_.UITopRight = this.UITopRight_;
			this.adventure_ctrl_.UITopLeft = this.UITopLeft_;
		}

		// Created last because it takes the adventure and message controllers, which must already
		// exist.
		if ( this.adventure_lua_ctrl_ == null )
		{
			// アドベンチャースクリプトコントローラ
			this.adventure_lua_ctrl_ = game_system.pool_system.Spawn( "Adventure", this.prefab_adventure_lua_ctrl_.transform ).GetComponent<AdventureLuaCtrl>();
			this.adventure_lua_ctrl_.transform.parent = this.state_obj_.transform;
			this.adventure_lua_ctrl_.transform.localPosition	= Vector3.zero;
			this.adventure_lua_ctrl_.transform.localScale	= Vector3.one;
			this.adventure_lua_ctrl_.adventure_ctrl = this.adventure_ctrl_;
			this.adventure_lua_ctrl_.message_ctrl = this.message_ctrl_;
		}
	}

	/// <summary>
	/// Either signal may arrive first, because the check runs after each one.
	/// </summary>
	public void StillReady()
	{
		still_ready_ = true;
		ReadyCheck();
	}


	public void LuaReady()
	{
		lua_ready_ = true;
		ReadyCheck();
	}


	private void ReadyCheck()
	{
		if ( still_ready_ == true && lua_ready_ == true )
		{
			// The start button callback is set before button_system.state switches to All.
			this.state_obj_.GetComponent<AlbumAdventureStateCtrl>().SetStartButtonCallBuck();
			// 開始タップ有効
			// ボタン表示
			GameSystem.instance.button_system.state = ButtonState.All;

			// Both flags are cleared together, so a later lone StillReady or LuaReady does nothing
			// until the other arrives again.
			still_ready_ = lua_ready_ = false;
		}

	}
}
