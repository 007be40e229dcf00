/*
 * Implements the Memoria menu's states, each a MemoriaStateBase that MemoriaStateCtrl enters and
 * exits as SetState is called. Connect states share a pattern: OnEnter shows loading and fades the
 * menu out, then a coroutine or callbacks run one MemoriaAPI request. On success the response is
 * written into game_system.data_system.user_param before moving on, and on failure the state moves
 * to a fallback state. Effect states play an effect and wait for menu_fade's callback before
 * returning to PowerupTabState or the rack flow. Init loads the figure and picks between a refresh
 * request and the top state, and the end state fades to black and changes scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WebClient.API.memoria;
using WebClient.Struct;
using static MemoriaInformationMain;
using static UnitCache;

namespace MenuMemoria {

	/// <summary>
	/// Sends the dismantle request for the ids already gathered in memoria_main.costume_id_ and
	/// weapon_id_, then mirrors the result locally; the equip list from the constructor is used
	/// only to remove the dismantled items from the cached user lists.
	/// </summary>
	public class MemoriaDismantleConnectState : MemoriaStateBase {
		public MemoriaDismantleConnectState( List<UserEquipParam> dismantle_equips ) {
			param_list_ = dismantle_equips;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			loading.play();
			context.memoria_main.menu_fade.fade_out();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		/// <summary>
		/// Fading back in and clearing the fade callback here means either outcome of the request
		/// leaves the menu visible with no leftover callback.
		/// </summary>
		public override void OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.menu_fade.fade_in();
			context.memoria_main.menu_fade.SetCallBack( null );
		}

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			var api_ = new MemoriaAPI.DismantleAPI();
			api_.Request( context.memoria_main.costume_id_, context.memoria_main.weapon_id_ );
			yield return api_.WaitForEnd();
			// Loading ends before branching, so neither outcome leaves the indicator running.
			loading.end();

			if ( !api_.is_error ) {
				ConnectSuccess( api_.response );
			} else {
				ConnectFailure();
			}
		}

		/// <summary>
		/// Each returned item count is stored as an absolute value through set_item_data, then the
		/// dismantled equips are removed from the cached lists by instance_id. Success re-enters
		/// SelectSellEquipState with false, and ConnectFailure re-enters it with true.
		/// </summary>
		private void ConnectSuccess( dismantleResponse response ) {
			var user_ = game_system.data_system.user_param;

			foreach ( var item in response.item_info ) {
				user_.set_item_data( item.master_id, item.num );
			}

			// Ids are split by kind, so a weapon whose instance_id matches a costume's cannot
			// remove that costume, and the reverse holds too.
			var lost_weapons = param_list_.Where( eq => eq.kind_ == MemoriaKind.Weapon ).Select( eq => eq.instance_id ).ToList();
			var lost_costumes = param_list_.Where( eq => eq.kind_ == MemoriaKind.Costume ).Select( eq => eq.instance_id ).ToList();
			user_.costume_list.RemoveAll( cos => lost_costumes.Contains( cos.instance_id ) );
			user_.weapon_list.RemoveAll( wp => lost_weapons.Contains( wp.instance_id ) );

			SetState<SelectSellEquipState>( false );
		}

		private void ConnectFailure() {
			SetState<SelectSellEquipState>( true );
		}

		List<UserEquipParam> param_list_;
	}

	/// <summary>
	/// Confirmation popup for dismantling: OnEnter opens it, installs CallBack as its handler and
	/// fills it with the targets; OnExit closes it.
	/// </summary>
	public class MemoriaDismantleState : MemoriaStateBase {
		public MemoriaDismantleState( List<UserEquipParam> param ) {
			dismantle_target_ = param;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.memoria_main.SetDismantlePopup( true );
			context.memoria_main.dismantle_popup.call_back_ = new DismantleCallBack( CallBack );
			context.memoria_main.dismantle_popup.SetDismantleWindow( dismantle_target_ );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.SetDismantlePopup( false );
		}

		/// <summary>
		/// Index 0 cancels back to SelectSellEquipState(false); any other index, e.g. 1, proceeds
		/// to MemoriaDismantleConnectState with the same list.
		/// </summary>
		private void CallBack( int index ) {
			if ( index == 0 ) {
				SetState<SelectSellEquipState>( false );
				return;
			}

			SetState<MemoriaDismantleConnectState>( dismantle_target_ );
		}

		List<UserEquipParam> dismantle_target_;
	}

	/// <summary>
	/// Power-up request for the first symbol of the target equip, passing 1 as the second argument;
	/// the cost pair is applied to the cached item count only after success.
	/// </summary>
	public class MemoriaEmblemConnectState : MemoriaStateBase {
		public MemoriaEmblemConnectState( UserEquipParam powerup_emblem_target, KeyValuePair<CommonCostUI.CostKind, int> cost_id_amount_pair ) {
			param_ = powerup_emblem_target;
			cost_id_amount_pair_ = cost_id_amount_pair;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			// Model depth is switched for the effect here; the error path resets it, while on
			// success MemoriaEmblemEffectState's OnExit does.
			context.ChangeModelDepthForEffectState( true );
			game_system.loading.play();
			context.memoria_main.menu_fade.fade_out();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			var api_ = new MemoriaAPI.SymbolPowerupAPI();
			api_.Request( param_.symbol[0], 1 );
			yield return api_.WaitForEnd();
			game_system.loading.end();

			if ( !api_.is_error ) {
				ConnectSuccess( api_.response );
			} else {
				context.ChangeModelDepthForEffectState( false );
				ConnectFailure();
			}
		}

		private void ConnectSuccess( symbolPowerUpResponse response ) {

			var data_system_ = GameSystem.instance.data_system;
			var user_ = data_system_.user_param;

			// 素材から消費したお金を反映させる
			{
				// The CostKind value is used as the item master id. The new count is current minus
				// spent, e.g. 500 held and 100 spent stores 400.
				int master_id = ( int ) cost_id_amount_pair_.Key;
				var cost_item = user_.item_list.Find( item => item.id == master_id );
				user_.set_item_data( master_id, cost_item.item_count - cost_id_amount_pair_.Value );
			}

			// 強化記憶の構築データを反映させる
			param_.symbol[0] = new SymbolParam( response.symblo_data );

			// emblem_result is overwritten for each entry, so with several results the last one is
			// what MemoriaEmblemEffectState reads; the sub_effect fields are only logged.
			foreach ( var result in response.result_list ) {
				owner.memoria_main.emblem_result = result.result;

				Debug.Log( result.sub_effect.param_type );
				Debug.Log( result.sub_effect.value );
				Debug.Log( result.sub_effect.level );
			}

			SetState<MemoriaEmblemEffectState>( param_ );
		}

		/// <summary>
		/// Unlike the skill connect state, failure here fades the menu back in and returns to
		/// PowerupTabState for the same target instead of going to an error state.
		/// </summary>
		private void ConnectFailure() {
			owner.memoria_main.menu_fade.fade_in();
			SetState<PowerupTabState>( param_ );
		}

		UserEquipParam param_;

		KeyValuePair<CommonCostUI.CostKind, int> cost_id_amount_pair_;
	}

	/// <summary>
	/// Plays the failure effect when emblem_result is 0 and the success effect for any other value,
	/// then waits for the fade callback to return to PowerupTabState.
	/// </summary>
	public class MemoriaEmblemEffectState : MemoriaStateBase {
		public MemoriaEmblemEffectState( UserEquipParam powerup_symbol_target ) {
			powerup_symbol_target_ = powerup_symbol_target;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			int result = context.memoria_main.emblem_result;
			switch ( result ) {
				case 0:
				run_effect_ = MemoriaEffectController.MemoriaEffectType.SymbolFailed;
				break;
				default:
				run_effect_ = MemoriaEffectController.MemoriaEffectType.SymbolSucceeded;
				break;
			}

			context.effect_controller.Play( run_effect_ );
			// OnExeBack runs when menu_fade invokes this callback, and it clears the callback
			// itself so nothing stays registered after leaving.
			context.memoria_main.menu_fade.SetCallBack( OnExeBack );
		}

		/// <summary>
		/// Stops the same effect chosen on enter and undoes the depth change made by
		/// MemoriaEmblemConnectState.
		/// </summary>
		public override void OnExit( MemoriaStateCtrl context ) {
			context.effect_controller.Stop( run_effect_ );
			context.ChangeModelDepthForEffectState( false );
		}

		private void OnExeBack() {
			owner.memoria_main.menu_fade.fade_in();
			owner.memoria_main.menu_fade.SetCallBack( null );

			SetState<PowerupTabState>( powerup_symbol_target_ );
		}

		UserEquipParam powerup_symbol_target_;

		MemoriaEffectController.MemoriaEffectType run_effect_;
	}

	/// <summary>
	/// Final state: buttons are turned off, the global fade goes to black, and the scene changes
	/// once fade.is_end is true; OnExit releases memoria_main.
	/// </summary>
	public class MemoriaEndState : MemoriaStateBase {
		public override void OnEnter( MemoriaStateCtrl context ) {
			button_system.state = ButtonState.Off;
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.Release();
		}

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			game_system.fade.fade_out( Color.black );
			// Polls once per frame until the black fade finishes, so the scene never changes while
			// the screen is still visible.
			while ( !game_system.fade.is_end ) {
				yield return null;
			}
			NextScene();
			yield return null;
		}

		/// <summary>
		/// Falls back to the Home scene when the next scene name is null or empty; otherwise it
		/// proceeds to the queued next scene.
		/// </summary>
		public void NextScene() {
			var scene_ctrl = GameSystem.instance.scene_ctrl;

			if ( string.IsNullOrEmpty( scene_ctrl.next_scene.name_ ) ) {
				scene_ctrl.setScene( "Home" );
			} else {
				scene_ctrl.nextScene();
			}
		}
	}

	/// <summary>
	/// Evolution request for the whole target. On success it refreshes item counts from the
	/// response and writes the evolved fields onto the same UserEquipParam instance, which
	/// MemoriaEvolutionEffectState then shows.
	/// </summary>
	public class MemoriaEvolutionConnectState : MemoriaStateBase {
		public MemoriaEvolutionConnectState( UserEquipParam powerup_target ) {
			param_ = powerup_target;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.ChangeModelDepthForEffectState( true );
			game_system.loading.play();
			context.memoria_main.menu_fade.fade_out();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			var api_ = new MemoriaAPI.EvolutionAPI();
			api_.Request( param_ );
			yield return api_.WaitForEnd();
			game_system.loading.end();

			if ( !api_.is_error ) {
				ConnectSuccess( api_.response );
			} else {
				context.ChangeModelDepthForEffectState( false );
				ConnectFailure();
			}
		}

		private void ConnectSuccess( evolutionResponse response ) {

			// 消費したアイテムを反映させる
			var data_system_ = GameSystem.instance.data_system;
			var user_ = data_system_.user_param;
			foreach ( var item in response.item_info ) {
				user_.set_item_data( item.master_id, item.num );
			}

			// 進化したデータに更新（渡された値から更新されるのは　レアリティ　と　レベル）
			var equip_result = response.equip_data;
			param_.rare = equip_result.rarity;
			param_.level = equip_result.level;
			SetState<MemoriaEvolutionEffectState>( param_ );
		}

		/// <summary>
		/// Failure restores the menu fade and returns to the power-up tab; depth was already reset
		/// in the coroutine.
		/// </summary>
		private void ConnectFailure() {
			owner.memoria_main.menu_fade.fade_in();

			SetState<PowerupTabState>( param_ );
		}

		UserEquipParam param_;
	}

	public class MemoriaEvolutionEffectState : MemoriaStateBase {
		public MemoriaEvolutionEffectState( UserEquipParam evolution_target ) {
			evolution_target_ = evolution_target;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			// The target's rare value is passed to Play, so the evolution effect receives the new
			// rarity set by the connect state.
			context.effect_controller.Play( MemoriaEffectController.MemoriaEffectType.Evolution, evolution_target_.rare );
			context.memoria_main.menu_fade.SetCallBack( OnExeBack );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.effect_controller.Stop( MemoriaEffectController.MemoriaEffectType.Evolution );
			// Resetting the depth here completes the pairing begun in
			// MemoriaEvolutionConnectState.OnEnter.
			context.ChangeModelDepthForEffectState( false );
		}

		private void OnExeBack() {
			owner.memoria_main.menu_fade.fade_in();
			owner.memoria_main.menu_fade.SetCallBack( null );

			SetState<PowerupTabState>( evolution_target_ );
		}

		UserEquipParam evolution_target_;
	}

	/// <summary>
	/// Sends the favorite setting for the memoria_param shown at enter time. It returns to
	/// MemoriaInfoState on success or goes to MemoriaConnectErrorState on failure, and OnExit fades
	/// back in either way.
	/// </summary>
	public class MemoriaFavoriteConnectState : MemoriaStateBase {
		#region Public

		public override void OnEnter( MemoriaStateCtrl context ) {
			game_system.loading.play();
			param_ = context.memoria_main.memoria_param;
			context.memoria_main.menu_fade.fade_out();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.menu_fade.fade_in();
			context.memoria_main.menu_fade.SetCallBack( null );
		}
		#endregion

		#region IEnumerator

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			var api_ = new MemoriaAPI.SetFavoriteAPI();
			api_.Request( param_ );
			yield return api_.WaitForEnd();
			game_system.loading.end();

			if ( !api_.is_error ) {
				ConnectSuccess();
			} else {
				ConnectFailure();
			}
		}

		private void ConnectSuccess() {
			SetState<MemoriaInfoState>();
		}

		private void ConnectFailure() {
			SetState<MemoriaConnectErrorState>();
		}
		#endregion

		UserEquipParam param_;
	}

	/// <summary>
	/// Information window state driven by flags on memoria_main that the UI sets; OnEnter clears
	/// them so a flag left from a previous visit cannot trigger a transition on the first update.
	/// </summary>
	public class MemoriaInfoState : MemoriaStateBase {
		#region Public

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.memoria_main.is_back = false;
			context.memoria_main.information_lock_ = false;
			context.memoria_main.information_main_ = false;

			context.memoria_main.tab_manager.info_button.is_push = false;

			context.memoria_main.tab_manager.SetWindowActive( false );
			context.memoria_main.tab_manager.SetInfoWindowActive( true );
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			button_system.back_key.Pop();
		}

		/// <summary>
		/// Checks in fixed priority: back, then the favorite toggle, then the main setting, then
		/// the info button; only the first set flag causes a transition in a frame.
		/// </summary>
		public override void OnUpdate( MemoriaStateCtrl context ) {
			//　戻るボタン
			if ( context.memoria_main.is_back ) {
				SetState<MemoriaWindowState>();
			}
			//　メモリア設定遷移
			else if ( context.memoria_main.information_lock_ ) {
				SetState<MemoriaFavoriteConnectState>();
			}
			//　メインメモリア設定遷移
			else if ( context.memoria_main.information_main_ ) {
				SetState<MemoriaMainConnectState>();
			} else if ( context.memoria_main.tab_manager.info_button.is_push ) {
				SetState<MemoriaWindowState>();
			}
		}
		#endregion

		#region IEnumerator
		/// <summary>
		/// Waits one frame and does nothing else.
		/// </summary>
		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {

			yield return null;
		}

		#endregion

	}

	/// <summary>
	/// Initializes the menu, waits for the figure to load, and chooses the next state from the
	/// launcher badge.
	/// </summary>
	public class MemoriaInitState : MemoriaStateBase {
		#region Public

		public override void OnEnter( MemoriaStateCtrl context ) {
			is_new_memoria_ = IsNewMemoria();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		/// <summary>
		/// On the new-memoria path the fade, loading tips and button state are left alone, because
		/// MemoriaRefreshNewConnectState.OnExit performs the same steps after its request.
		/// </summary>
		public override void OnExit( MemoriaStateCtrl context ) {
			if ( is_new_memoria_ ) {
				return;
			}

			var loading_system = GameSystem.instance.loading_tips_ctrl;
			var fade = GameSystem.instance.fade;

			if ( !fade.is_fade ) {
				fade.fade_in();
			}
			if ( loading_system.is_play ) {
				loading_system.stop();
			}

			game_system.button_system.state = ButtonState.Normal;
		}

		#endregion

		#region IEnumerator

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			context.memoria_main.Init();
			// Polls once per frame until figure_ctrl reports it is loaded; there is no timeout.
			while ( true ) {
				if ( context.memoria_main.figure_ctrl.is_load ) {
					break;
				}

				yield return null;
			}

			// Integer Random.Range excludes the upper bound, so the figure type is 0 through 10.
			context.memoria_main.SetFigureType( UnityEngine.Random.Range( 0, 11 ) );
			context.model_initializer.Init();
			context.effect_controller.Init();

			if ( is_new_memoria_ ) {
				SetState<MemoriaRefreshNewConnectState>();
			} else {
				SetState<MemoriaTopState>();
			}

			yield return null;
		}

		#endregion

		/// <summary>
		/// Reads the launcher entry at index 2 and reports true only when its new_badge equals -2.
		/// </summary>
		private bool IsNewMemoria() {
			var menu_system = GameSystem.instance.data_system.menu_system;
			int launcher_pos = 2;
			return ( menu_system.launcher_info [ launcher_pos ].new_badge == -2 );
		}

		private bool is_new_memoria_;
	}

	/// <summary>
	/// Uses the API's success and failure events instead of a coroutine. Either event moves to
	/// another state, and that transition runs OnExit, which ends loading and restores the fade.
	/// </summary>
	public class MemoriaMainConnectState : MemoriaStateBase {
		#region Public

		public override void OnEnter( MemoriaStateCtrl context ) {
			loading.play();
			menu_fade.fade_out();
			UserEquipParam temporary_param = context.memoria_main.memoria_param;

			MemoriaAPI.SetMainMemoriaAPI api_request = new MemoriaAPI.SetMainMemoriaAPI();
			api_request.on_succeeded += delegate ( setMainResponse in_response ) { this.SetState<MemoriaInfoState>(); };
			api_request.on_failed += delegate ( WebClient.API.ErrorClass in_error ) { this.SetState<MemoriaConnectErrorState>(); };
			api_request.Request( temporary_param );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			loading.end();
			menu_fade.fade_in();
			menu_fade.SetCallBack( null );
		}
		#endregion
	}

	/// <summary>
	/// Clears the new status on the server before showing the top state, or goes to
	/// MemoriaConnectErrorState on error. OnExit finishes the fade-in, loading-tips stop and button
	/// restore that MemoriaInitState skipped.
	/// </summary>
	public class MemoriaRefreshNewConnectState : MemoriaStateBase {
		#region Public

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			var fade = GameSystem.instance.fade;

			if ( !fade.is_fade ) {
				fade.fade_in();
			}
			if ( game_system.loading_tips_ctrl.is_play ) {
				game_system.loading_tips_ctrl.stop();
			}

			button_system.state = ButtonState.Normal;
		}

		#endregion

		#region IEnumerator
		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {

			loading.play();
			MemoriaAPI.RefreshNewStatusAPI api_ = new MemoriaAPI.RefreshNewStatusAPI();
			api_.Request();
			yield return api_.WaitForEnd();
			loading.end();

			// エラー発生時
			if ( api_.is_error ) {
				ConnectFailure();
			}

			// 正常終了時
			else {
				ConnectSuccess();
			}
		}

		private void ConnectSuccess() {
			SetState<MemoriaTopState>();
		}

		private void ConnectFailure() {
			SetState<MemoriaConnectErrorState>();
		}

		#endregion
	}

	/// <summary>
	/// Selection popup state: OnEnter resets the id lists, hides the tabs, info button and figure,
	/// and releases the model.
	/// </summary>
	public class MemoriaSelectState : MemoriaStateBase {
		public override void OnEnter( MemoriaStateCtrl context ) {
			context.memoria_main.SetNameBoardText( context.memoria_main.tab_manager.tab_type );
			context.memoria_main.is_back = false;
			context.memoria_main.costume_id_.Clear();
			context.memoria_main.weapon_id_.Clear();
			context.memoria_main.tab_manager.SetTabActive( false );
			context.memoria_main.tab_manager.SetWindowActive( false );
			context.memoria_main.tab_manager.SetInfoButtonActive( false );
			context.memoria_main.SetFigureActive( false );

			context.model_initializer.Release();

			// is_open_select_window guards the switch of the menu name and home buttons to Popup
			// so it happens once per opening; the back handling clears it when the popup closes.
			if ( !context.memoria_main.is_open_select_window ) {
				context.memoria_main.menu_name.SetButtonGroup( ButtonState.Popup );
				context.memoria_main.menu_home.SetButtonGroup( ButtonState.Popup );
				context.memoria_main.is_open_select_window = true;
			}
			game_system.button_system.back_key.enabled = true;
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.menu_name.SetButtonGroup( ButtonState.Normal );
			context.memoria_main.menu_home.SetButtonGroup( ButtonState.Normal );

			button_system.back_key.Pop();

		}

		public override void OnUpdate( MemoriaStateCtrl context ) {
			//　戻るボタンを押した時
			if ( context.memoria_main.is_back ) {
				context.memoria_main.is_back = false;
				// The transition is Close's one-shot callback, so it happens only after the popup
				// has closed.
				context.memoria_main.select_popup.Close( delegate() {
					SetState<MemoriaTopState>();
				} );
				context.memoria_main.is_open_select_window = false;
			}
		}

		/// <summary>
		/// An empty selection goes straight to MemoriaTopState with memoria_param null. Otherwise
		/// the first entry becomes memoria_param and a voice plays. The popup then closes before
		/// moving to PowerupTabState on the training tab, or to MemoriaWindowState with the whole
		/// list on any other tab.
		/// </summary>
		private void SelectCallBack( List<UserEquipParam> param_list ) {
			owner.memoria_main.memoria_param = null;
			if ( param_list.Count == 0 ) {
				SetState<MemoriaTopState>();
				return;
			}
			owner.memoria_main.memoria_param = param_list [ 0 ];
			PlayVoice( owner.memoria_main.memoria_param.id );

			// 育成
			if ( owner.memoria_main.tab_manager.tab_type == TabType.kTraining ) {
				owner.memoria_main.select_popup.Close(
					delegate () {
						SetState<PowerupTabState>( param_list [ 0 ] );
					} );
			}
			// 解析
			else {
				owner.memoria_main.select_popup.Close(
					delegate () {
						this.SetState<MemoriaWindowState>( param_list );
					} );
			}
		}

		private void DismantleSelectCallBack( List<UserEquipParam> param_list ) {
		}

		/// <summary>
		/// Integer Random.Range(0, 2) yields 0 or 1, so the voice id is 7 or 8 with equal chance.
		/// </summary>
		private void PlayVoice( int master_id ) {
			int[] table = { 7, 8 };
			int random = UnityEngine.Random.Range( 0, table.Length );
			MemoriaSoundManager.PlayVoice( master_id, table [ random ] );
		}
	}

	/// <summary>
	/// Skill level-up request, sent with a material equip when one is given and without it
	/// otherwise.
	/// </summary>
	public class MemoriaSkillConnectState : MemoriaStateBase {
		public MemoriaSkillConnectState( UserEquipParam target_equip, UserEquipParam material ) {
			param_ = target_equip;
			material_ = material;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.ChangeModelDepthForEffectState( true );
			game_system.loading.play();
			context.memoria_main.menu_fade.fade_out();
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		IEnumerator EnterCoroutine( MemoriaStateCtrl context ) {
			var api_ = new MemoriaAPI.SkillLevelupAPI();
			if ( material_ != null ) {
				api_.Request( param_, material_ );
			} else {
				api_.Request( param_ );
			}
			yield return api_.WaitForEnd();
			game_system.loading.end();

			if ( !api_.is_error ) {
				ConnectSuccess( api_.response );
			} else {
				context.ChangeModelDepthForEffectState( false );
				ConnectFailure();
			}
		}

		/// <summary>
		/// After the item counts, the consumed material is removed from the list of its kind by
		/// instance_id. The returned equip then replaces the cached entry with the same
		/// instance_id; when none is found, an error is logged and the new entry is appended.
		/// </summary>
		private void ConnectSuccess( skillLevelResponse response ) {

			// 消費したアイテムを反映させる
			var data_system_ = GameSystem.instance.data_system;
			var user_ = data_system_.user_param;
			foreach ( var item in response.item_info ) {
				user_.set_item_data( item.master_id, item.num );
			}

			//　使用した一般メモリアを使用済みリストから除去
			if ( material_ != null ) {
				List<UserEquipParam> materials = material_.kind_ == MemoriaKind.Costume ?
					user_.costume_list :
					user_.weapon_list;
				int target_pos = materials.FindIndex( eq => eq.instance_id == material_.instance_id );
				materials.RemoveAt( target_pos );
			}

			// 育成により新しく渡されたデータに更新
			var equip_result = response.equip_data;
			var equip_result_param = new UserEquipParam( equip_result );
			var equip_list = equip_result_param.kind_ == MemoriaKind.Costume ? user_.costume_list : user_.weapon_list;
			int find_pos = equip_list.FindIndex( eq => eq.instance_id == equip_result_param.instance_id );
			if ( find_pos < 0 )
			{
				Debug.LogError( "NO OLD DATA WTF" );
				equip_list.Add( equip_result_param );
			} else {
				equip_list [ find_pos ] = equip_result_param;
			}

			// The fresh object is passed as the after state and the original param_ as the before
			// state, so MemoriaSkillEffectState can compare skill levels.
			SetState<MemoriaSkillEffectState>( equip_result_param, param_ );
		}

		/// <summary>
		/// Failure goes to the error state rather than back to the power-up tab.
		/// </summary>
		private void ConnectFailure() {
			SetState<MemoriaConnectErrorState>();
		}

		UserEquipParam param_;

		UserEquipParam material_;
	}

	public class MemoriaSkillEffectState : MemoriaStateBase {
		#region Public

		public MemoriaSkillEffectState( UserEquipParam raise_target, UserEquipParam before ) {
			this.raise_target = raise_target;
			this.before = before;
		}

		public override void OnEnter( MemoriaStateCtrl context ) {
			context.SettingEffectPlayCameraLayer( true );

			// スキルレベルが変化していれば結果を表示する
			var after_list = new EquipSkillList( raise_target ).all_skills;
			var before_list = new EquipSkillList( before ).all_skills;
			// Compares skills pairwise by index, which requires both lists in the same order with
			// before_list at least as long; the first differing level sets show_result.
			for ( int i = 0; i < after_list.Count; i++ ) {
				if ( after_list[i].skill_level != before_list[i].skill_level )
				{
					show_result = true;
					break;
				}
			}

			// The result page is spawned only when a level changed, and OnExit despawns it only in
			// that case.
			if ( show_result ) {
				var view_rack_up_page = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.RaiseRackResult ).GetComponent<MemoriaInfoRaiseRackResult>();
				view_rack_up_page.SetData( raise_target, before );
			}

			context.memoria_main.menu_fade.SetCallBack( OnExeBack );

			context.effect_controller.Play( MemoriaEffectController.MemoriaEffectType.RaiseRack );
		}

		public override void OnExit( MemoriaStateCtrl context ) {
			context.effect_controller.Stop( MemoriaEffectController.MemoriaEffectType.RaiseRack );
			context.SettingEffectPlayCameraLayer( false );

			if ( show_result ) {
				context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.RaiseRackResult );
				show_result = false;
			}

			context.ChangeModelDepthForEffectState( false );
		}

		/// <summary>
		/// is_end_ is set by OnExeBack from the fade callback, so the next-state decision waits
		/// until menu_fade calls back.
		/// </summary>
		public override void OnUpdate( MemoriaStateCtrl context ) {
			//　終了
			if ( is_end_ ) {
				//　ブラックアウト解除
				context.memoria_main.menu_fade.fade_in();
				context.memoria_main.menu_fade.SetCallBack( null );

				//　最大値かチェック
				bool is_non_limit = ( raise_target.rack < MemoriaSettings.k_max_rack );
				// The target returns to RaiseRackState while its rack is below k_max_rack or any
				// unlocked non-dummy skill is below k_max_skill_level; e.g. a max-rack equip with
				// one unlocked skill at level 3 under a higher maximum still goes back.
				var skills = new EquipSkillList( raise_target ).all_skills_but_dummy;
				bool is_remain_skill_level = skills.Count > 0 &&
											skills
											.Where( skill => skill.is_unlocked )
											.Any( skill => skill.skill_level < MemoriaSettings.k_max_skill_level );


				if ( is_non_limit || is_remain_skill_level ) {
					this.SetState<RaiseRackState>( raise_target, null, false );
				}
				//　最大まで上限解放してたら
				else {
					// Fully raised: the page and cost prefabs and the model are released before
					// returning to equipment selection.
					context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.RaiseRackPage );
					context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.CostAmount );
					context.model_initializer.Release();

					this.SetState<SelectRaiseRackEquipState>();
				}
			}
		}
		#endregion

		#region Private

		private void OnExeBack() {
			is_end_ = true;
		}
		#endregion

		private bool is_end_;

		UserEquipParam raise_target;
		UserEquipParam before;
		bool show_result = false;
	}
}
