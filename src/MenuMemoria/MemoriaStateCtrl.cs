/*
 * Runs the memoria menu as a state machine. MemoriaStateCtrl is the context: it holds the menu,
 * model loader, effect controller and two cameras, starts in MemoriaInitState, and each frame in
 * LateUpdate repositions the model camera before calling the base. States derive from
 * MemoriaStateBase, reach shared systems through game_system or owner, and open popups through its
 * helpers. Tab taps in the top state lead to selection states. Powerup runs tab state → connect
 * state (API call, data update) → effect state → back to tab state. Raise-rack runs checks and
 * confirmations before a skill connect state.
 */
using UnityEngine;
using System.Linq;


namespace MenuMemoria {


	/// <summary>
	/// Context shared by every state below; states read its cameras and menu objects and call its
	/// depth and camera helpers.
	/// </summary>
	public class MemoriaStateCtrl : Common.ArgumentalStateContextBase< MemoriaStateCtrl, System.Collections.Generic.List<UserEquipParam> > {

		[SerializeField]
		private MemoriaMain            main_ = null;
		public  MemoriaMain memoria_main { get { return main_; } }

		[SerializeField]
		private MemoriaModelInitializer	model_initializer_ = null;
		public  MemoriaModelInitializer model_initializer { get { return model_initializer_; } }

		[SerializeField]
		private MemoriaEffectController effect_controller_ = null;
		public  MemoriaEffectController effect_controller { get { return effect_controller_; } }

		/// <summary>
		/// Public so states can write its depth directly, as the info-button handlers in
		/// PowerupTabState and RaiseRackState do.
		/// </summary>
		public  Camera model_camera_ = null;
		[SerializeField]
		private Camera effect_camera_ = null;
		[SerializeField]
		private Transform model_pos_ = null;
        /// <summary>
        /// Starts false, so until SetCameraPositionOriginal is called LateUpdate rewrites the
        /// camera x every frame.
        /// </summary>
        private bool is_model_pos_center_;
		[SerializeField]
		private UIViewport view_port_ = null;

		// model_camera_ is for setting culling mask, camera position and so on, effect_camera_ is for changing camera depth

		[SerializeField]
		private float	model_depth_on_effect_			= 20.0f;
		[SerializeField]
		private float	model_depth_on_default_			= 10.0f;
		[SerializeField]
		private float	effect_depth_on_default_		= 30.0f;
		/// <summary>
		/// Lower than model_depth_on_default_ (10), so with a detail window open the effect camera
		/// renders before the model camera instead of after it.
		/// </summary>
		[SerializeField]
		private float	effect_depth_on_detail_window = 9.0f;


		/// <summary>
		/// Entered first by the base context.
		/// </summary>
		override protected StateBase CreateFirstState() {
			return new MemoriaInitState();
		}


		/// <summary>
		/// With flag true the Effect layer's bit is cleared from the model camera's culling mask,
		/// so only other cameras draw effects; false sets the bit again. Other mask bits are left
		/// untouched in both cases.
		/// </summary>
		public  void			SettingEffectPlayCameraLayer( bool flag ) {
			int effect_mask = LayerMask.NameToLayer( "Effect" );
			if( flag ) {
				model_camera_.cullingMask &= ~( 1 << effect_mask );
			} else {
				model_camera_.cullingMask |= ( 1 << effect_mask );
			}
		}

        /// <summary>
        /// The x given here lasts only until the next LateUpdate, which recomputes it from the
        /// screen aspect because the flag is cleared.
        /// </summary>
        public void SetCameraPositionNatural()
        {
            model_camera_.transform.localPosition = new Vector3(-1.12f, 0.75f, 7.4f);
            is_model_pos_center_ = false;
        }

        /// <summary>
        /// Setting the flag stops LateUpdate from overriding x, so the centred position sticks.
        /// </summary>
        public void		SetCameraPositionOriginal()
        {
            model_camera_.transform.localPosition = new Vector3(0.0f, 0.75f, 7.4f);
            is_model_pos_center_ = true;
        }

        /// <summary>
        /// True drops the effect camera to 9; false restores 30.
        /// </summary>
        public  void		ChangeEffectDepthForDetailWindow( bool flag ) {
			effect_camera_.depth = ( flag )?	effect_depth_on_detail_window	: effect_depth_on_default_;
        }

