/*
 * State machine for the quest result screen, built on StateContextBase with QuestResultInitState
 * as the start state. On entry each nested state records its name through PushState, then runs a
 * coroutine on the controller that picks the next state with SetState. The flow runs Init, then
 * API, which sends the battle summary and refreshes the piece recipe list. From API it goes Load,
 * Start, Play, Wait, End when quest data has is_result set, otherwise Wait and End. End fades out,
 * despawns the Menu and QuestResult pools and loads the scene stored in
 * misson_result_scene.next_scene.
 */
using UnityEngine;
using System.Collections;


/**
 * @brief クエスト結果のステートを管理するクラス
 */
public class QuestResultStateCtrl : StateContextBase<
									QuestResultStateCtrl,
									QuestResultStateCtrl.QuestResultInitState
									>
{
	//----------------------------------------------------------//
	// public.

	/**
	 * @brief 現在実行しているステストの取得
	 */
	public string currentState_ = null;

	//----------------------------------------------------------//
	// private.

	[SerializeField]
	private QuestResultMain quest_result_main_ = null;				// クエスト結果のメインクラス

	/**
	 * @brief メインクラスを返す
	 */
	public QuestResultMain quest_result_main
	{
		get {return quest_result_main_;}
	}

	/**
	 * @brief ステートをプッシュする
	 */
	public void PushState( StateBase<QuestResultStateCtrl> type )
	{
		// Writes the entered state's runtime type name, with the given prefix text removed, into
		// currentState_.
		currentState_ = type.GetType().ToString().Replace( "QuestResultStateCtrl.", string.Empty );
	}

	// ステート
	// クエスト結果API通信
	public class QuestResultAPIState : StateBase<QuestResultStateCtrl>
	{
		QuestResultStateCtrl	state_ctrl_;
		GameSystem				game_system_		= null;

		/// <summary>
		/// Each API state instance owns its request objects: one reports the quest result, the
		/// other fetches the restoration recipe list.
		/// </summary>
		private questResultAPI quest_result_api_ = new questResultAPI();
		private PieceAPI.PieceGetRestorationList piece_api_ = new PieceAPI.PieceGetRestorationList();

		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			game_system_ = GameSystem.instance;
			// The controller is cached because the API callbacks run later, outside this call, and
			// still need it for SetState.
			state_ctrl_	= state_ctrl;
			state_ctrl_.PushState( this );
			state_ctrl_.StartCoroutine( stateCoroutine() );
		}

		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine()
		{
			// Waits one frame before reading battle data and building the request.
			yield return null;
			DataSystem dataSystem = game_system_.data_system;

			// When the result request completes, it chains into the piece list request, whose
			// success leads to EndApi. The state therefore changes only after both calls finish.
			quest_result_api_.on_end += () =>
			{
				GetPieceList();
			};

			string session_id = dataSystem.user_param.session_id;
			string missionAction = "";
			questResultAPI.MissionAction actionData = new questResultAPI.MissionAction();
			// Starts as retire, which is also the value kNONE leaves in place.
			GameDefine.MISSION_RESULT_TYPE resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE;
			BattleDataSystem battleDataSystem = game_system_.data_system.battle_data_system;

			// Maps the battle outcome to the result type sent to the server. A clear with 0 dead
			// players becomes perfect clear, and a clear with 1 or more dead becomes clear. Retire
			// and party wipe both become retire.
			switch( battleDataSystem.battle_result.result )
			{
			case BattleDataSystem.BATTLE_RESULT.kNONE:			break;
			case BattleDataSystem.BATTLE_RESULT.kCLEAR:
				{
					// 戦闘不能者がいなければ完全クリアにする
					if( battleDataSystem.battle_result.total_dead_player_count == 0 )
					{
						resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_PERFECT_CLEAR;
					}
					else
					{
						resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_CLEAR;
					}
				}
				break;
			case BattleDataSystem.BATTLE_RESULT.kRETIRE:		resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE;	break;
			case BattleDataSystem.BATTLE_RESULT.kDEADPARTY:		resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE;	break;
			}
			// 戦闘の撃破数(種別)を送信
			actionData.enemy_kill_List = new System.Collections.Generic.List< questResultAPI.BattleNumber >();
			actionData.enemy_kill_List = game_system_.data_system.battle_data_system.battle_result.enemy_knock_down_list;
			actionData.total_damage				= game_system_.data_system.battle_data_system.battle_result.total_player_attack_damage;
			actionData.max_damage				= game_system_.data_system.battle_data_system.battle_result.max_player_attack_damage;
			actionData.total_over_kill_damage	= game_system_.data_system.battle_data_system.battle_result.total_player_attack_overkill_damage;
			actionData.total_hit				= game_system_.data_system.battle_data_system.battle_result.total_player_attack_hit_count;
			actionData.max_hit					= game_system_.data_system.battle_data_system.battle_result.max_player_attack_hit_count;
			actionData.total_kizuna_drive_count	= game_system_.data_system.battle_data_system.battle_result.total_kizuna_drive_count;
			actionData.total_chain_count		= game_system_.data_system.battle_data_system.battle_result.total_chain_count;
			actionData.action_turn				= game_system_.data_system.battle_data_system.battle_result.total_player_turn_count;
			actionData.wait_time				= game_system_.data_system.battle_data_system.battle_result.total_wait_time;
			actionData.player_dead				= game_system_.data_system.battle_data_system.battle_result.total_dead_player_count;
			actionData.roulette_count			= game_system_.data_system.battle_data_system.battle_result.total_roulette_start;
			actionData.roulette_power_up_stone	= game_system_.data_system.battle_data_system.battle_result.total_chain_strength_stone;
			actionData.roulette_friend_point	= game_system_.data_system.battle_data_system.battle_result.total_chain_friend_point;
			actionData.roulette_speedrun_point	= game_system_.data_system.battle_data_system.battle_result.total_chain_speedrun_point;
			// All collected stats are sent as one JSON string built by LitJson, with resultStatus
			// passed as its integer value.
			missionAction = LitJson.JsonMapper.ToJson( actionData );

			quest_result_api_.Request( session_id, missionAction, (int) resultStatus );
		}

		void EndApi()
		{
			// Sets the scene that the End state will load, then picks the path. With is_result
			// set, the result panels are loaded and played. Otherwise the flow goes to Wait, which
			// passes straight to End.
			QuestDataSystem questDataSystem = game_system_.data_system.quest_data_system;

			state_ctrl_.quest_result_main.misson_result_scene.next_scene = "Menu_Mission";


			if( questDataSystem.is_result )
			{
				state_ctrl_.SetState< QuestResultLoadState >();
			}
			else
			{
				state_ctrl_.SetState< QuestResultWaitState >();
			}
		}

		/// <summary>
		/// 記憶ピースデータリストを取得
		/// </summary>
		void GetPieceList()
		{
			// GetPieceSuccess is what moves the flow on to EndApi; if the success callback never
			// fires, the machine stays in this state.
			piece_api_.Request();
			piece_api_.on_succeeded += GetPieceSuccess;
		}

		/// <summary>
		/// 記憶ピース交換データ取得成功処理
		/// </summary>
		protected void GetPieceSuccess( WebClient.API.memoria.getRestorationListResponse res )
		{
			QuestDataSystem questDataSystem = game_system_.data_system.quest_data_system;
			// The shared menu piece list is cleared and then rebuilt from the response, so no
			// recipes from an earlier fetch remain.
			game_system_.data_system.menu_system.piece_list_.Clear();
			// Numbers recipes by their order in the response: the first gets 0, the third gets 2.
			int selectId = 0;//選択でのｎ番目

			foreach( WebClient.Struct.RestorationData data in res.restoration_list )
			{
				PieceRecipeData recipeData = new PieceRecipeData();
				recipeData.recipe_id_ = data.restoration_id;		//恒久復元ID
				recipeData.piece_id_ = data.use_item_id;			//使用アイテムID
				recipeData.need_count = data.comp_val;				//必要個数
				recipeData.exchange_item_id_ = data.change_item_id;	//交換後アイテムID
				recipeData.select_id_ = selectId;					//レシピ選択でのｎ番目
				GameSystem.instance.data_system.menu_system.piece_list_.Add( recipeData );
				++selectId;
			}
			// Clears is_piece on the result data before leaving the state.
			questDataSystem.result_data.is_piece = false;
			EndApi();
		}
	}

	//@brief	終了ステート
	public class QuestResultEndState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}

		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine( QuestResultStateCtrl state_ctrl )
		{
			GameSystem game_system = GameSystem.instance;

			// Fades out only when not returning from a tutorial mission and a fade is active. In
			// that case it waits for is_end before going on; otherwise it moves on at once.
			if( game_system.tutorial_system.is_returning_from_tutorial_mission == false )
			{
				if( Fade.instance.is_fade == true )
				{
					Fade.instance.fade_out( Color.black );
					while( true )
					{
						if( Fade.instance.is_end == true ) break;
						yield return null;
					}
				}
			}

			// Both pools are emptied before setScene, so pooled menu and result objects are
			// returned before the scene changes.
			game_system.pool_system.DespawnAll( "Menu" );
			game_system.pool_system.DespawnAll( "QuestResult" );
			game_system.scene_ctrl.setScene( state_ctrl.quest_result_main.misson_result_scene.next_scene );

			yield return null;
		}
	}

	//@brief	初期化ステート
	public class QuestResultInitState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine( QuestResultStateCtrl state_ctrl )
		{
			// Waits one frame, then moves to the API state.
			yield return null;
			state_ctrl.SetState< QuestResultAPIState >();
		}
	}

	//@brief	画面読込みステート
	public class QuestResultLoadState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine( QuestResultStateCtrl state_ctrl )
		{
			GameSystem			game_system				= GameSystem.instance;
			QuestResultMain		quest_result_main		= state_ctrl.quest_result_main;

			// Each of the result, pay and retry panels follows the same steps. It is spawned from
			// the QuestResult pool and parented under UICenter with zero offset and unit scale.
			// Its whole hierarchy is put on the UIMain layer, and then it is initialised.
			quest_result_main.mission_result_ctrl = game_system.pool_system.Spawn( "QuestResult", quest_result_main.prefab_mission_result.transform, Vector3.zero, Quaternion.identity ).GetComponent< MissionResultCtrl >();
			quest_result_main.mission_result_ctrl.transform.parent = quest_result_main.UICenter.transform;
			quest_result_main.mission_result_ctrl.transform.localPosition = Vector3.zero;
			quest_result_main.mission_result_ctrl.transform.localScale = Vector3.one;
			Utility.SetLayerAll( quest_result_main.mission_result_ctrl.transform, LayerMask.NameToLayer( "UIMain" ) );
			quest_result_main.mission_result_ctrl.Init();
			quest_result_main.mission_pay_ctrl = game_system.pool_system.Spawn( "QuestResult", quest_result_main.prefab_mission_pay.transform, Vector3.zero, Quaternion.identity ).GetComponent < MissionPayCtrl >();
			quest_result_main.mission_pay_ctrl.transform.parent = quest_result_main.UICenter.transform;
			quest_result_main.mission_pay_ctrl.transform.localPosition = Vector3.zero;
			quest_result_main.mission_pay_ctrl.transform.localScale = Vector3.one;
			Utility.SetLayerAll( quest_result_main.mission_pay_ctrl.transform, LayerMask.NameToLayer( "UIMain" ) );
			quest_result_main.mission_pay_ctrl.Init();
			quest_result_main.mission_retry_ctrl = game_system.pool_system.Spawn( "QuestResult", quest_result_main.prefab_mission_retry.transform, Vector3.zero, Quaternion.identity ).GetComponent < MissionRetryCtrl >();
			quest_result_main.mission_retry_ctrl.transform.parent = quest_result_main.UICenter.transform;
			quest_result_main.mission_retry_ctrl.transform.localPosition = Vector3.zero;
			quest_result_main.mission_retry_ctrl.transform.localScale = Vector3.one;
			Utility.SetLayerAll( quest_result_main.mission_retry_ctrl.transform, LayerMask.NameToLayer( "UIMain" ) );
			quest_result_main.mission_retry_ctrl.Init();
			// Shows the background and stops the loading indicator once all three panels exist.
			quest_result_main.result_bg.SetActive( true );

			game_system.now_loading.stop();

			// Each of the three fades is started only when it reports no fade in progress, and the
			// coroutine then waits for its is_end. A fade already in progress is passed over
			// without waiting.
			if( Fade.instance.is_fade == false )
			{
				Fade.instance.fade_in();
				while( true )
				{
					if( Fade.instance.is_end == true ) break;
					yield return null;
				}
			}
			if( game_system.fade_effect_ctrl.fade_effect.is_fade == false )
			{
				game_system.fade_effect_ctrl.fade_effect.is_out = true;
				while( true )
				{
					if( game_system.fade_effect_ctrl.fade_effect.is_end == true ) break;
					yield return null;
				}
			}
			if( game_system.fade_effect_ctrl.failure_effect.is_fade == false )
			{
				game_system.fade_effect_ctrl.failure_effect.is_out = true;
				while( true )
				{
					if( game_system.fade_effect_ctrl.failure_effect.is_end == true ) break;
					yield return null;
				}
			}
			
			yield return null;

			// Goes to the Start state, which hands straight on to Play.
			state_ctrl.SetState< QuestResultStartState >();
		}
	}

	//@brief	再生ステート
	public class QuestResultPlayState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			// 初期化
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( questCoroutine( state_ctrl ) );

		}

		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
			// 特に処理はない
		}

		/// <summary>
		/// クエストの再生状態を管理するコルーチン
		/// </summary>
		private IEnumerator questCoroutine( QuestResultStateCtrl state_ctrl )
		{
			// リザルトの処理
			MissonResultScene misson_result_scene_ = state_ctrl.quest_result_main.misson_result_scene;
			// Initialises and plays the result presentation, then polls is_end every frame. The
			// state moves to Wait one frame after the presentation ends.
			misson_result_scene_.init();
			misson_result_scene_.play();
			while( true )
			{
				// 終了していたらステートを抜ける
				if( misson_result_scene_.is_end == true )
				{
					break;
				}
				yield return null;
			}

			yield return null;

			state_ctrl.SetState< QuestResultWaitState >();

			yield return null;
		}
	}
	
	//@brief	ミッションリザルト開始ステート
	public class QuestResultStartState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}

		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine( QuestResultStateCtrl state_ctrl )
		{
			// Unity runs a coroutine synchronously up to its first yield, so this SetState takes
			// place during OnEnter itself.
			state_ctrl.SetState< QuestResultPlayState >();
			yield return null;
		}
	}
	
	//@brief	待機ステート
	public class QuestResultWaitState : StateBase<QuestResultStateCtrl>
	{
		public override void OnEnter( QuestResultStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}

		public override void OnUpdate( QuestResultStateCtrl state_ctrl )
		{
		}

		private IEnumerator stateCoroutine( QuestResultStateCtrl state_ctrl )
		{

			// Passes straight to End; both the played-result path and the no-result path reach End
			// through here.
			state_ctrl.SetState< QuestResultEndState >();
			yield return null;
		}
	}
}
