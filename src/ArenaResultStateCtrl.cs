/*
 * Runs the arena result screen as a chain of nested states: Init, Load, Start, Play, Wait, End.
 * Load shows the background. Play closes the loading screen, reports the outcome through either
 * the defense or the arena result API, and fades in. It then opens the result window and spawns
 * the experience, point and PvP plates, waits for the player's push, closes everything and fades
 * out. End despawns the pooled objects and moves to "Menu_Arena" after a clear, or to "Menu_Lose"
 * otherwise. Each OnEnter records its state name and starts a coroutine on the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステートパターン
/// </summary>
public class ArenaResultStateCtrl : StateContextBase<ArenaResultStateCtrl, ArenaResultStateCtrl.ArenaResultInitState>
{
	// 現在のステート
	public string currentState_;

	[SerializeField]
	private ArenaReslutMain arena_result_main_;

	public ArenaReslutMain arena_result_main
	{
		get { return arena_result_main_; }
	}

	/// <summary>
	/// Strips any occurrence of "ArenaResultStateCtrl." from the state's runtime type name before
	/// storing it in currentState_.
	/// </summary>
	public void PushState(StateBase<ArenaResultStateCtrl> type)
	{
		// ステートの切り替わりタイミングで記録する
		currentState_ = type.GetType().ToString().Replace("ArenaResultStateCtrl.", string.Empty);
	}

	#region States
	/// <summary>
	/// Final state: it cleans up the pools and changes scene without setting another state.
	/// </summary>
	public class ArenaResultEndState : StateBase<ArenaResultStateCtrl>
	{
		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);

			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{

		}

		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			yield return null;

			var game_system = GameSystem.instance;

			// Despawning is skipped when the pool system is absent, and the scene change still
			// happens.
			if (game_system.pool_system != null)
			{
				// Clears both the menu objects and the result plates spawned under "ArenaResult"
				// before leaving.
				game_system.pool_system.DespawnAll("Menu");
				game_system.pool_system.DespawnAll("ArenaResult");
			}

			BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;
			string next_scene = string.Empty;
			// Only kCLEAR leads back to the arena menu; every other result goes to "Menu_Lose".
			if (battle_data_system.battle_result.result == BattleDataSystem.BATTLE_RESULT.kCLEAR)
			{
				next_scene = "Menu_Arena";
			}
			else
			{
				next_scene = "Menu_Lose";
			}

            game_system.scene_ctrl.setScene(next_scene, null);
		}
	}

	/// <summary>
	/// Entry state; after one frame it moves to ArenaResultLoadState.
	/// </summary>
	public class ArenaResultInitState : StateBase<ArenaResultStateCtrl>
	{
		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaResultLoadState>();
		}
	}

	public class ArenaResultLoadState : StateBase<ArenaResultStateCtrl>
	{
		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{

		}

		/// <summary>
		/// Shows the background first, then waits one frame before passing to
		/// ArenaResultStartState.
		/// </summary>
		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			// 背景の表示
			state_ctrl.arena_result_main.bg_plate.gameObject.SetActive(true);

			// ロード待ち
			yield return null;

			state_ctrl.SetState<ArenaResultStartState>();
		}
	}

	public class ArenaResultPlayState : StateBase<ArenaResultStateCtrl>
	{
        /// <summary>
        /// Item IDs handed to the point plate's AddItem for the stone and medal rows.
        /// </summary>
        private const int ITEM_ID_MEDAL     = 70800001;
        private const int ITEM_ID_STONE     = 70200001;

        /// <summary>
        /// Request objects held by the state instance and polled through is_end.
        /// </summary>
        private arenaResultAPI arena_api_ = new arenaResultAPI();
        private defenseArenaResultAPI defense_api_ = new defenseArenaResultAPI();

		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			var game_system = GameSystem.instance;
			// ローディング画面を閉じる
			game_system.loading.end();

			// The loading screen is ended before the state is recorded and the coroutine starts.
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			var arena_result_ctrl = state_ctrl.arena_result_main.arena_result_ctrl;
			var game_system = GameSystem.instance;
			var fade = game_system.fade;

			bool win = false;

			int battle_result = 0;

			BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;

			// Only kCLEAR sends 1 and marks a win; every other result sends 0 with win false.
			switch (battle_data_system.battle_result.result)
			{
				case BattleDataSystem.BATTLE_RESULT.kNONE:
					break;
				case BattleDataSystem.BATTLE_RESULT.kCLEAR:
					battle_result = 1;
					win = true;
					break;
				case BattleDataSystem.BATTLE_RESULT.kRETIRE:
					break;
				case BattleDataSystem.BATTLE_RESULT.kDEADPARTY:
					break;
			}

            var data_system = game_system.data_system;

			{
				var arena_system = data_system.arena_system;
				// A revenge battle reports through the defense API using defense_record_id cast to
				// int. Otherwise the result is sent through the arena API with the opponent's ID.
				// Either way the coroutine waits only on is_end before continuing.
				if(data_system.arena_system.revenge ==true )
				{
					var session_id = data_system.user_param.session_id;
					int defense_recoad_id =(int)arena_system.defense_record_id;
					// 防御ベース通信開始
					defense_api_.Request(session_id, defense_recoad_id, battle_result);
					while (true)
					{
						if (defense_api_.is_end) break;
						yield return null;
					}
				}
				else
				{
				var session_id = data_system.user_param.session_id;
				int opponent_user_id = arena_system.battle_Player_id;
				// アリーナ結果通信開始
				arena_api_.Request(session_id, opponent_user_id, battle_result);
				while (true)
				{
					if (arena_api_.is_end) break;
					yield return null;
				}
			}
			}

			// The win or lose title is set after the server round trip and before the fade.
			arena_result_ctrl.init();

			Color fade_color = Color.white;

			// A retire fades in with black; every other result uses white.
			if (battle_data_system.battle_result.result ==
				BattleDataSystem.BATTLE_RESULT.kRETIRE)
			{
				fade_color = Color.black;
			}

			fade.fade_in(fade_color);
			while (true)
			{
				if (fade.is_end) break;
				yield return null;
			}

			// The window's body appears here, and any push made before this point is cleared by
			// open.
			arena_result_ctrl.open();
			while (true)
			{
				if (arena_result_ctrl.is_open) break;
				yield return null;
			}

			{
                // Expプレート
                var result_main             = state_ctrl.arena_result_main;
                // Spawns under the "ArenaResult" tag, then reparents and resets the local position
                // and scale so the plate sits at its parent's origin.
                var exp_info_plate          = game_system.pool_system.Spawn("ArenaResult", result_main.prefab_exp_info_plate.transform, Vector3.zero, Quaternion.identity);
                exp_info_plate.parent       = result_main.exp_info_plate_parent;
                exp_info_plate.localPosition = Vector3.zero;
                exp_info_plate.localScale    = Vector3.one;
				// Stored on the main object so that the closing step below can find the plate
				// again.
				result_main.exp_info_plate    = exp_info_plate.GetComponent<ResultExpInfoPlate>();
				var exp_ctrl                = exp_info_plate.GetComponent<ExpResultCtrl>();
				// Given the pool tag and the win flag from the switch above.
				exp_ctrl.Init("ArenaResult", win);

                exp_ctrl.open();
                exp_ctrl.play();
            }

			{
                // Pointプレート
                var result_main             = state_ctrl.arena_result_main;
                var arena_system            = GameSystem.instance.data_system.arena_system;
                var point_info_plate        = game_system.pool_system.Spawn("ArenaResult", result_main.prefab_point_info_plate.transform, Vector3.zero, Quaternion.identity);
                point_info_plate.parent     = result_main.point_info_plate_parent;
                point_info_plate.localPosition = Vector3.zero;
                point_info_plate.localScale    = Vector3.one;
				result_main.point_info_plate    = point_info_plate.GetComponent<ResultPointInfoPlate>();
				var point_ctrl              = point_info_plate.GetComponent<PointResultCtrl>();
				point_ctrl.Init();
                    // The plate is opened before its items are added and before play starts.
                    point_ctrl.open();

                    var quest_data_system = game_system.data_system.quest_data_system;
                    // The stone count comes from the quest result data and the medal count from
                    // the arena system's add_medal.
                    int stone_num = quest_data_system.result_data.material;
                    point_ctrl.AddItem(ITEM_ID_STONE,              stone_num);
                    point_ctrl.AddItem(ITEM_ID_MEDAL,              arena_system.add_medal);

                    point_ctrl.play();
			}
			{
                // PVPプレート
                var result_main             = state_ctrl.arena_result_main;
                var pc_plate                = game_system.pool_system.Spawn("ArenaResult", result_main.prefab_pvp_info_plate.transform, Vector3.zero, Quaternion.identity);
                pc_plate.parent             = result_main.pvp_info_plate_parent;
                pc_plate.localPosition = Vector3.zero;
                pc_plate.localScale    = Vector3.one;
				result_main.pvp_info_plate    = pc_plate.GetComponent<ArenaResultPvpInfoPlate>();
				var pc_ctrl                 = pc_plate.GetComponent<ArenaResultPvpInfoCtrl>();
				// Init hides the body and resets the animation before open plays it.
				pc_ctrl.Init();
				pc_ctrl.open();
				pc_ctrl.play();
			}

			// Blocks until the result window's push is called; the sound effect plays once when
			// that happens.
			while (true)
			{
				if (arena_result_ctrl.is_push)
				{
					GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
					break;
				}
				yield return null;
			}

			{
				// 各プレートを閉じる
				var result_main = state_ctrl.arena_result_main;
				// The plates are fetched from the fields assigned after spawning above.
				var exp_ctrl = result_main.exp_info_plate.GetComponent<ExpResultCtrl>();
				exp_ctrl.close();
				var point_ctrl = result_main.point_info_plate.GetComponent<PointResultCtrl>();
				point_ctrl.close();
				var pc_ctrl = result_main.pvp_info_plate.GetComponent<ArenaResultPvpInfoCtrl>();
				pc_ctrl.close();

				while (true)
				{
					// All three plates close in parallel, and the window closes only after every
					// one reports is_close.
					if (exp_ctrl.is_close && point_ctrl.is_close && pc_ctrl.is_close) break;
					yield return null;
				}
			}

            // 閉じる
			arena_result_ctrl.close();
			while (true)
			{
				if (arena_result_ctrl.is_close) break;
				yield return null;
			}



			// フェード
			fade.fade_out(Color.black);
			while (true)
			{
				if (fade.is_end) break;
				yield return null;
			}

			// 終わり
			yield return null;

			// Moves on to Wait, which passes to End after one frame.
			state_ctrl.SetState<ArenaResultWaitState>();
		}
	}

    /// <summary>
    /// Pass-through state: after one frame it moves to ArenaResultPlayState.
    /// </summary>
    public class ArenaResultStartState : StateBase<ArenaResultStateCtrl>
	{
		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{

		}

		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaResultPlayState>();
		}
	}

	/// <summary>
	/// Pass-through state: after one frame it moves to ArenaResultEndState.
	/// </summary>
	public class ArenaResultWaitState : StateBase<ArenaResultStateCtrl>
	{
		public override void OnEnter(ArenaResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaResultStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaResultEndState>();
		}
	}
	#endregion
}