		/// <summary>
		/// MemoriaTrainingConnectState sets this true before its request. It is set back to false
		/// on a failed request or when MemoriaTrainingEffectState exits.
		/// </summary>
		public  void		ChangeModelDepthForEffectState( bool flag ) {
			if( flag ) {
				model_camera_.depth = model_depth_on_effect_;
			} else {
				model_camera_.depth = model_depth_on_default_;
			}
		}

        /// <summary>
        /// While not centred, x = aspect × -0.691, keeping y and z. At 1920×1080, 1.778 × -0.691 ≈
        /// -1.23; at 4:3 it is ≈ -0.92, so wider screens push the model further left. The base
        /// LateUpdate runs after the reposition.
        /// </summary>
        protected override void LateUpdate() {
            if (!is_model_pos_center_)
            {
                Vector3 pos = model_camera_.transform.localPosition;
                double pos_x = (float)Screen.width / (float)Screen.height * -0.691;
                model_camera_.transform.localPosition = new Vector3((float)pos_x, pos.y, pos.z);
            }
            base.LateUpdate();
        }
    }



	/// <summary>
	/// Shared base for the states below. menu_fade comes from the owner's MemoriaMain; the other
	/// properties go through game_system.
	/// </summary>
	public class MemoriaStateBase : Common.ArgumentalStateContextBase< MemoriaStateCtrl, System.Collections.Generic.List<UserEquipParam> >.StateBase {

		protected ButtonSystem		button_system		{ get { return game_system.button_system;		} }
		protected PopupSystem		popup_system		{ get { return game_system.popup_system;		} }
		protected Loading			loading				{ get { return game_system.loading;			} }
		protected MenuFade			menu_fade			{ get { return owner.memoria_main.menu_fade;	} }
		protected Fade				fade				{ get { return game_system.fade;				} }
		protected CoroutineManager	coroutine_manager	{ get { return game_system.coroutine_manager;	} }



		/// <summary>
		/// Uses fixed strings (header_fixed_text_/popup_fixed_text_) rather than text keys; OK only
		/// closes the popup.
		/// </summary>
		protected void			CreateErrorPopup_FixedText( string header_text, string popup_text ) {
			var param = new PopupParam();
			param.popup_mode_			= PopupMode.Normal;
			param.header_fixed_text_	= header_text;
			param.popup_fixed_text_		= popup_text;
			param.ok_call_back_			= ()=>{ PushOkButton(); };
			popup_system.param_			= param;
			popup_system.OpenWindow();
		}

		/// <summary>
		/// Same as the fixed-text variant, but header and body are looked up by key.
		/// </summary>
		protected void			CreateErrorPopup( string header_key, string popup_key ) {
			var param = new PopupParam();
			param.popup_mode_			= PopupMode.Normal;
			param.header_text_key_		= header_key;
			param.popup_text_key_		= popup_key;
			param.ok_call_back_			= ()=>{ PushOkButton(); };
			popup_system.param_			= param;
			popup_system.OpenWindow();
		}

		private void		PushOkButton() {
			popup_system.Close();
		}

		/// <summary>
		/// Both buttons close the popup and pass the result through the Close callback. So
		/// completely_closed(true/false) runs only once the close has finished, not at tap time.
		/// </summary>
		protected void			CreateSelectPopup( string header_key, string popup_key, System.Action<bool> completely_closed ) {
			var param = new PopupParam();
			param.popup_mode_			= PopupMode.Select;
			param.header_text_key_		= header_key;
			param.popup_text_key_		= popup_key;
			param.ok_call_back_			= ()=>{
				popup_system.Close( new WindowCallBack( ()=>{ completely_closed( true ); } ) );
			};
			param.no_call_back_			= ()=>{
				popup_system.Close( new WindowCallBack( ()=>{ completely_closed( false ); } ) );
			};
			popup_system.param_			= param;
			popup_system.OpenWindow();
		}


		/// <summary>
		/// Each button hands its own callback to Close. RaiseRackState passes null for no_selected,
		/// so declining only closes the popup.
		/// </summary>
		protected void			CreateSelectPopup( string header_key, string popup_key, WindowCallBack yes_selected, WindowCallBack no_selected ) {
			var param = new PopupParam();
			param.popup_mode_			= PopupMode.Select;
			param.header_text_key_		= header_key;
			param.popup_text_key_		= popup_key;
			param.ok_call_back_			= ()=>{
				popup_system.Close( yes_selected );
			};
			param.no_call_back_			= ()=>{
				popup_system.Close( no_selected );
			};
			popup_system.param_			= param;
			popup_system.OpenWindow();
		}

	}



