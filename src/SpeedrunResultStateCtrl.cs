/*
 * Drives the speedrun result screen as a chain of nested states. Each state enters through the
 * controller, records itself with PushState and runs its work in a coroutine started on the
 * controller, then moves on with SetState. Normal results go Init, Load, Start, result API, Play,
 * Wait, End. A retire or wiped party goes Init, retire API, Load, then Play for a Retire result
 * type. The come-back state is inserted when no mission id remains after the result request.
 * States share data through GameSystem.instance. The battle result picks the first branch,
 * speedrun_system.result_type_ selects the Return, Retire or normal screens, and a mission_id of
 * zero selects the final-floor handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API.quest;

public class SpeedrunResultStateCtrl : StateContextBase<SpeedrunResultStateCtrl, SpeedrunResultStateCtrl.SpeedrunResultInitState>
{
	/// <summary>
	/// Type name of the most recently entered state, written by PushState from every state's
	/// OnEnter.
	/// </summary>
	public string currentState_;
	[SerializeField]
	private SpeedrunResultMain speedrun_result_main_;

	public SpeedrunResultMain speedrun_result_main { get { return speedrun_result_main_; } }

	/// <summary>
	/// Only records the state's runtime type name, with the literal text "SpeedrunResultStateCtrl."
	/// removed, into currentState_; it never changes which state is active, which is SetState's
	/// job.
	/// </summary>
	public void PushState(StateBase<SpeedrunResultStateCtrl> type)
	{
		currentState_ = type.GetType().ToString().Replace("SpeedrunResultStateCtrl.", string.Empty);
	}


	/// <summary>
	/// Reached only from the result API state when mission_id is zero after the result request;
	/// shows loading, waits for the come-back request, then goes to the play state.
	/// </summary>
	public class SpeedrunComeBackAPIState : StateBase<SpeedrunResultStateCtrl>
	{
		private SpeedrunResultStateCtrl state_ctrl_;
		private GameSystem game_system_;
		private speedrunComeBackAPI speedrun_come_back_api_ = new speedrunComeBackAPI();

		/// <summary>
		/// GameSystem and the controller are cached in fields before the coroutine starts, because
		/// the coroutine reads them from fields rather than parameters.
		/// </summary>
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			state_ctrl_ = state_ctrl;
			state_ctrl_.PushState(this);
			state_ctrl_.StartCoroutine(stateCoroutine());
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine()
		{
			yield return null;

			// ロード画面
			game_system_.loading.play();

			speedrun_come_back_api_.Request();

			// Polls once per frame with no timeout, so the state stays here until the request
			// reports is_end.
			while (true)
			{
				if (speedrun_come_back_api_.is_end) break;
				yield return null;
			}

			game_system_.loading.end();
			state_ctrl_.SetState<SpeedrunResultPlayState>();
		}
	}

	/// <summary>
	/// Sends the floor result unless result_type_ is already Return, then goes to play, to the
	/// come-back state, or first starts the next floor's speedrun.
	/// </summary>
	public class SpeedrunResultAPIState : StateBase<SpeedrunResultStateCtrl>
	{
		private SpeedrunResultStateCtrl state_ctrl_;
		private GameSystem game_system_;
		private speedRunResultAPI speedrun_result_api_ = new speedRunResultAPI();

		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			state_ctrl_ = state_ctrl;
			state_ctrl_.PushState(this);
			state_ctrl_.StartCoroutine(stateCoroutine());
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine()
		{
			yield return null;

			// In the Return case no request is made; the else branch at the bottom fills in an
			// empty reward locally instead.
			if (GameSystem.instance.data_system.speedrun_system.result_type_ != SpeedrunResultType.Return)
			{
				// リザルトを産める
				var data_system = game_system_.data_system;

				// ロード画面
				game_system_.loading.play();

				// リクエスト
				var session_id = data_system.user_param.session_id;
				// Defaults to retire, so a kNONE battle result, which the switch leaves untouched,
				// is also reported as a retire.
				GameDefine.MISSION_RESULT_TYPE resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE;

				var battle_data_system = game_system_.data_system.battle_data_system;
				switch (battle_data_system.battle_result.result)
				{
					case BattleDataSystem.BATTLE_RESULT.kNONE: break;
					case BattleDataSystem.BATTLE_RESULT.kCLEAR:
						{
							// A clear with zero dead players is sent as a perfect clear; for
							// example total_dead_player_count 2 sends RESULT_CLEAR.
							if (battle_data_system.battle_result.total_dead_player_count == 0)
							{
								resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_PERFECT_CLEAR;
							}
							else
							{
								resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_CLEAR;
							}
						}
						break;
					case BattleDataSystem.BATTLE_RESULT.kRETIRE: resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE; break;
					case BattleDataSystem.BATTLE_RESULT.kDEADPARTY: resultStatus = GameDefine.MISSION_RESULT_TYPE.RESULT_RETIRE; break;
				}

				var mission_action = string.Empty;
				var action_data = new questResultAPI.MissionAction();
				var battle_result = game_system_.data_system.battle_data_system.battle_result;

				action_data.enemy_kill_List = new List<questResultAPI.BattleNumber>();
				action_data.enemy_kill_List = battle_result.enemy_knock_down_list;
				action_data.total_damage = battle_result.total_player_attack_damage;
				action_data.max_damage = battle_result.max_player_attack_damage;
				action_data.total_over_kill_damage = battle_result.total_player_attack_overkill_damage;
				action_data.total_hit = battle_result.total_player_attack_hit_count;
				action_data.max_hit = battle_result.max_player_attack_hit_count;
				action_data.total_kizuna_drive_count = battle_result.total_kizuna_drive_count;
				action_data.total_chain_count = battle_result.total_chain_count;
				action_data.action_turn = battle_result.total_player_turn_count;
				action_data.wait_time = battle_result.total_wait_time;
				action_data.player_dead = battle_result.total_dead_player_count;
				action_data.roulette_count = battle_result.total_roulette_start;
				action_data.roulette_power_up_stone = battle_result.total_chain_strength_stone;
				action_data.roulette_friend_point = battle_result.total_chain_friend_point;
				action_data.roulette_speedrun_point = battle_result.total_chain_speedrun_point;

				// LitJson serialises the copied battle statistics into the JSON string sent as the
				// mission action, and the result status is sent as its enum's int value.
				mission_action = LitJson.JsonMapper.ToJson(action_data);

				speedrun_result_api_.Request(session_id, mission_action, (int)resultStatus);

				while (true)
				{
					if (speedrun_result_api_.is_end) break;
					yield return null;
				}

				// result_type_ is read again after the response; if it now equals Return, no next
				// floor is started and play begins directly.
				if (game_system_.data_system.speedrun_system.result_type_ == SpeedrunResultType.Return)
				{
					game_system_.loading.end();
					state_ctrl_.SetState<SpeedrunResultPlayState>();
				}
				else if (game_system_.data_system.quest_data_system.mission_id == 0)
				{
					// With mission_id zero there is no id to start a speedrun with, so control
					// passes to the come-back request state.
					game_system_.loading.end();
					state_ctrl_.SetState<SpeedrunComeBackAPIState>();
				}
				else
				{
					// Starts the speedrun for mission_id and waits for it, then sends the update
					// request and waits again, so the two requests run strictly one after the
					// other.
					var speedrun_start_api = new startSpeedrunAPI();
					speedrun_start_api.Request(
						game_system_.data_system.user_param.session_id,
						game_system_.data_system.quest_data_system.mission_id
					);

					while (true)
					{
						if (speedrun_start_api.is_end) break;
						yield return null;
					}

					var update_speedrun_api = new updateSpeedrunAPI();
					update_speedrun_api.Request();

					while (true)
					{
						if (update_speedrun_api.is_end) break;
						yield return null;
					}

					// The battle backup scene is reset to NONE and saved only after both requests
					// have finished, before the play state begins.
					game_system_.backup_system.battle_backup_system_.backup_battle_param.backup_scene_ = BACKUP_SCENE.NONE;
					game_system_.backup_system.battle_backup_system_.SaveParam();

					game_system_.loading.end();
					state_ctrl_.SetState<SpeedrunResultPlayState>();
				}
			}
			else
			{
				// Return sends nothing. The mission id, run points, exp, rank-up and point values
				// are zeroed and is_success is set, so the following screens and states see an
				// empty reward.
				var data_system = GameSystem.instance.data_system;

				data_system.quest_data_system.mission_id = 0;

				data_system.user_param.run_point = 0;

				data_system.speedrun_system.result_data.get_exp = 0;
				data_system.speedrun_system.result_data.rank_up = 0;
				data_system.speedrun_system.result_data.get_point = 0;

				data_system.speedrun_system.is_success = true;

				state_ctrl_.SetState<SpeedrunResultPlayState>();
			}
		}
	}


	/// <summary>
	/// Fades to black, despawns the result, adventure and menu pools, then leaves the result
	/// screen. A non-zero mission_id advances quest_floor by one and opens the strategy menu.
	/// Otherwise run_point is banked into the total and the speedrun top menu opens.
	/// </summary>
	public class SpeedrunResultEndState : StateBase<SpeedrunResultStateCtrl>
	{
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			// Waits for the fade to finish so the despawns and the scene change happen behind a
			// black screen.
			Fade.instance.fade_out(Color.black, 0);

			while (true)
			{
				if (Fade.instance.is_end) break;
				yield return null;
			}

			GameSystem game_system = GameSystem.instance;

			bool is_floor_end = true;
			if (game_system.data_system.quest_data_system.mission_id != 0)
			{
				is_floor_end = false;
			}

			game_system.pool_system.DespawnAll("SpeedrunResult");
			game_system.pool_system.DespawnAll("Adventure");
			game_system.pool_system.DespawnAll("Menu");

			if (!is_floor_end)
			{
				game_system.data_system.quest_data_system.quest_floor++;
				game_system.scene_ctrl.setScene("Menu_Speedrun_Strategy");
			}
			else
			{
				// For example a total of 120 and a run_point of 30 give a total of 150 and a
				// run_point of 0; zeroing keeps the same points from being added again.
				game_system.data_system.user_param.total_run_point += game_system.data_system.user_param.run_point;
				game_system.data_system.user_param.run_point = 0;

				game_system.scene_ctrl.setScene("Menu_Speedrun_Top");
			}

			yield return null;
		}
	}


	/// <summary>
	/// First state; waits a frame, then sends a retire or wiped-party battle to the retire API
	/// state and every other result, kNONE included, to the load state.
	/// </summary>
	public class SpeedrunResultInitState : StateBase<SpeedrunResultStateCtrl>
	{
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			yield return null;

			GameSystem game_system = GameSystem.instance;
			BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;

			bool is_retire = false;

			switch (battle_data_system.battle_result.result)
			{
				case BattleDataSystem.BATTLE_RESULT.kNONE: break;
				case BattleDataSystem.BATTLE_RESULT.kCLEAR: break;
				case BattleDataSystem.BATTLE_RESULT.kRETIRE:
					is_retire = true;
					break;
				case BattleDataSystem.BATTLE_RESULT.kDEADPARTY:
					is_retire = true;
					break;
			}

			if (is_retire)
			{
				state_ctrl.SetState<SpeedrunResultRetireAPIState>();
			}
			else
			{
				state_ctrl.SetState<SpeedrunResultLoadState>();
			}
		}
	}


	/// <summary>
	/// Spawns the result flow and adventure objects from the SpeedrunResult pool under UICenter,
	/// fades in, enables all buttons, then chooses the next state by result type.
	/// </summary>
	public class SpeedrunResultLoadState : StateBase<SpeedrunResultStateCtrl>
	{
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			var game_system = GameSystem.instance;
			var speedrun_result_main = state_ctrl.speedrun_result_main;

			// リザルトのフローチャートをスポーン
			speedrun_result_main.speedrun_result_ctrl = game_system.pool_system.Spawn("SpeedrunResult", speedrun_result_main.prefab_speedrun_result_ctrl.transform, Vector3.zero, Quaternion.identity).GetComponent<SpeedrunResultCtrl>();
			// Setting transform.parent keeps the world placement, so local position and scale are
			// reset to put the object at the centre of UICenter at unit scale.
			speedrun_result_main.speedrun_result_ctrl.transform.parent = speedrun_result_main.UICenter.transform;
			speedrun_result_main.speedrun_result_ctrl.transform.localPosition = Vector3.zero;
			speedrun_result_main.speedrun_result_ctrl.transform.localScale = Vector3.one;

			// リザルトのフローチャートをスポーン
			speedrun_result_main.speedrun_result_adv_ctrl = game_system.pool_system.Spawn("SpeedrunResult", speedrun_result_main.prefab_speedrun_result_adv, Vector3.zero, Quaternion.identity).GetComponent<SpeedrunResultAdvCtrl>();
			speedrun_result_main.speedrun_result_adv_ctrl.transform.parent = speedrun_result_main.UICenter.transform;
			speedrun_result_main.speedrun_result_adv_ctrl.transform.localPosition = Vector3.zero;
			speedrun_result_main.speedrun_result_adv_ctrl.transform.localScale = Vector3.one;

			speedrun_result_main.speedrun_result_adv_ctrl.Init(speedrun_result_main);

			// A fade-in is started, and its is_end awaited, only when is_fade is false; otherwise
			// the state goes on without waiting.
			if (!Fade.instance.is_fade)
			{
				Fade.instance.fade_in(0);
				while (true)
				{
					if (Fade.instance.is_end) break;
					yield return null;
				}
			}

			GameSystem.instance.button_system.state = ButtonState.All;

			yield return null;

			// A Retire result type goes straight to play, skipping the start and result API states
			// that other types pass through.
			if (GameSystem.instance.data_system.speedrun_system.result_type_ == SpeedrunResultType.Retire)
			{
				state_ctrl.SetState<SpeedrunResultPlayState>();
			}
			else
			{
				state_ctrl.SetState<SpeedrunResultStartState>();
			}
		}
	}


	/// <summary>
	/// Plays the result presentation: a title, the floor panel for normal results, the dungeon
	/// panel, and for final floors, Return or Retire the adventure result with a skip wait. The
	/// controller is kept in state_ctrl_ because EndClear runs from the reward window's callback.
	/// </summary>
	public class SpeedrunResultPlayState : StateBase<SpeedrunResultStateCtrl>
	{
		private SpeedrunResultStateCtrl state_ctrl_;

		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{

		}

		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;

			// 階層演出が上がりきるまで待機
			if (!game_system.fade_effect_ctrl.floor_effect.is_fade)
			{
				game_system.fade_effect_ctrl.floor_effect.is_out = true;
				while (true)
				{
					if (game_system.fade_effect_ctrl.floor_effect.is_end) break;
					yield return null;
				}
			}

			// A mission_id of zero marks the final floor. The adventure result plays, and for a
			// normal result the next state is left to the reward window's OK.
			bool is_floor_end = true;
			if (game_system.data_system.quest_data_system.mission_id != 0)
			{
				is_floor_end = false;
			}


			SpeedrunResultCtrl speedrun_result_ctrl = state_ctrl.speedrun_result_main.speedrun_result_ctrl;
			SpeedrunFloorResultCtrl floor_result_ctrl = speedrun_result_ctrl.floor_result_ctrl;
			SpeedrunDungeonResultCtrl dungeon_result_ctrl = speedrun_result_ctrl.dungeon_result_ctrl;
			SpeedrunResultAdvCtrl speedrun_adventure_adv_ctrl = state_ctrl.speedrun_result_main.speedrun_result_adv_ctrl;
			SpeedrunResultTitleCtrl result_title_ctrl = speedrun_result_ctrl.result_title_ctrl;

			// 一番最初にAllInit
			speedrun_result_ctrl.Init();

			// The one-frame yield separates the controller's Init from the title and dungeon
			// panels' Init.
			yield return null;

			// AllInitにInitがついてる系統の初期化をかける
			result_title_ctrl.Init();
			dungeon_result_ctrl.Init();

			//タイトルを喋らせる
			if (game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Return)
			{
				var get_reward_text = GameSystem.instance.text_manager.GetTextData("get_reward").text;
				// The floor number comes from the two characters at index 7 and 8 of the id's
				// decimal text, so the id needs at least nine digits or Substring throws. For
				// example the digits 04 there give 4, shown as 5F because Return adds one.
				var floor = int.Parse(game_system.data_system.speedrun_system.floor_id.ToString().Substring(7, 2));

				result_title_ctrl.Play("result_text_missionclear", string.Format("{0}F {1}", floor + 1, get_reward_text), Color.white);
			}
			else if(game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Retire)
			{
				var get_reward_text = GameSystem.instance.text_manager.GetTextData("get_reward").text;
				// Retire shows the parsed floor of mission_id unchanged.
				var floor = int.Parse(game_system.data_system.quest_data_system.mission_id.ToString().Substring(7, 2));

				result_title_ctrl.Play("result_text_missionfailure", string.Format("{0}F {1}", floor, get_reward_text), Color.white);
			}
			else if (game_system.data_system.quest_data_system.mission_id != 0)
			{
				var get_reward_text = GameSystem.instance.text_manager.GetTextData("get_reward").text;
				var floor = int.Parse(game_system.data_system.quest_data_system.mission_id.ToString().Substring(7, 2));

				// Here the parsed floor minus one is shown, so digits 05 display as 4F.
				result_title_ctrl.Play("result_text_floorclear", string.Format("{0}F {1}", floor - 1, get_reward_text), Color.yellow);
			}
			else
			{
				var get_reward_text = GameSystem.instance.text_manager.GetTextData("get_reward").text;
				// With no mission id left, the title shows the selected area's floor count; for
				// example ten entries in floor_list show 10F.
				var count = game_system.data_system.speedrun_system.area_data_list[game_system.data_system.speedrun_system.select_area_data].floor_list.Count;

				result_title_ctrl.Play("result_text_floorclear", string.Format("{0}F {1}", count, get_reward_text), Color.yellow);
			}

			while (true)
			{
				if (result_title_ctrl.is_end) break;
				yield return null;
			}

			//切り替え
			if(game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Return && game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Retire)
			{
				// Only normal results, neither Return nor Retire, show the floor panel. The view
				// switches and the coroutine waits for the change to end, then the panel opens and
				// the count-up runs with play(90).
				floor_result_ctrl.Init();
				speedrun_result_ctrl.change();

				while (true)
				{
					if (speedrun_result_ctrl.is_change == false) break;
					yield return null;
				}

				floor_result_ctrl.open();

				while (true)
				{
					if (floor_result_ctrl.is_open) break;
					yield return null;
				}

				// 上がり始める
				floor_result_ctrl.play(90);

				while (true)
				{
					if (floor_result_ctrl.is_play == false) break;
					// A skip press during the count-up calls stop and ends the loop early; the
					// flag is cleared so the same press does not also satisfy the wait below.
					if (floor_result_ctrl.result_skip.is_push)
					{
						floor_result_ctrl.result_skip.is_push = false;
						floor_result_ctrl.stop();
						break;
					}
					yield return null;
				}

				floor_result_ctrl.result_skip.is_push = false;

				// After the count-up the panel stays up until one more skip press.
				while (true)
				{
					if (floor_result_ctrl.result_skip.is_push)
					{
						floor_result_ctrl.result_skip.is_push = false;
						break;
					}
					yield return null;
				}

				floor_result_ctrl.result_skip.is_push = false;
			}
			
			//攻略マップを戻さず次に進む
			if(game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Return && game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Retire)
			{
				// Normal results only reset the animation base to the origin. Return and Retire
				// call close on the floor panel, wait for is_close, and set the return move
				// parameters.
				speedrun_result_ctrl.SetAnimationBase(Vector3.zero);
			}
			else//戻して次に行く
			{
				floor_result_ctrl.close();
				while (true)
				{
					if (floor_result_ctrl.is_close) break;
					yield return null;
				}
								
				speedrun_result_ctrl.SetReturnMoveParam();
			}

			
			//切り替え
			speedrun_result_ctrl.change();

			// The view change and the dungeon panel's opening run together; the loop waits until
			// the change has ended and the panel is open.
			dungeon_result_ctrl.open();

			while (true)
			{
				if (!speedrun_result_ctrl.is_change && dungeon_result_ctrl.is_open) break;
				yield return null;
			}

			// 上がり始める
			dungeon_result_ctrl.play(90);

			// ハイライト演出　ダンテクリアのみ
			while (true)
			{
				// This loop calls stop on the first frame is_play reads true; the reward text is
				// then awaited separately.
				if (dungeon_result_ctrl.is_play)
				{
					// 停止
					dungeon_result_ctrl.stop();
					break;
				}
				yield return null;
			}

			// テキストが終わるまで待機
			while (true)
			{
				if (!dungeon_result_ctrl.result_reward.is_play) break;
				yield return null;
			}

			//階クリアした場合　ADVモードのリザルト再生
			if (is_floor_end || game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Return || game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Retire)
			{
				// Final floors, Return and Retire play the adventure result and wait for its end,
				// then close it and wait for is_close.
				speedrun_adventure_adv_ctrl.StartResultADV();

				while (true)
				{
					if (speedrun_adventure_adv_ctrl.is_end) break;
					yield return null;
				}

				// 閉じる
				speedrun_adventure_adv_ctrl.Close();

				while (true)
				{
					if (speedrun_adventure_adv_ctrl.is_close) break;
					yield return null;
				}

				
				if (game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Return && game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Retire)
				{
					//最終ボスではなければ「その場を後にする」を表示
					//階クリア報酬ボタン生成
					Transform trans = null;
					MenuStrategyReturnWindow window = null;

					//アイテムガチャウィンドウの生成
					trans = game_system.pool_system.Spawn("Menu",
						state_ctrl.speedrun_result_main.prefab_item_window,
						Vector3.zero, Quaternion.identity,
						state_ctrl.speedrun_result_main.UICenter.transform);
					trans.localPosition = Vector3.zero;
					trans.localScale = new Vector3(1, 0, 1);

					// Buttons switch to Popup while the window is up; the window's OK calls
					// EndClear, which restores Normal and moves to the wait state.
					game_system.button_system.state = ButtonState.Popup;

					window = trans.GetComponent<MenuStrategyReturnWindow>();

					window.ok_call_back_ = EndClear;

					window.SetItemIcon(game_system.data_system.speedrun_system.result_data.get_all_item_data, 1);
				}


				//演出スキップ待ち
				while (true)
				{
					// Either the adventure skip or the reward's is_push ends this wait, and the
					// skip flags are cleared so the press does not carry into later screens.
					if (speedrun_adventure_adv_ctrl.result_skip.is_push || dungeon_result_ctrl.result_reward.is_push)
					{
						speedrun_adventure_adv_ctrl.result_skip.is_push = false;
						dungeon_result_ctrl.result_reward.result_skip.is_push = false;
						break;
					}
					yield return null;
				}

				speedrun_adventure_adv_ctrl.result_skip.is_push = false;

				// Retire leaves through EndRetire to the retire end state.
				if (game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Retire)
				{
					EndRetire();
				}
			}

			// 階クリアした場合
			if (!is_floor_end && game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Return && game_system.data_system.speedrun_system.result_type_ != SpeedrunResultType.Retire)
			{
				// Normal non-final floors and Return go to the wait state here. A normal final
				// floor instead waits for the reward window's OK, and Retire has already switched
				// in EndRetire.
				state_ctrl.SetState<SpeedrunResultWaitState>();
			}
			else if (game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Return)
			{
				state_ctrl.SetState<SpeedrunResultWaitState>();
			}
		}

		/// <summary>
		/// Callback for the reward window's OK: restores normal button input and moves to the wait
		/// state.
		/// </summary>
		public void EndClear()
		{

			GameSystem game_system = GameSystem.instance;

			game_system.button_system.state = ButtonState.Normal;

			state_ctrl_.SetState<SpeedrunResultWaitState>();
		}

		/// <summary>
		/// Called from the coroutine after the skip wait on Retire; restores normal button input
		/// and ends the path in the retire end state.
		/// </summary>
		public void EndRetire()
		{

			GameSystem game_system = GameSystem.instance;

			game_system.button_system.state = ButtonState.Normal;

			state_ctrl_.SetState<SpeedrunResultRetireEndState>();
		}
	}

	/// <summary>
	/// Entered from the init state on a retire or wiped party. Sends the retire request with the
	/// session id and 0, and continues from the API's on_end event instead of a polling loop.
	/// </summary>
	public class SpeedrunResultRetireAPIState : StateBase<SpeedrunResultStateCtrl>
	{
		private SpeedrunResultStateCtrl state_ctrl_;
		private GameSystem game_system_;
		private speedrunRetireAPI speedrun_retire_api_ = new speedrunRetireAPI();

		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			state_ctrl_ = state_ctrl;
			state_ctrl_.PushState(this);
			state_ctrl_.StartCoroutine(stateCoroutine());
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine()
		{
			yield return null;

			var data_system = game_system_.data_system;

			// ロード画面
			game_system_.loading.play();

			// Subscribing before Request means the handler is in place whenever on_end fires.
			speedrun_retire_api_.on_end += () => { EndApi(); };
			// リクエスト
			var session_id = data_system.user_param.session_id;
			speedrun_retire_api_.Request(session_id, 0);
		}

		private void EndApi()
		{
			game_system_.loading.end();
			// After the retire request, the load state builds the result screen as it does for any
			// other result.
			state_ctrl_.SetState<SpeedrunResultLoadState>();
		}
	}

	/// <summary>
	/// Final retire state: fades to black and despawns the result, adventure and menu pools. It
	/// then drops run_point without adding it to the total and opens the lose scene.
	/// </summary>
	public class SpeedrunResultRetireEndState : StateBase<SpeedrunResultStateCtrl>
	{
		private SpeedrunResultStateCtrl state_ctrl_;
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			state_ctrl_.PushState(this);
			state_ctrl_.StartCoroutine(stateCoroutine());
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine()
		{
			Fade.instance.fade_out(Color.black, 0);

			while (true)
			{
				if (Fade.instance.is_end) break;
				yield return null;
			}

			GameSystem game_system = GameSystem.instance;

			game_system.pool_system.DespawnAll("SpeedrunResult");
			game_system.pool_system.DespawnAll("Adventure");
			game_system.pool_system.DespawnAll("Menu");

			game_system.data_system.user_param.run_point = 0;

			game_system.scene_ctrl.setScene("Menu_Lose");
		}
	}
	// 探索結果開始
	public class SpeedrunResultStartState : StateBase<SpeedrunResultStateCtrl>
	{
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{

		}

		/// <summary>
		/// Waits only for the current fade to report is_end, then hands over to the result API
		/// state.
		/// </summary>
		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			while (true)
			{
				if (Fade.instance.is_end) break;
				yield return null;
			}

			state_ctrl.SetState<SpeedrunResultAPIState>();

			yield return null;
		}
	}

	// 探索結果終了
	public class SpeedrunResultWaitState : StateBase<SpeedrunResultStateCtrl>
	{
		public override void OnEnter(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);

			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(SpeedrunResultStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Passes straight to the end state; SetState runs on the coroutine's first step, before
		/// its single yield.
		/// </summary>
		private IEnumerator stateCoroutine(SpeedrunResultStateCtrl state_ctrl)
		{
			state_ctrl.SetState<SpeedrunResultEndState>();
			yield return null;
		}
	}

}
