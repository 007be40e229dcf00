/*
 * Runs a quest as a chain of nested state classes on one state context. On entry each state
 * records its name through PushState, usually starts a coroutine on the controller that polls a
 * loader or effect flag once per frame, and then calls SetState for the next state. The main path
 * goes Init, Load, Wait and Start, then per wave WaveInit, WaveLoad, WaveWait, WaveStart, WaveMain
 * and WaveEnd, which moves on to Start or WaveInit unless the wave was a battle. Start on the last
 * wave plays the result effect and ends the quest. Shared progress lives in GameSystem's quest
 * data system, chiefly quest_wave_id and is_start, which several states read and advance. A
 * separate ADVLoad, ADV and Next branch plays an adventure scene and cycles quest_event_id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tm.Extensions;

//-----------------------------------------------
// クエスト進行管理
//-----------------------------------------------
public class QuestStateCtrl : StateContextBase<QuestStateCtrl, QuestStateCtrl.QuestInitState>
{
	/// <summary>
	/// Name of the most recently entered state without the outer class prefix, e.g.
	/// "QuestLoadState"; written only by PushState.
	/// </summary>
	public string currentState_;
	
	// クエスト
	[SerializeField] private QuestMain quest_main_;
	public QuestMain quest_main { get { return quest_main_; } }

	// 次のステート
	public void PushState(StateBase<QuestStateCtrl> type)
	{
		// A nested type's full name has the form "QuestStateCtrl+QuestLoadState", so stripping the
		// prefix leaves just the state name.
		currentState_ = type.GetType().ToString().Replace("QuestStateCtrl+", string.Empty);
	}

	//-----------------------------------------------
	// イベント再生
	//-----------------------------------------------
	public class QuestADVLoadState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(initCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator initCoroutine(QuestStateCtrl state_ctrl)
		{
			// One frame passes before quest data is read and the load starts.
			yield return null;

			GameSystem game_system = GameSystem.instance;
			AdventureCtrl adventure_ctrl = state_ctrl.quest_main.adventure_ctrl;
			// The event id is zero-padded to three digits, so id 2 loads "quest_adv_002" from
			// data/adv/quest/.
			adventure_ctrl.load(0, "data/adv/quest/", "quest_adv_" + game_system.data_system.quest_data_system.quest_event_id.ToString("000"));

			while (true)
			{
				if (adventure_ctrl.is_load)
				{
					break;
				}

				yield return null;
			}

			// Playback only begins once both the adventure load and the current fade report
			// finished.
			while (true)
			{
				if (Fade.instance.is_end)
				{
					break;
				}

				yield return null;
			}

			state_ctrl.SetState<QuestADVState>();

			yield return null;
		}
	}

	//-----------------------------------------------
	// イベント再生
	//-----------------------------------------------
	public class QuestADVState : StateBase<QuestStateCtrl>
	{
		/// <summary>
		/// Cached on entry so OnUpdate can poll is_end each frame without going through quest_main.
		/// </summary>
		private AdventureCtrl adventure_ctrl_;

		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			adventure_ctrl_ = state_ctrl.quest_main.adventure_ctrl;
			adventure_ctrl_.play(0);
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
			// Checked every frame; once the adventure reports its end, control passes to
			// QuestNextState.
			if (adventure_ctrl_.is_end)
			{
				state_ctrl.SetState<QuestNextState>();
			}
		}
	}

	//-----------------------------------------------
	// クエスト終了
	//-----------------------------------------------
	public class QuestEndState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			// Half-second pause, then QuestResultState, which waits another half second before
			// QuestExitState.
			yield return new WaitForSeconds(0.5f);

			state_ctrl.SetState<QuestResultState>();
		}
	}

	//-----------------------------------------------
	// クエスト結果
	//-----------------------------------------------
	public class QuestExitState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			// Only records its name; no later state is set from here.
			state_ctrl.PushState(this);
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}
	}

	//-----------------------------------------------
	// クエスト初期化
	//-----------------------------------------------
	public class QuestInitState : StateBase<QuestStateCtrl>
	{
        /// <summary>
        /// Cached in OnEnter before the coroutine starts, because stateCoroutine reads it in its
        /// first step.
        /// </summary>
        private GameSystem game_system_;

		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
            game_system_ = GameSystem.instance;
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			DataSystem data_system = game_system_.data_system;

			// connect中は再生していないのでここで再生開始して切る	
			if (data_system.quest_data_system.quest_wave_id == 0)
			{
				// Wave id 0 marks the first entry into the quest; later waves skip this
				// loading-screen and BGM setup.
				LoadingTipsCtrl loading_tips_ctrl = game_system_.loading_tips_ctrl;
				LoadingMemberCtrl loading_member_ctrl = game_system_.loading_member_ctrl;
				// Tips loading starts only when the member loading screen is not already running,
				// and the loop then waits until the tips report playing.
				if (!loading_member_ctrl.is_play)
				{
					loading_tips_ctrl.play(Color.white, 11000, false);
					while (true)
					{
						if (loading_tips_ctrl.is_play)
						{
							break;
						}

						yield return null;
					}
				}

				// bgm再生開始
				if (data_system.data_param.quest_bgm_id != 0)
				{
                    // The id is padded to five digits, so BGM id 12 gives "bgm_battle_00012"; an
                    // id of 0 skips the BGM change.
                    string quest_bgm_name = "bgm_battle_";
                    quest_bgm_name += data_system.data_param.quest_bgm_id.ToString("D5");
					game_system_.sound_ctrl.FadeBGMIn("bgm", "bgm/", quest_bgm_name, true, 15);
				}
			}

			QuestCtrl quest_ctrl = state_ctrl.quest_main.quest_ctrl;
			// CreateCtrl runs and one frame passes before QuestLoadState is entered.
			quest_ctrl.CreateCtrl();

			yield return null;

			state_ctrl.SetState<QuestLoadState>();
		}
	}

	//-----------------------------------------------
	// クエストロード
	//-----------------------------------------------
	public class QuestLoadState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Loads quest assets strictly one after another, and each step polls its loader's flag
		/// once per frame before the next begins. The order is sound list, effect resources, battle
		/// dialog text per party member, quest effects, background, UI, then per-wave event
		/// scripts. On the first wave it also closes whichever loading screen is up before moving
		/// to QuestWaitState.
		/// </summary>
		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			// サウンドアセットバンドル読み込み
            GameSystem game_system = GameSystem.instance;
            DataSystem data_system = game_system.data_system;
            BattleDataSystem battle_data_system = data_system.battle_data_system;
            // The sound list load is started without waiting on any flag.
            game_system.sound_ctrl.SoundDataLoadList("se/", "sound_quest");

            // エフェクトリストアセットバンドル読み込み
            battle_data_system.effect_resources_manager.Load();
            while (true)
            {
                if (battle_data_system.effect_resources_manager.is_load)
                {
                    break;
                }
                yield return null;
            }
			// パーティに組み込まれているキャラクターの部族リスト作成
            List<string> tag_name_list = new List<string>();
            // Each party member adds one entry and the list is not deduplicated, so a model id
            // shared by two members is loaded twice.
            tag_name_list.Clear();
            foreach (var param in battle_data_system.battle_party.param_list)
            {
                // Model ids are zero-padded to three digits, e.g. 7 becomes "007".
                tag_name_list.Add(param.CharacterModelID.ToString("D3"));
            }
            

			// テキストアセットバンドル読み込み
            string path = string.Empty;
            string name = string.Empty;
            TextManager text_manager = game_system.text_manager;
            path = "AssetBundle/Language/BattleDialog/";
            var locale_id = text_manager.locale_id;
            foreach(string tag_name in tag_name_list)
            {
                // One dialog bundle per member, named by model id and current locale, loaded and
                // awaited one at a time, with an extra frame after each.
                name = "battle_dialog_textdata_" + tag_name + "_" + locale_id;
                string[] tag_list = { name };
                text_manager.load(path, name, tag_list);
                while (!text_manager.is_load)
                {
                    yield return null;
                }
                yield return null;

            }
            
            

			// ステージ
			QuestMain quest_main = state_ctrl.quest_main;
			// quest_data drives both the UI load and the per-wave event loop below.
			QuestData quest_data = data_system.quest_data_system.quest_data;

			// エフェクトロード
			yield return null;

			QuestEffectCtrl effect_ctrl = quest_main.effect_ctrl;
			effect_ctrl.effectLoad();
			while (true)
			{
				if (effect_ctrl.is_load)
				{
					break;
				}

				yield return null;
			}
			
			// 背景ロード
			BattleBackGroundControl back_ground_ctrl = battle_data_system.back_ground_ctrl;
			back_ground_ctrl.BattleBackGroundLoad();
			while (true)
			{
				if (back_ground_ctrl.is_end)
				{
					break;
				}

				yield return null;
			}

			// UIロード
			QuestUICtrl UI_ctrl = quest_main.UI_ctrl;
			UI_ctrl.load(quest_data);
			while (true)
			{
				if (UI_ctrl.is_load)
				{
					break;
				}

				yield return null;
			}
			
			// イベント関連ロード
			QuestEventCtrl event_ctrl = quest_main.event_ctrl;
			// Only entries whose event_name_ is non-empty get a script; lua_load and make each
			// poll is_load before continuing.
			for (int i = 0; i < quest_data.param.Count; ++i)
			{
				if (quest_data.param[i].event_name_ != string.Empty)
				{
					// Luaロード
					event_ctrl.lua_load(i);
					while (true)
					{
						if (event_ctrl.is_load)
						{
							break;
						}

						yield return null;
					}

					// セットアップ
					event_ctrl.make(i);
					while (true)
					{
						if (event_ctrl.is_load)
						{
							break;
						}

						yield return null;
					}	
					
					// 操作関連を見れば十分
					if (data_system.quest_data_system.quest_wave_id == 0)
					{
						// ダウンロード
						event_ctrl.download(i);
						// On the first wave each scripted event is also downloaded and then ended,
						// waiting on is_load and then is_end; later entries into this state skip
						// both steps.
						while (true)
						{
							if (event_ctrl.is_load)
							{
								break;
							}

							yield return null;
						}

						// 初回用終了
						event_ctrl.end(i);
						while (true)
						{
							if (event_ctrl.is_end)
							{
								break;
							}

							yield return null;
						}
					}
				}
			}

			// 初回インゲームに入ったとき、loadingを終了させる。
			if (data_system.quest_data_system.quest_wave_id == 0)
			{
                // 再生中でなければ、tips再生
                LoadingMemberCtrl loading_member_ctrl = game_system.loading_member_ctrl;
                LoadingTipsCtrl loading_tips_ctrl = game_system.loading_tips_ctrl;
				// The loading screen that gets closed depends on which one is running: tips are
				// stopped and awaited when the member screen is idle, otherwise the member screen
				// is told to stop through is_stop and awaited via is_end.
				if (!loading_member_ctrl.is_play)
				{
					loading_tips_ctrl.stop();
					while (true)
					{
						if (!loading_tips_ctrl.is_play)
						{
							break;
						}
						
						yield return null;
					}
				}
				else
				{
					// connect終了
					loading_member_ctrl.is_stop = true;
					while (true)
					{
						if (loading_member_ctrl.is_end)
						{
							break;
						}

						yield return null;
					}
				}
			}

			state_ctrl.SetState<QuestWaitState>();
		}
	}

	//-----------------------------------------------
	// 次のステージ
	//-----------------------------------------------
	public class QuestNextState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(nextCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator nextCoroutine(QuestStateCtrl state_ctrl)
		{
			// Fades to black and waits for the fade before anything is torn down.
			Fade.instance.fade_out(Color.black, 0);
			while (true)
			{
				if (Fade.instance.is_end)
				{
					break;
				}

				yield return null;
			}

            // ストーリーIDインクリメント
            GameSystem game_system = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;

			game_system.data_system.quest_data_system.quest_event_id++;
			// The id wraps after 2, so it cycles 0, 1, 2, 0: from 2 the increment gives 3, which
			// fails the test and resets to 0.
			game_system.data_system.quest_data_system.quest_event_id = (game_system.data_system.quest_data_system.quest_event_id <= 2) ? game_system.data_system.quest_data_system.quest_event_id : 0;

			// Clears the quest, returns pooled "Quest" and "QuestMenu" objects, then sets an empty
			// scene name on scene_state.
			quest_main.clear();

            game_system.pool_system.DespawnAll("Quest");
            game_system.pool_system.DespawnAll("QuestMenu");
			
            quest_main.scene_state.setScene(string.Empty);

			yield return null;
		}
	}

	//-----------------------------------------------
	// クエスト結果
	//-----------------------------------------------
	public class QuestResultState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			yield return new WaitForSeconds(0.5f);

			// 結果画面確認後に実際に切り替える
			state_ctrl.SetState<QuestExitState>();
		}
	}

	//-----------------------------------------------
	// クエスト開始
	//-----------------------------------------------
	public class QuestStartState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Branches on quest_wave_id. Wave 0 prepares the first entry. A wave at or past the last
		/// index shows the result and ends the quest. Any other wave loads the next stage into the
		/// screen not currently shown.
		/// </summary>
		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			// One frame passes before any quest data is read.
			yield return null;
			
			GameSystem game_system = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;
			QuestSceneCtrl scene_ctrl = quest_main.scene_ctrl;
			MessageCtrl message_ctrl = quest_main.message_ctrl;
			QuestData quest_data = game_system.data_system.quest_data_system.quest_data;

			// メニューを常時表示
			message_ctrl.init(0, "UIScreen", 2);
			message_ctrl.menu_button.callBack_retire = quest_main.OnRetire;

			// wave毎処理
			int quest_wave_id = game_system.data_system.quest_data_system.quest_wave_id;
			if (quest_wave_id == 0)
			{
				// Wave 0 clears the saved wait-time backup, and only a NORMAL battle type resets
				// the heat gauge to 0.
				game_system.data_system.battle_data_system.backup_wait_time_parameter.Clear();

				if(game_system.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL )
				{
					BattleDataReset();
				}
				
				// ステージ切り替え
				scene_ctrl.changeScene();
				
				// With is_start false, QuestWaveStartState plays the quest start effect before the
				// first wave.
				game_system.data_system.quest_data_system.is_start = false;
								
				// バックアップセーブ読み込み
				if( BackupLoadCheck() )
				{
					// When a backup flag is set, BackupLoad restores battle data and derives
					// scene_no from the wave id; otherwise quest_wave_id simply advances from 0 to
					// 1.
					BackupLoad(state_ctrl);
				}
				else
				{
					game_system.data_system.quest_data_system.quest_wave_id += 1;
				}

				state_ctrl.SetState<QuestWaveInitState>();
			}
			else if (quest_wave_id >= quest_data.param.Count - 1)
			{
				// Index Count - 1 counts as final, so with 5 entries wave 4 lands here; scenes
				// alternate by parity, so wave 4 uses scene 0.
				scene_ctrl.scene_no = quest_wave_id % 2;

				// リザルト画面表示
				var battle_data_system = game_system.data_system.battle_data_system;
				// SPEED_RUN plays the floor result effect and every other type the quest result;
				// both wait on effect_ctrl.is_end before is_success is set and quest data is
				// reset.
				if(battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
				{
					state_ctrl.quest_main.effect_ctrl.floorResult();
					while (true)
					{
						if( state_ctrl.quest_main.effect_ctrl.is_end)
						{
							break;
						}
		
						yield return null;
					}
				}
				else
				{
					state_ctrl.quest_main.effect_ctrl.questResult();
					while (true)
					{
						if( state_ctrl.quest_main.effect_ctrl.is_end)
						{
							break;
						}
		
						yield return null;
					}
				}

				// フロアクリア
				game_system.data_system.quest_data_system.is_success = true;

				// クエストデータリセット
				game_system.data_system.QuestDataInit();

				// クエスト終了
				quest_main.end();
			}
			else
			{
				scene_ctrl.scene_no = quest_wave_id % 2;
				// The next stage loads into the other of the two screens: wave 3 shows scene 1 and
				// loads into screen 0.
				int screen_no = (quest_wave_id + 1) % 2;

				// 次ステージ表示
				scene_ctrl.load(screen_no, quest_data, quest_wave_id);
				while (true)
				{
					if (scene_ctrl.is_end)
					{
						break;
					}

					yield return null;
				}

				state_ctrl.SetState<QuestWaveInitState>();
			}

			yield return null;
		}

		/// <summary>
		/// True only for the kALL_LOAD and kQUEST_LOAD flags.
		/// </summary>
		private bool BackupLoadCheck()
		{
			GameSystem game_system = GameSystem.instance;
			if( game_system.backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD || 
				game_system.backup_system.backup_load_flags == BackupSystem.BACKUP_SYSTEM_LOAD.kQUEST_LOAD)
			{
				return true;
			}
			
			return false;
		}
		
		private void BackupLoad(QuestStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			game_system.backup_system.battle_backup_system_.LoadBattleDataSystemBackup();

			QuestMain quest_main = state_ctrl.quest_main;
			QuestSceneCtrl scene_ctrl = quest_main.scene_ctrl;
			
			// Uses the same parity rule as the normal path, so the restored wave shows on the
			// matching screen.
			scene_ctrl.scene_no = game_system.data_system.quest_data_system.quest_wave_id % 2;
		}
		
		private void BattleDataReset()
		{
			GameSystem game_system = GameSystem.instance;
			BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;

			battle_data_system.ResetHeatGauge(0);
		}
	}

	//-----------------------------------------------
	// タイムラインチェック
	//-----------------------------------------------
	public class QuestWaitState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			// 一旦1ウェーブ。
			state_ctrl.SetState<QuestStartState>();
			yield return null;
		}
	}

	//-----------------------------------------------
	// タイムラインリスト終了
	//-----------------------------------------------
	public class QuestWaveEndState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Closes the message and quest UI. While the wave id is still inside quest_data, it copies
		/// the finished wave's type into the battle data, saves a quest backup and advances the
		/// wave id. It then flags the quest end when the new id reaches the last index, and picks
		/// what comes next.
		/// </summary>
		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			bool is_end = false;
			bool is_next = false;
			bool is_battle = false;
			GameSystem game_system = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;
			QuestData quest_data = game_system.data_system.quest_data_system.quest_data;

			// UIを閉じる
			MessageCtrl message_ctrl = quest_main.message_ctrl;
			QuestUICtrl UI_ctrl = quest_main.UI_ctrl;
			message_ctrl.UIclose();
			UI_ctrl.UIclose();

			// 次ステージ遷移準備
			if (game_system.data_system.quest_data_system.quest_wave_id < quest_data.param.Count)
			{
				// 戦闘タイプ
				if(quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.NORMAL || 
					quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.BOSS || 
					quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.PVP || 
					quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.EVENTBOSS )
				{
					// Any of these four types marks the wave so the clean-up branch below runs
					// instead of a state change.
					is_battle = true;
				}

				// All type checks read the wave that just finished, since the increment comes
				// after them.
				if(quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.NORMAL)
				{
					// NORMAL and PVP set Type.Normal, BOSS and EVENTBOSS set Type.Boss; only PVP
					// switches enemy_type to Pvp.
					game_system.data_system.battle_data_system.type = BattleDataSystem.Type.Normal;
					game_system.data_system.battle_data_system.enemy_type = BattleDataSystem.EnemyType.Normal;
				}
				if(quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.BOSS)
				{
					game_system.data_system.battle_data_system.type = BattleDataSystem.Type.Boss;
					game_system.data_system.battle_data_system.enemy_type = BattleDataSystem.EnemyType.Normal;
				}
				if(quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.PVP)
				{
					game_system.data_system.battle_data_system.type = BattleDataSystem.Type.Normal;
					game_system.data_system.battle_data_system.enemy_type = BattleDataSystem.EnemyType.Pvp;
				}
				if(quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_ == (int)QuestData.PARAM_TYPE_ID.EVENTBOSS)
				{
					game_system.data_system.battle_data_system.type = BattleDataSystem.Type.Boss;
					game_system.data_system.battle_data_system.enemy_type = BattleDataSystem.EnemyType.Normal;
				}
				
				
				// csv追加部 世界移動オートセーブ
				game_system.backup_system.battle_backup_system_.SetQuestBackup();
				// The backup is saved before this increment, so it holds the finished wave's id.
				game_system.data_system.quest_data_system.quest_wave_id += 1;
				is_next = true;
			}

			// ウェーブ終了
			if (game_system.data_system.quest_data_system.quest_wave_id >= quest_data.param.Count - 1)
			{
				// With 5 entries, finishing wave 2 makes the id 3, which is below 4; finishing
				// wave 3 makes it 4, which sets is_end.
				is_end = true;
			}

			// ステージ変更情報
			QuestSceneCtrl scene_ctrl = quest_main.scene_ctrl;
			// changeScene runs on every path, including when no next wave was prepared.
			scene_ctrl.changeScene();

			// 次ステージへ
			if (is_next)
			{
				// 戦闘アセットアンロード
				if (is_battle)
				{
					//
					//button入らないように
					//
					GameSystem.instance.button_manager.AllRemoveButton();

					// UI表示
					quest_main.clear();

					// プールキャラ削除
                    game_system.pool_system.DespawnAll("Adventure");
                    // A battle wave sets no next state here; input buttons are removed, the quest
                    // is cleared, all three pools are emptied and an empty scene name is set.
                    game_system.pool_system.DespawnAll("Quest");
                    game_system.pool_system.DespawnAll("QuestMenu");
                    quest_main.scene_state.setScene(string.Empty);
				}
				else if (is_end)
				{
					// Non-battle waves go to QuestStartState at the end, where the last-index
					// branch shows the result, and otherwise to QuestWaveInitState.
					state_ctrl.SetState<QuestStartState>();
				}
				else
				{
					state_ctrl.SetState<QuestWaveInitState>();
				}
			}
			else
			{
				// Reached only when quest_wave_id was already at or past the entry count on entry.
				Debug.LogError("QuestWaveEndState Wave Not Next!!");
			}

			yield return null;
		}
	}

	//-----------------------------------------------
	// イベント初期化
	//-----------------------------------------------
	public class QuestWaveInitState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			// Moves straight on to QuestWaveLoadState in the coroutine's first step.
			state_ctrl.SetState<QuestWaveLoadState>();
			yield return null;
		}
	}

	//-----------------------------------------------
	// イベント再生
	//-----------------------------------------------
	public class QuestWaveLoadState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			string log = string.Empty;

			GameSystem game_system = GameSystem.instance;
			QuestData quest_data = game_system.data_system.quest_data_system.quest_data;
			int wave_id = game_system.data_system.quest_data_system.quest_wave_id;
			QuestData.Param param = quest_data.param[wave_id];

			UserParam user_data = game_system.data_system.user_param;
			// Stays 0 when select_party_id is 0 or less; otherwise it is the member count of the
			// selected party entry.
			int party_num = 0;	
			if(user_data.select_party_id > 0)
			{
				party_num = user_data.party_data[user_data.select_party_id].member_id.Count;
			}


			// debug
			log += "++++wave play\n".Red();
			log += " wave_id:" + wave_id + "\n";
			log += " party_num:" + party_num + "\n";
			log += " type_:" + param.type_ + "\n";
			log += " cam_rand_:" + param.cam_rand_ + "\n";
			log += " map_name_:" + param.map_name_ + "\n";
			log += " adv_name_:" + param.adv_name_ + "\n";
			log += " event_name_:" + param.event_name_ + "\n";
			Debug.Log(log);

			GameSystem game_system2 = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;
			QuestEventCtrl event_ctrl = quest_main.event_ctrl;
			int quest_wave_id = game_system2.data_system.quest_data_system.quest_wave_id;
			// Loads the events for the current wave and waits for is_load before
			// QuestWaveWaitState.
			event_ctrl.load(quest_wave_id);

			while (true)
			{
				if (event_ctrl.is_load)
				{
					break;
				}

				yield return null;
			}

			state_ctrl.SetState<QuestWaveWaitState>();
		}
	}

	//-----------------------------------------------
	// イベント再生
	//-----------------------------------------------
	public class QuestWaveMainState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;

			// ウェーブ数
			int wave_id = game_system.data_system.quest_data_system.quest_wave_id;
			// The current wave id is handed to the UI as its wave count.
			quest_main.UI_ctrl.wave_count = wave_id;
			
			// イベント再生
			QuestEventCtrl event_ctrl = quest_main.event_ctrl;
			event_ctrl.play(wave_id);

			// 戦闘の場合、次のウェーブをロードする。
			QuestData quest_data = game_system.data_system.quest_data_system.quest_data;
			int type = quest_data.param[game_system.data_system.quest_data_system.quest_wave_id].type_;
			bool is_load = false;
			// Waves of type 4, 5 or 6 also load the next wave's events while the current one
			// plays, waiting on is_load before input is opened.
			if (type == 4 ||
				type == 5 ||
				type == 6)
			{
				is_load = true;
			}

			if(is_load)
			{
				// For wave 3 this preloads wave 4's events.
				int next_wave_id = wave_id + 1;
				event_ctrl.load(next_wave_id);
	
				while (true)
				{
					if (event_ctrl.is_load)
					{
						break;
					}
					yield return null;
				}
			}

			// Buttons stay fully enabled until event_ctrl.is_play turns true, then are set to Off
			// again.
			game_system.button_system.state = ButtonState.All;
			while (true)
			{
				// イベント終了待機
				if (event_ctrl.is_play)
				{
					break;
				}

				yield return null;
			}
			
			// UIを元に戻す
			game_system.button_system.state = ButtonState.Off;

			// イベントリセット
			event_ctrl.reset(wave_id);
			// The reset must report is_reset before QuestWaveEndState takes over.
			while (true)
			{
				if (event_ctrl.is_reset)
				{
					break;
				}

				yield return null;
			}

			state_ctrl.SetState<QuestWaveEndState>();
		}
	}

	//-----------------------------------------------
	// UIスタートUI切り替え
	//-----------------------------------------------
	public class QuestWaveStartState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			QuestMain quest_main = state_ctrl.quest_main;
			QuestSceneCtrl scene_ctrl = quest_main.scene_ctrl;

			// ウェーブ情報
			QuestData quest_data = game_system.data_system.quest_data_system.quest_data;
			int quest_wave_id = game_system.data_system.quest_data_system.quest_wave_id;
			int type = quest_data.param[quest_wave_id].type_;
			// Uses the same type 4, 5 or 6 set as QuestWaveMainState; only these waves open the
			// battle message menu and the quest UI.
			bool is_event = false;
			if (type == 4 ||
				type == 5 ||
				type == 6)
			{
				is_event = true;
			}

			// UI表示
			MessageCtrl message_ctrl = quest_main.message_ctrl;
			QuestUICtrl UI_ctrl = quest_main.UI_ctrl;
			if (is_event)
			{
				message_ctrl.UIopen(QuestMenu.ScenType.BATTLE);
				UI_ctrl.UIopen();
			}
			
			// クエストスタート
			if (!game_system.data_system.quest_data_system.is_start)
			{
				// The start effect plays only before the first wave has run, since is_start is set
				// true at the end of this state.
				state_ctrl.quest_main.effect_ctrl.questStart();
				while (true)
				{
					if (state_ctrl.quest_main.effect_ctrl.is_end)
					{
						break;
					}

					yield return null;
				}
			}

			// イベント初期化
			QuestEventCtrl event_ctrl = quest_main.event_ctrl;
			event_ctrl.init(quest_wave_id);
			while (true)
			{
				if (event_ctrl.is_init)
				{
					break;
				}

				yield return null;
			}

			// 1ステージ目以外は全エリア暗転からスタート
			bool is_wipe = true;
			// is_wipe stays true unless the previous entry sits at index 1 or later and is not
			// type 4, 5 or 6: for wave 1 the test is 0 > 0 and fails, while for wave 3 entry 2 is
			// checked.
			if (quest_wave_id - 1 > 0)
			{
				int previous_type = quest_data.param[quest_wave_id - 1].type_;
				if (!(previous_type == 4 ||
					previous_type == 5 ||
					previous_type == 6))
				{
					is_wipe = false;
				}
			}

			if (is_event)
			{
				// 次ステージを表示して暗転解除
				if (!game_system.data_system.quest_data_system.is_start || !is_wipe)
				{
					// The reset with true is used on the first start or after a wave of another
					// type; otherwise the scene is reset with false and wiped in, and both paths
					// wait on scene_ctrl.is_end.
					scene_ctrl.reset(scene_ctrl.scene_no, true);
				}
				else
				{
					scene_ctrl.reset(scene_ctrl.scene_no, false);
					scene_ctrl.wipeInScene(scene_ctrl.scene_no);
				}

				while (true)
				{
					if (scene_ctrl.is_end)
					{
						break;
					}

					yield return null;
				}
			}
			else
			{
				// 初回は、loading→bgm(fin)→戦闘開始
				if (!game_system.data_system.quest_data_system.is_start)
				{
					// Non-event waves pause for one second only on the very first start.
					yield return new WaitForSeconds(1.0f);
				}
			}

			// マスク解除(loadingによりスルー可能性)
			if (!Fade.instance.is_fade)
			{
				// The white fade-in runs only when no fade is in progress, then waits for
				// Fade.is_end.
				Fade.instance.fade_in(Color.white, 0);
				while (true)
				{
					if (Fade.instance.is_end)
					{
						break;
					}

					yield return null;
				}
			}

			// Set on every path, so later waves skip the start effect and the initial pause.
			game_system.data_system.quest_data_system.is_start = true;

			state_ctrl.SetState<QuestWaveMainState>();

			yield return null;
		}
	}

	//-----------------------------------------------
	// タイムラインチェック
	//-----------------------------------------------
	public class QuestWaveWaitState : StateBase<QuestStateCtrl>
	{
		public override void OnEnter(QuestStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(QuestStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Sets QuestWaveStartState at once; the coroutine then yields one frame.
		/// </summary>
		private IEnumerator stateCoroutine(QuestStateCtrl state_ctrl)
		{
            // 一旦1ウェーブ。
			state_ctrl.SetState<QuestWaveStartState>();
			yield return null;
		}
	}
}