	public class MemoriaTopState : MemoriaStateBase {

		override public void			OnEnter( MemoriaStateCtrl context ) {

			// Name board index 0 is the top view; the tab branches below use 1 to 4.
			context.memoria_main.SetNameBoardText( 0 );

			context.memoria_main.is_back				= false;
			context.memoria_main.is_open_select_window	= false;
			context.memoria_main.tab_manager.button_tap	= false;
			context.memoria_main.tab_manager.SetTabActive( true );
			context.memoria_main.tab_manager.SetWindowActive( false );
			context.memoria_main.tab_manager.SetInfoButtonActive( false );
			context.memoria_main.SetFigureActive( true );
			// Clearing the selected param and releasing the model means no model from an earlier
			// selection stays loaded on the top screen.
			context.memoria_main.memoria_param			= null;
			context.model_initializer.Release();

			button_system.state = ButtonState.Normal;
			button_system.back_key.enabled = true;
			// Pushed here and popped in OnExit; the push/pop must stay paired or the back-key
			// stack drifts.
			button_system.back_key.Push( OnBackKey );

			// The coroutine only yields one frame and does nothing else.
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		override public void			OnExit( MemoriaStateCtrl context ) {
			button_system.back_key.Pop();
			button_system.back_key.enabled = false;
		}

		private void				OnBackKey() {
			SetState<MemoriaEndState>();
		}

		/// <summary>
		/// is_back is checked first, so a back request in the same frame wins over a tab tap. Each
		/// tab branch hides tabs and figure, sets its name board index, then changes state.
		/// </summary>
		override public void			OnUpdate( MemoriaStateCtrl context ) {

			if( context.memoria_main.is_back ) {
				SetState<MemoriaEndState>();
			} else if( context.memoria_main.tab_manager.button_tap ) {

				switch( context.memoria_main.tab_manager.tab_type ) {
				case TabType.kTraining:
					context.memoria_main.tab_manager.SetTabActive( false );
					context.memoria_main.SetFigureActive( false );
					context.memoria_main.SetNameBoardText( 1 );
					SetState<SelectPowerupEquipState>();
					break;

				case TabType.kSkill:
					context.memoria_main.tab_manager.SetTabActive( false );
					context.memoria_main.SetFigureActive( false );
					context.memoria_main.SetNameBoardText( 2 );
					SetState<SelectRaiseRackEquipState>();
					break;

				case TabType.kArousal:
					context.memoria_main.tab_manager.SetTabActive( false );
					context.memoria_main.SetFigureActive( false );
					context.memoria_main.SetNameBoardText( 3 );
					SetState<SelectAwakeEquipState>();
					break;

				case TabType.kDismantle:
					context.memoria_main.tab_manager.SetTabActive( false );
					context.memoria_main.SetFigureActive( false );
					context.memoria_main.SetNameBoardText( 4 );
					// Dismantle is the only branch that builds its state with a constructor
					// argument, here false.
					SetState( new SelectSellEquipState( false ) );
					break;
				}

			}
		}


		private System.Collections.IEnumerator					EnterCoroutine( MemoriaStateCtrl context ) {
			yield return null;
		}

	}


	public class MemoriaTrainingConnectState : MemoriaStateBase {

		private UserEquipParam	param_;


		public MemoriaTrainingConnectState( UserEquipParam powerup_target ) {
			param_ = powerup_target;
		}


		/// <summary>
		/// Raises model depth, shows loading and fades the menu out before the request; the
		/// coroutine undoes these on its result paths.
		/// </summary>
		override public void			OnEnter( MemoriaStateCtrl context ) {
			context.ChangeModelDepthForEffectState( true );
			game_system.loading.play();
			context.memoria_main.menu_fade.fade_out( 0 );
			context.StartCoroutine( EnterCoroutine( context ) );
		}

		private System.Collections.IEnumerator		EnterCoroutine( MemoriaStateCtrl context ) {

			bool is_tutorial = game_system.tutorial_system.is_newbie_tutorial;
			// During the newbie tutorial a tutorial implementation is used; both go through
			// IPowerupAPI, so the rest of the flow is the same.
			MemoriaAPI.IPowerupAPI			api = ( is_tutorial ) ?
				(MemoriaAPI.IPowerupAPI)new MemoriaAPI.TutorialPowerupAPI() :		
				new MemoriaAPI.PowerupAPI() ;

			// training_cnt was set by PowerupTabState just before this state: 1 for a level
			// powerup, up to 10 for a unit powerup.
			api.Request( param_, context.memoria_main.training_cnt );

			yield return api.WaitForEnd();

			game_system.loading.end();

			// On error the model depth is restored here, because the effect state whose OnExit
			// would restore it is never entered.
			if( !api.is_error ) {
				ConnectSuccess( api.powerup_response );
			} else {
				context.ChangeModelDepthForEffectState( false );
				ConnectFailure();
			}

			yield break;
		}


		/// <summary>
		/// Writes each remaining item count into user_param and copies the new level into the same
		/// param_ object. The effect and tab states that receive param_ therefore see the updated
		/// level.
		/// </summary>
		private void 			ConnectSuccess( MemoriaAPI.IPowerupResponse response ) {

			DataSystem data_system = GameSystem.instance.data_system;
			UserParam user_param = data_system.user_param;

			foreach (var data in response.remained_items)
			{
				user_param.set_item_data(data.master_id, data.num);
			}
			var result = response.equip_result;
			param_.level = result.level;

			SetState( new MemoriaTrainingEffectState( param_ ) );
		}

		/// <summary>
		/// Fades back in and returns to the tab state with the unchanged target.
		/// </summary>
		private void			ConnectFailure() {
			owner.memoria_main.menu_fade.fade_in( 0 );
			SetState( new PowerupTabState( param_ ) );
		}

	}



	public class MemoriaTrainingEffectState : MemoriaStateBase {

		private UserEquipParam powerup_target_;


		public MemoriaTrainingEffectState( UserEquipParam powerup_target ) {
			powerup_target_ = powerup_target;
		}


		/// <summary>
		/// This state has no OnUpdate; it ends only when the menu fade invokes OnExeBack.
		/// </summary>
		override public void			OnEnter( MemoriaStateCtrl context ) {

			Transform powerup_result = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.PowerupResult );
			powerup_result.GetComponent< MemoriaInfoPowerupResult >().SetData( powerup_target_ );
	
			context.memoria_main.menu_fade.SetCallBack( OnExeBack );

			context.effect_controller.Play( MemoriaEffectController.MemoriaEffectType.Powerup , 0);
		}

		/// <summary>
		/// Cleanup lives in OnExit so the result prefab, effect and model depth are reset however
		/// the state is left.
		/// </summary>
		override public void			OnExit( MemoriaStateCtrl context ) {
			context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.PowerupResult );
			context.effect_controller.Stop( MemoriaEffectController.MemoriaEffectType.Powerup  );
			context.ChangeModelDepthForEffectState( false );
		}

		private void					OnExeBack() {
			owner.memoria_main.menu_fade.fade_in( 0 );
			// The callback is cleared so later fades do not re-run OnExeBack.
			owner.memoria_main.menu_fade.SetCallBack( null  );
			SetState( new PowerupTabState( powerup_target_ ) );
		}
	}


	public class MemoriaWindowState : MemoriaStateBase {


		/// <summary>
		/// Resets every flag OnUpdate polls before loading the model, so stale presses from a
		/// previous state are not acted on.
		/// </summary>
		override public void			OnEnter( MemoriaStateCtrl context ) {

			context.memoria_main.is_back				= false;
			context.memoria_main.is_exe_push			= false;
			context.memoria_main.is_open_select_window	= false;
			context.memoria_main.tab_manager.info_button.is_push = false;
			context.memoria_main.tab_manager.SetWindowActive( true );
			context.memoria_main.tab_manager.SetInfoWindowActive( false );
			context.memoria_main.tab_manager.SetInfoButtonActive( true );

			context.model_initializer.Load( context.memoria_main.memoria_param );
		}

		override public void			OnExit( MemoriaStateCtrl context ) {
			button_system.back_key.Pop();
		}

		/// <summary>
		/// Priority order is back, then execute, then info button; only one transition happens per
		/// frame.
		/// </summary>
		override public void			OnUpdate( MemoriaStateCtrl context ) {

			if( context.memoria_main.is_back ) {
				SetState<MemoriaSelectState>();

			} else if( context.memoria_main.is_exe_push ) {
				SetState<MemoriaCheckState>();

			} else if( context.memoria_main.tab_manager.info_button.is_push ) {
				SetState<MemoriaInfoState>();
			}

		}

	}



	public class PowerupTabState : MemoriaStateBase {

		private UserEquipParam									powerup_target_;
		/// <summary>
		/// Filled when page 2 is shown and handed to MemoriaEmblemConnectState on a symbol powerup.
		/// </summary>
		private System.Collections.Generic.KeyValuePair<CommonCostUI.CostKind, int>	symbol_cost_;


		public PowerupTabState( UserEquipParam powerup_target ) {
			powerup_target_ = powerup_target;
		}


		override public void			OnEnter( MemoriaStateCtrl context ) {

			button_system.back_key.Push( BackToEquipSelection );
			button_system.back_key.enabled = true;

			// Pass handler to restore the model camera depth
			context.memoria_main.SetOpenInfoButton( powerup_target_, ()=> {
				// 10 is the same value as model_depth_on_default_'s initial setting, written
				// directly rather than through the helper.
				context.model_camera_.depth = 10;
			} );

			Transform cost_amount = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.CostAmount );
			var cost_amount_script = cost_amount.GetComponent< CostAmount >();
			cost_amount_script.mode_ = CostAmount.Mode.ShowHolding;
			cost_amount_script.show_kind = CommonCostUI.CostKind.StrengthenStone;

			Transform powerup_tab = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.PowerupTab );
			var tab_manager = powerup_tab.GetComponent< Common.UI.TabManagerForSpawn >();

			// Coming back from any connect or effect state, the tab is only refreshed. The early
			// return skips Initialize and the model load at the end.
			if( owner.PreviousStateIs< MemoriaEmblemEffectState >()		||
				owner.PreviousStateIs< MemoriaTrainingEffectState >()	||
				owner.PreviousStateIs< MemoriaEvolutionEffectState >()	||
				owner.PreviousStateIs< MemoriaTrainingConnectState  >()	||
				owner.PreviousStateIs< MemoriaEvolutionConnectState >()	||
				owner.PreviousStateIs< MemoriaEmblemConnectState  >()	
			) {
				tab_manager.UpdatePage();
				return;

			} else {
				// Symbol content not opened (status index 2 is 0): page index 2 gets
				// ShowSymbolLocked as its handler. This check runs before the attached-symbol
				// check.
				if( game_system.data_system.user_param.content_open_status[ 2 ] == 0 ) {
					tab_manager.Initialize(
						null,
						OnPageShown,
						OnPageShown,
						new System.Collections.Generic.Dictionary<int, System.Action>() {
							{ 2, ()=>{ ShowSymbolLocked(); } }
						}
					);
				}
				else if( powerup_target_.symbol.Count == 0 ) {
					tab_manager.Initialize(
						null,
						OnPageShown,
						OnPageShown,
						new System.Collections.Generic.Dictionary<int, System.Action>() {
							{ 2, ()=>{ ShowSymbolNotAttached(); } }
						}
					);
				}
				else {
					tab_manager.Initialize(
						null,
						OnPageShown,
						OnPageShown
					);
				}
			}

			context.model_initializer.Load( powerup_target_ );
		}



		/// <summary>
		/// Releases the model and despawns both prefabs before leaving. OnExit then pops the back
		/// key and removes the info button.
		/// </summary>
		private void BackToEquipSelection()
		{
			owner.model_initializer.Release();
			owner.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.PowerupTab );
			owner.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.CostAmount );
			this.SetState<MenuMemoria.SelectPowerupEquipState>();
		}

		override public void OnExit( MemoriaStateCtrl context ) {
			owner.memoria_main.DespawnOpenInfoButton();
			button_system.back_key.Pop();
			button_system.back_key.enabled = false;
		}





		private void				ShowSymbolLocked() {
			var param = new PopupParam();
			param.header_text_key_	= "memoria_symbol_locked";
			param.popup_text_key_	= "memoria_symbol_locked_mission";
			param.popup_mode_		= PopupMode.Normal;
			// Close is bound as a method group, so OK just closes the popup.
			param.ok_call_back_		= popup_system.Close;
			popup_system.param_ = param;	
			popup_system.OpenWindow();		
		}


		private void				ShowSymbolNotAttached() {
			var param = new PopupParam();
			param.header_text_key_	= "memoria_symbol_not_attached";
			param.popup_text_key_	= "memoria_symbol_how_attach";
			param.popup_mode_		= PopupMode.Normal;
			param.ok_call_back_		= popup_system.Close;
			popup_system.param_ = param;	
			popup_system.OpenWindow();		
		}




		/// <summary>
		/// Every page gets the target through MemoriaInfoBase, then is wired by index: 0 power-up
		/// (level and unit callbacks in that order), 1 evolution, 2 symbol. Each reports its
		/// guidance key to the tutorial system.
		/// </summary>
		private void OnPageShown( int page_index, GameObject page_object )
		{
			var info = page_object.GetComponent< MemoriaInfoBase >();
			info.SetData( powerup_target_ );

			switch( page_index ) {
			case 0:
				var powerup_page = page_object.GetComponent<MemoriaPowerupPage>();
				powerup_page.SetCallback( new System.Action<bool>[] { on_powerup_by_level, on_powerup_by_unit } );
				GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("GUIDANCE_POWERUP_TAB_STATE");
				break;
			case 1:
				var evolution_page = page_object.GetComponent<MemoriaEvolutionPage>();
				evolution_page.Setcallback( on_evolution );
				GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("GUIDANCE_EVOLUTION_TAB_STATE");
				break;
			case 2:
				var symbol_page = page_object.GetComponent<MemoriaSymbolPage>();
				symbol_page.Setcallback( on_powerup_symbol );
				// The cost pair is taken when page 2 is shown; a symbol powerup before that would
				// send the default pair.
				symbol_cost_ = symbol_page.cost_id_amount_pair;
				GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("GUIDANCE_SYMBOL_TAB_STATE");
				break;
			}
		}

		/// <summary>
		/// exec false means the page refused. The message is "already max" when level equals
		/// GetLevelMax(), otherwise "not enough stone".
		/// </summary>
		public void on_powerup_by_level( bool exec ) {
			if( exec ) {
				owner.memoria_main.training_cnt = 1;
				SetState( new MemoriaTrainingConnectState( powerup_target_ ) );
			} else {
				var target = powerup_target_;
				int level_max = target.GetLevelMax();
				var param = new PopupParam();
				param.header_text_key_	= "memoria_cant_powerup";
				if( level_max == target.level ) {
					param.popup_text_key_	= "memoria_already_max_level";
				} else {
					param.popup_text_key_	= "memoria_not_enough_powerup_stone";
				}
				param.popup_mode_		= PopupMode.Normal;
				param.ok_call_back_		= popup_system.Close;
				popup_system.param_ = param;	
				popup_system.OpenWindow();		
			}
		}

		private void	on_powerup_by_unit( bool exec ) {
			if( exec ) {
				// Levels up to the cap, at most 10 at once. Example: max 50, level 45 → 5; level
				// 20 → min(30, 10) = 10.
				owner.memoria_main.training_cnt = System.Math.Min( powerup_target_.GetLevelMax() - powerup_target_.level, 10 );
				SetState( new MemoriaTrainingConnectState( powerup_target_ ) );
			} else {
				var target = powerup_target_;
				int level_max = target.GetLevelMax();
				var param = new PopupParam();
				param.header_text_key_	= "memoria_cant_powerup";
				if( level_max == target.level ) {
					param.popup_text_key_	= "memoria_already_max_level";
				} else {
					param.popup_text_key_	= "memoria_not_enough_powerup_stone";
				}
				param.popup_mode_		= PopupMode.Normal;
				param.ok_call_back_		= popup_system.Close;
				popup_system.param_ = param;	
				popup_system.OpenWindow();		
			}
		}

		/// <summary>
		/// Failure message priority: max rarity first, then level below max, otherwise missing
		/// evolution stones.
		/// </summary>
		private void	on_evolution( bool exec ) {
			if( exec ) {
				SetState( new MemoriaEvolutionConnectState( powerup_target_ ) );
			} else {
				var target = powerup_target_;
				var param = new PopupParam();
				param.header_text_key_	= "memoria_cant_evolution";
				if( target.rare == MemoriaSettings.k_max_rarity ) {
					param.popup_text_key_	= "memoria_already_max_rarity";
				} else if( target.level < target.GetLevelMax() ) {
					param.popup_text_key_	= "memoria_not_enough_level";
				} else {
					param.popup_text_key_	= "memoria_not_enough_evolution_stone";
				}
				param.popup_mode_		= PopupMode.Normal;
				param.ok_call_back_		= popup_system.Close;
				popup_system.param_ = param;	
				popup_system.OpenWindow();		
			}
		}

		private void	on_powerup_symbol( bool exec ) {
			if( exec ) {
				SetState( new MemoriaEmblemConnectState( powerup_target_, symbol_cost_ ) );
			} else {
				// Reads the first symbol only and compares its level with the cap for that
				// symbol's rarity.
				var symbol = powerup_target_.symbol[ 0 ];
				var param = new PopupParam();
				param.header_text_key_	= "memoria_cant_powerup_symbol";
				if( symbol.level >= MemoriaSettings.k_max_symbol_level( symbol.GetSymbolRarity() ) ) {
					param.popup_text_key_	= "memoria_already_max_symbol_level";
				} else {
					param.popup_text_key_	= "memoria_not_enough_powerup_stone";
				}
				param.popup_mode_		= PopupMode.Normal;
				param.ok_call_back_		= popup_system.Close;
				popup_system.param_ = param;	
				popup_system.OpenWindow();		
			}
		}

	}





	public class RaiseRackState : MemoriaStateBase {

		private UserEquipParam	base_;
		private UserEquipParam	material_;
		/// <summary>
		/// Taken from the constructor's use_stone argument and forwarded to the page and the
		/// material selection state.
		/// </summary>
		private bool is_material_selected_;
		/// <summary>
		/// Base id and its parent id, passed to SelectRaiseRackMaterialState.
		/// </summary>
		private System.Collections.Generic.List<int> selectable_master_ids_;

		public RaiseRackState( UserEquipParam raise_target, UserEquipParam material, bool use_stone ) {
			base_ = raise_target;
			material_ = material;
			is_material_selected_ = use_stone;
		}


		override public void		OnEnter( MemoriaStateCtrl context ) {
			
			button_system.back_key.Push( OnBackKey );
			button_system.back_key.enabled = true;

			// Pass handler to restore the model camera depth
			context.memoria_main.SetOpenInfoButton( base_, ()=> {
				context.model_camera_.depth = 10;
			} );

			var user_param = game_system.data_system.user_param;
			// Searches the costume or weapon list by id, chosen by the base's kind; the parent
			// uses its own dictionary kind. The OR of these and the item check is SetData's fourth
			// argument.
			var target_list = ( base_.kind_ == MemoriaKind.Costume )? user_param.costume_list : user_param.weapon_list;
			bool is_base_in_party = target_list.Exists( eq => eq.id == base_.id );

			var parent_id = base_.GetDictionaryData().parent_id;
			var parent_list = ( Utility.GetDictionaryKind_Enum( parent_id ) == GameDefine.TYPE.ITEM_TYPE_COSTUME )? user_param.costume_list : user_param.weapon_list;
			bool is_parent_in_party = parent_list.Exists( eq => eq.id == parent_id );

			bool is_skill_raiser_in_party = user_param.item_list.Exists(item => item.id == 70400001);
			selectable_master_ids_ = new System.Collections.Generic.List<int>() { base_.id, parent_id };

			var raise_rack_page = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.RaiseRackPage );
			var raise_rack_page_script = raise_rack_page.GetComponent< MemoriaRaiseRackPage >();
			raise_rack_page_script.SetData( base_, material_, is_material_selected_, is_base_in_party || is_parent_in_party || is_skill_raiser_in_party);
			raise_rack_page_script.execute_button_callback = OnExecuteButton;
			raise_rack_page_script.cost_select_button_callback = OnCostSelectButton;
			// The model loads only when arriving from either selection state. OnCostSelectButton
			// releases it before going to material selection, so returning reloads it.
			if (context.PreviousStateIs<SelectRaiseRackEquipState>() || context.PreviousStateIs<SelectRaiseRackMaterialState>())
			{
				context.model_initializer.Load(base_);
			}

			Transform cost_amount = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.CostAmount );
			var cost_amount_script = cost_amount.GetComponent< CostAmount >();
			cost_amount_script.mode_ = CostAmount.Mode.ShowHolding;
			cost_amount_script.show_kind = CommonCostUI.CostKind.MagicStone;

		}

		override public void OnExit( MemoriaStateCtrl context ) {
			owner.memoria_main.DespawnOpenInfoButton();
			button_system.back_key.Pop();
			button_system.back_key.enabled = false;
		}


		/// <summary>
		/// Despawns the page and cost display and releases the model before going back to equip
		/// selection.
		/// </summary>
		private void OnBackKey() {
			owner.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.RaiseRackPage );
			owner.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.CostAmount );
			owner.model_initializer.Release();
			this.SetState<MenuMemoria.SelectRaiseRackEquipState>();
		}


		/// <summary>
		/// exec true releases the model and carries base, material, flag and selectable ids into
		/// material selection.
		/// </summary>
		private void			OnCostSelectButton( bool exec ) {
			if( exec ) {
				owner.model_initializer.Release();
				SetState( new SelectRaiseRackMaterialState( base_, material_, is_material_selected_, selectable_master_ids_ ) );	
			}
			else {
				CreateErrorPopup( "memoria_header_selection_failed", "memoria_no_material_and_stone" );
			}
		}

		/// <summary>
		/// On failure with an unusable material, locked-and-support is tested before locked or
		/// support alone. Otherwise the "material required" message is shown.
		/// </summary>
		private void			OnExecuteButton( bool exec ) {
			if( exec ) {
				CheckMaterialType();	
			}
			else {
				if( material_ != null && !material_.can_be_material ) {
					if( material_.is_lock && material_.is_main ) {
						CreateErrorPopup(
							"memoria_header_selection_failed",
							"memoria_is_support_and_locked"
						);
					} else if( material_.is_lock ) {
						CreateErrorPopup(
							"memoria_header_selection_failed",
							"memoria_is_locked_equip"
						);
					} else if( material_.is_main ) {
						CreateErrorPopup(
							"memoria_header_selection_failed",
							"memoria_is_support_equip"
						);
					}
				} else {
					CreateErrorPopup(
						"memoria_header_selection_failed",
						"memoria_material_required"
					);
				}
			}
		}


		/// <summary>
		/// With no material the confirmation checks are skipped and the connect request follows
		/// directly.
		/// </summary>
		private void		CheckMaterialType() {
			if( material_ == null ) {
				TransitToConnectState();
			} else {
				CheckRarity();
			}
		}



		/// <summary>
		/// Rarity at or above k_notifiy_rarity asks for confirmation; "yes" continues to
		/// CheckHighSkill, "no" just closes.
		/// </summary>
		private void		CheckRarity() {
			if( material_.rare >= MemoriaSettings.k_notifiy_rarity ) {
				CreateSelectPopup( 
					"memoria_header_agreement_material", 
					"memoria_agreement_high_rare", 
					new WindowCallBack( CheckHighSkill ), 
					null 
				);
			} else {
				CheckHighSkill();
			}

		}


		/// <summary>
		/// Counts unlocked non-dummy skills and subtracts one per skill from their level sum.
		/// Example: levels 1, 3, 4 → 8 - 3 = 5, which exceeds a rack of 4 and asks for
		/// confirmation. The query is evaluated twice, once by Count and once by Sum.
		/// </summary>
		private void		CheckHighSkill() {
			var skill_list	= new EquipSkillList( material_ );
			var learned_skills =
				from skill in skill_list.all_skills_but_dummy
				where skill.is_unlocked
				select skill;
			int num_of_skill				= learned_skills.Count();
			var sum_of_skill_level			= learned_skills.Sum( skill => skill.skill_level );
			int level_over_minimum_skill	= sum_of_skill_level - num_of_skill;

			if( level_over_minimum_skill > material_.rack ) {
				CreateSelectPopup(
					"memoria_header_agreement_material",
					"memoria_agreement_high_skill",
					new WindowCallBack( TransitToConnectState ),
					null
				);
			} else {
				TransitToConnectState();
			}
		}


		/// <summary>
		/// material_ may be null here when CheckMaterialType took the no-material path.
		/// </summary>
		private void		TransitToConnectState() {
			SetState( new MemoriaSkillConnectState( base_, material_ ) );
		}

	}

	/// <summary>
	/// Adds no members to MemoriaWindowBase.
	/// </summary>
	public class MemoriaArosalResultWindow : MemoriaWindowBase {
	}


}
