using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The battle driven through the player: won by its commands, lost when the turn limit runs out, a boss battle
	/// that ends when a boss is down.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class BattleTests
	{
		/// <summary>Sets a floor's field (of quest.json's floors) in the running server.</summary>
		private static JsonObject Floor(GameRun run, long mission_id)
		{
			return (JsonObject)Json.Obj(run.Server.State.File("quest"), "floors")[mission_id.ToString()];
		}

		/// <summary>The HP of the battle's enemy of that index (its gauge "HP - ENEMYn").</summary>
		public static int EnemyHp(int index = 0)
		{
			return UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state.enemy_list[index].CharaParam.hp_;
		}

		/// <summary>Past the tutorial, the speed button goes x1, x2, x3 and back to x1, and the game runs at the speed shown.</summary>
		[Fact]
		public void SpeedButtonGoesThroughItsThreeSpeeds()
		{
			using (GameRun run = QuestTests.PastTutorialToHome())
			{
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 3", "tap Story01", "wait 3",
					"tap Mission01", "wait 8", "tap StartButton", "wait 5" }) run.Run(step);
				QuestTests.ReadStory(run);
				run.Run("wait 8");
				Assert.Equal("x 1", run.Screen()["BattleSpeedControl(Clone)/speed_button_text"]);
				foreach (float speed in new[] { 2f, 3f, 1f })
				{
					run.Run("tap SpeedButton");
					run.Run("wait 0.5");
					Assert.Equal("x " + speed, run.Screen()["BattleSpeedControl(Clone)/speed_button_text"]);
					Assert.Equal(speed, UnityEngine.Time.timeScale);
				}
			}
		}

		[Fact]
		public void BattleIsWonByTheCommandsAndReportedCleared()
		{
			using (GameRun run = QuestTests.ToBattle())
			{
				Dictionary<string, string> screen = run.Screen();
				// The HP gauges show no debug figures (the debug tools are off).
				Assert.Contains("HP - ENEMY0/character_name_label_", screen.Keys);
				Assert.DoesNotContain("HP - ENEMY0/debug_param_label_", screen.Keys);
				Assert.Equal(200, EnemyHp());
				Assert.Equal("Skill 1", screen["Button(Clone)/skill_name"]);
				// The battle talk opens the boss battle with a party member's line (the code's "…!": no words are shipped).
				Assert.Equal("…!", screen["BattleLogManager(Clone)/current_message_"]);

				// The first attack (the centred command) takes HP off the enemy.
				run.Run("tap Button(Clone)#2");
				run.Run("wait 3");
				int hp = EnemyHp();
				Assert.InRange(hp, 1, 199);
				// The skill's button (above it, a self-heal of 300) does the skill, not the attack: it heals its user and the
				// enemy is not hit.
				BattleStateManager state = UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state;
				for (int i = 0; i < 20 && state.currentState != "PlayerAttackCommandState"; i++) run.Run("wait 0.5");
				// Between combos (the enemy's turn reset the count) no hit count shows.
				Assert.DoesNotContain("hit_count_label_", run.Player.Show());
				BattleParam.CharacterParam user = state.action_chara_.CharaParam;
				user.hp_ -= 400;
				int user_hp = user.hp_;
				QuestTests.TapWhenReady(run, "Button(Clone)#1");
				run.Run("wait 3");
				Assert.Equal(user_hp + 300, user.hp_);
				Assert.Equal(hp, EnemyHp());

				QuestTests.FightUntilOver(run);
				QuestTests.ReadStory(run);
				// The battle's return to the quest ends it: cleared on the server (status 1).
				QuestTests.WaitForLabel(run, "result_get_reward_/label_exp_");
				Assert.Equal(1, Json.Int(QuestTests.OpenedMission(run.User, QuestTests.PrologueMission), "status"));
			}
		}

		[Fact]
		public void BattleIsLostWhenItsTurnLimitRunsOut()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// A floor of one turn: the first action uses it up.
				Floor(run, QuestTests.PrologueMission)["limit_turn"] = 1;
				foreach (string step in QuestTests.ToPrologueMissions) run.Run(step);
				foreach (string step in QuestTests.PrologueToBattle) run.Run(step);
				Assert.Equal("1", run.Screen()["limit_turn/count"]);
				run.Run("tap Button(Clone)#2");
				run.Run("wait 10");

				Assert.Equal("QuestResult", run.Player.SceneName);
				JsonObject user = run.User;
				Assert.Equal(0, Json.Int(QuestTests.OpenedMission(user, QuestTests.PrologueMission), "status"));
				QuestTests.TapWhenReady(run, "CloseButton");
				run.Run("wait 5");
				Assert.Equal("Menu_Lose", run.Player.SceneName);
			}
		}

		/// <summary>The kizuna drive (past the tutorial, whose mission keeps the battle's outside input off): the gauge fills
		/// from the party's chained turns, its button then strikes with the whole party and empties the gauge; the turn
		/// it broke into goes on, and the event mission goes on through its boss wave to its result.</summary>
		[Fact]
		public void KizunaDriveStrikesWithThePartyAndEmptiesTheGauge()
		{
			using (GameRun run = QuestTests.PastTutorialToHome())
			{
				foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap EventMission", "wait 3", "tap Event0101", "wait 3" })
					run.Run(step);
				foreach (string step in QuestTests.PrologueToBattle) run.Run(step);
				Assert.Equal("Battle", run.Player.SceneName);
				BattleStateManager state = UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state;
				// At the command a tap on a member's order icon, then on the enemy's, shows each one's window (the enemy's
				// skill with no "Empty" beside it); closing it returns to the command.
				TapOrderIcon(run, state.player_list[0]);
				Assert.Equal("Character 01", run.Screen()["SkillInformationWindow(Clone)/name_label_text_"]);
				Assert.Equal("", run.Run("tap CloseButton"));
				run.Run("wait 2");
				TapOrderIcon(run, state.enemy_list[0]);
				string show = run.Player.Show();
				Assert.Equal("回廊の影", GameRun.Labels(show)["SkillInformationWindow(Clone)/name_label_text_"]);
				Assert.Equal(new[] { "Skill 1" }, GameRun.Labels(show, "skill_name_label_text_"));
				Assert.Equal(7, GameRun.Labels(show, "unlock_text_").Count);
				Assert.Equal("", run.Run("tap CloseButton"));
				run.Run("wait 2");
				Assert.DoesNotContain("SkillInformationWindow", run.Player.Show());
				// The member's self-heal gives it attack up (30%, 3 turns): its gauge shows it, its window's conditions tab one
				// plate of it, the other member's and the enemy's none, however often they open.
				CharacterControl healer = state.action_chara_;
				CharacterControl other = state.player_list.Find(p => p != healer);
				QuestTests.TapWhenReady(run, "Button(Clone)#1");
				for (int i = 0; i < 2; i++)
				{
					show = ConditionTab(run, healer);
					Assert.Equal(new[] { "Attack up30%" }, GameRun.Labels(show, "condition_name_label_text_"));
					Assert.Equal(new[] { "Remaining3Turn" }, GameRun.Labels(show, "condition_buff_turn_label_text_"));
					Assert.Empty(GameRun.Labels(ConditionTab(run, other), "condition_buff_turn_label_text_"));
					Assert.Empty(GameRun.Labels(ConditionTab(run, state.enemy_list[0]), "condition_buff_turn_label_text_"));
				}
				Assert.Equal(new[] { "30%" }, GameRun.Labels(run.Player.Show(), healer.HPGauge.name + "/" + GaugeIcon));
				for (int i = 0; i < 30 && run.Screen()["KizunaGaugeController(Clone)/kizuna_numerator_"] != "5"; i++)
				{
					run.Run("tap Button(Clone)#2");
					run.Run("wait 3");
				}
				Assert.Equal("5", run.Screen()["KizunaGaugeController(Clone)/kizuna_numerator_"]);
				// The enemy has had its turns in the order of its speed between the party's: the party is hurt.
				Assert.Contains(state.player_list, p => p.CharaParam.hp_ < p.CharaParam.max_hp_);
				CharacterControl enemy = state.enemy_list[0];
				int hp = enemy.CharaParam.hp_;
				// The drive breaks into a player's turn.
				for (int i = 0; i < 20 && state.currentState != "PlayerAttackCommandState"; i++) run.Run("wait 0.5");
				CharacterControl leader = state.action_chara_;

				QuestTests.TapWhenReady(run, "KizunaDriveButton");
				run.Run("wait 12");
				Assert.Equal("0", run.Screen()["KizunaGaugeController(Clone)/kizuna_numerator_"]);
				Assert.True(enemy.CharaParam.hp_ < hp, "the drive did no damage");
				Assert.Equal("Battle", run.Player.SceneName);
				// The leader's turn goes on; every other fighter waits on the time line, once.
				Assert.Same(leader, state.action_chara_);
				List<OrderControl> order = state.battle_main.battle_system_control.time_line_controller.order_control_list;
				Assert.DoesNotContain(leader.order_control, order);
				Assert.Equal(state.player_list.Count + state.enemy_list.Count - 1, order.Count);

				// Its turns (and their chain bonuses) go on through the field to the boss wave, where the boss's skill 80000002
				// (drawn at each of its turns here) gives the party defence down (20%) on their gauges; the quest ends in its
				// result.
				MotionAttackData debuff = GameSystem.instance.data_system.dictionary_data_system.GetMotionAttackData(80000002);
				int rate = debuff.skill_ai_Probability;
				debuff.skill_ai_Probability = 100000;
				for (int i = 0; i < 120 && !GameRun.Labels(run.Player.Show(), GaugeIcon).Contains("20%"); i++)
				{
					run.Run("tap Button(Clone)#2");
					run.Run("wait 3");
				}
				Assert.Contains("20%", GameRun.Labels(run.Player.Show(), GaugeIcon));
				debuff.skill_ai_Probability = rate;
				QuestTests.FightUntilResult(run);
			}
		}

		/// <summary>Taps the order icon of a fighter, once it takes taps (at the player's command), as a finger would.</summary>
		private static void TapOrderIcon(GameRun run, CharacterControl fighter)
		{
			Battle.UI.BattleOrderIcon icon = Array.Find(UnityEngine.Object.FindObjectsOfType<Battle.UI.BattleOrderIcon>(), i => i.target_ == fighter);
			for (int i = 0; i < 15 && !UICamera.Tap(icon.button_.gameObject); i++) run.Run("wait 1");
			run.Run("wait 2");
		}

		/// <summary>The screen of a fighter's window on its conditions tab (opened from its order icon, then closed).</summary>
		private static string ConditionTab(GameRun run, CharacterControl fighter)
		{
			TapOrderIcon(run, fighter);
			Assert.Equal("", run.Run("tap info_tab_1"));
			run.Run("wait 1");
			string show = run.Player.Show();
			Assert.Equal("", run.Run("tap CloseButton"));
			run.Run("wait 2");
			return show;
		}

		/// <summary>The path end of a condition icon's figure on an HP gauge.</summary>
		private const string GaugeIcon = "buff_parent_/HPGaugeBuffIcon(Clone)/turn_number_label_";

		/// <summary>A battle whose device stops midway is offered back at Home after the next start and resumes from
		/// its backup (the enemy's HP as it was), then is won and reported cleared.</summary>
		[Fact]
		public void StoppedBattleResumesFromItsBackup()
		{
			using (GameRun run = QuestTests.ToBattle())
			{
				run.Run("tap Button(Clone)#2");
				run.Run("wait 3");
				int hp = EnemyHp();
				Assert.InRange(hp, 1, 399);
				JsonObject user = run.User;
				// Past the tutorial (a newbie's Home drops an unfinished battle).
				user["tutorial_flag"] = 100;

				run.Player.Stop();
				run.Player.Start();
				foreach (string step in new[] { "wait 5", "tap start_button_", "wait 1", "tap start_button_" }) run.Run(step);
				for (int i = 0; i < 20 && !run.Player.LabelTexts().Contains("Return battle text"); i++) run.Run("wait 1");
				Assert.Contains("Return battle text", run.Player.LabelTexts());
				run.Run("wait 0.5");
				Assert.Equal("", run.Run("tap ok_button_"));
				for (int i = 0; i < 20 && run.Player.SceneName != "Battle"; i++) run.Run("wait 1");
				run.Run("wait 5");
				Assert.Equal("Battle", run.Player.SceneName);
				Assert.Equal(hp, EnemyHp());

				QuestTests.FightUntilOver(run);
				QuestTests.ReadStory(run);
				QuestTests.WaitForLabel(run, "result_get_reward_/label_exp_");
				Assert.Equal(1, Json.Int(QuestTests.OpenedMission(user, QuestTests.PrologueMission), "status"));
			}
		}

		[Fact]
		public void BossBattleEndsWhenABossIsDown()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// The prologue's floor as a boss wave of two bosses, the first nearly down.
				JsonObject floor = Floor(run, QuestTests.PrologueMission);
				floor["wavedata_list"] = new JsonArray { new JsonObject { ["event_type"] = 5 } };
				JsonArray set = Json.Arr((JsonObject)Json.Arr(floor, "enemy_list")[0], "set_list");
				JsonObject boss = (JsonObject)set[0];
				boss["is_boss"] = 1;
				set.Add(boss.DeepClone());
				foreach (string step in QuestTests.ToPrologueMissions) run.Run(step);
				foreach (string step in QuestTests.PrologueToBattle) run.Run(step);
				BattleStateManager state = UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state;
				Assert.Equal(2, state.boss_enemy_list.Count);
				state.boss_enemy_list[0].CharaParam.hp_ = 1;

				// The attack goes to the weakest boss and downs it: the battle is won, the other boss still standing.
				run.Run("tap Button(Clone)#2");
				run.Run("wait 5");
				Assert.True(state.boss_enemy_list[0].CharaParam.is_dead);
				Assert.False(state.boss_enemy_list[1].CharaParam.is_dead);
				Assert.Equal("BattleResultState", state.currentState);
			}
		}

		/// <summary>With the battle speed-up on (the options' production cut), a chain bonus's extra attack that deals the
		/// last blow ends the battle in its result: the enemy it downs acts no more.</summary>
		[Fact]
		public void ChainBonusExtraAttackDealingTheLastBlowEndsTheBattleWithTheSpeedUpOn()
		{
			using (GameRun run = QuestTests.PastTutorialToHome())
			{
				GameSystem.instance.data_system.user_param.skip_battle_motion = true;
				foreach (string step in QuestTests.ToPrologueMissions) run.Run(step);
				foreach (string step in QuestTests.PrologueToBattle) run.Run(step);
				BattleStateManager state = UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state;
				// The party's chain bonus comes at each chance; the first attack is followed by one.
				foreach (CharacterControl player in state.player_list) player.PassiveAction.attack_data.incidence = 100;
				run.Run("tap Button(Clone)#2");
				for (int i = 0; i < 20 && state.currentState != "BattleChainBonusState"; i++) run.Run("wait 0.5");
				// The enemy left at 1 HP: the extra attack downs it.
				CharacterControl enemy = state.enemy_list[0];
				enemy.CharaParam.hp_ = 1;
				for (int i = 0; i < 40 && state.currentState == "BattleChainBonusState"; i++) run.Run("wait 0.5");
				Assert.True(enemy.CharaParam.is_dead);
				Assert.Equal("BattleResultState", state.currentState);

				QuestTests.FightUntilOver(run);
				QuestTests.ReadStory(run);
				QuestTests.WaitForLabel(run, "result_get_reward_/label_exp_");
			}
		}
	}

	/// <summary>
	/// The battle's rules through the game's own calculation classes, called as the battle calls them on the
	/// fighters of a live battle: damage by attribute and buffs, turn order by speed, a condition's effect and
	/// expiry, the kizuna gauge.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class BattleRuleTests : IClassFixture<BattleRuleTests.LiveBattle>
	{
		/// <summary>A battle of the prologue's mission waiting for the first player command, shared by the rule tests
		/// (each puts back what it changes).</summary>
		public sealed class LiveBattle : IDisposable
		{
			public GameRun Run { get; private set; }

			public LiveBattle()
			{
				Run = QuestTests.ToBattle();
			}

			public BattleStateManager State
			{
				get { return UnityEngine.Object.FindObjectOfType<BattleMain>().battle_state; }
			}

			public void Dispose()
			{
				Run.Dispose();
			}
		}

		private readonly LiveBattle battle_;

		public BattleRuleTests(LiveBattle battle)
		{
			battle_ = battle;
		}

		/// <summary>The damage the battle's damage controller works out for one hit of attacker's basic attack on target,
		/// with the random rolls fixed; whether it was critical.</summary>
		private static int Hit(BattleStateManager state, CharacterControl attacker, CharacterControl target, out bool critical, int seed = 7)
		{
			DamageController damage = state.battle_main.battle_system_control.damage_controller_;
			attacker.SelectSkill = attacker.AttackParam;
			UnityEngine.Random.InitState(seed);
			damage.SetDamage(attacker, new List<CharacterControl> { target }, false);
			critical = damage.damage_list[0].critical;
			return damage.damage_list[0].total_damage;
		}

		private static int Hit(BattleStateManager state, CharacterControl attacker, CharacterControl target)
		{
			bool critical;
			return Hit(state, attacker, target, out critical);
		}

		private static void AddCondition(CharacterControl target, ConditionKind kind, int power, int turns)
		{
			target.AddCondition(new BattleParam.BuffParameter { Condition_Mark = kind, Condition_Power = power, BuffTurn = turns });
		}

		[Fact]
		public void DamageFollowsAttributeAdvantageAndBuffs()
		{
			BattleStateManager state = battle_.State;
			CharacterControl player = state.player_list[0];
			CharacterControl enemy = state.enemy_list[0];
			BattleParameterCalculation parameters = GameSystem.instance.battle_calculation_system.parameter_caluclation;
			Attribute attack = player.CharaParam.attribute_attack_;
			Attribute defense = enemy.CharaParam.attribute_defense_;
			try
			{
				enemy.CharaParam.guard_rate_ = 0;
				player.CharaParam.critical_rate_ = 0;
				player.CharaParam.attribute_attack_ = Attribute.Non;
				enemy.CharaParam.attribute_defense_ = Attribute.Non;
				int plain = Hit(state, player, enemy);
				Assert.True(plain > 10, "plain hit " + plain);

				// Fire beats wind (x1.3), loses to water (x0.7), and is even with fire.
				player.CharaParam.attribute_attack_ = Attribute.Fire;
				enemy.CharaParam.attribute_defense_ = Attribute.Wind;
				Assert.InRange(Hit(state, player, enemy), (int)(plain * 1.3f) - 1, (int)(plain * 1.3f) + 1);
				enemy.CharaParam.attribute_defense_ = Attribute.Water;
				Assert.InRange(Hit(state, player, enemy), (int)(plain * 0.7f) - 1, (int)(plain * 0.7f) + 1);
				enemy.CharaParam.attribute_defense_ = Attribute.Fire;
				Assert.InRange(Hit(state, player, enemy), plain - 1, plain + 1);
				player.CharaParam.attribute_attack_ = Attribute.Non;
				enemy.CharaParam.attribute_defense_ = Attribute.Non;

				// Damage dealt up 30%: the hit grows by 30%; an attack up of 30% the same, through the attack stat.
				AddCondition(player, ConditionKind.kATTACK_DAMAGE_UP, 30, 3);
				Assert.InRange(Hit(state, player, enemy), (int)(plain * 1.3f) - 1, (int)(plain * 1.3f) + 1);
				player.SetConditionlist(new List<BattleParam.BuffParameter>());
				int attack_stat = player.CharaParam.attack_;
				AddCondition(player, ConditionKind.kATTACK_UP, 30, 3);
				parameters.SetBattleParameter(player);
				Assert.Equal((int)(player.CharaParam.memoria_basic_param.attack_ * 1.3f), player.CharaParam.attack_);
				Assert.True(Hit(state, player, enemy) > plain);
				player.SetConditionlist(new List<BattleParam.BuffParameter>());
				parameters.SetBattleParameter(player);
				Assert.Equal(attack_stat, player.CharaParam.attack_);

				// Critical hits: the attacker's rate plus the target's exposure to them (defence critical rate), not the
				// target's own critical rate buff.
				bool critical;
				player.CharaParam.critical_rate_ = 0;
				AddCondition(enemy, ConditionKind.kCRITICAL_RATE_UP, 50, 3);
				for (int seed = 1; seed <= 20; seed++)
				{
					Hit(state, player, enemy, out critical, seed);
					Assert.False(critical, "critical on a target's own critical rate buff (seed " + seed + ")");
				}
				enemy.SetConditionlist(new List<BattleParam.BuffParameter>());
				player.CharaParam.critical_rate_ = 50;
				AddCondition(enemy, ConditionKind.kDEFENSE_CRITICAL_RATE_UP, 50, 3);
				for (int seed = 1; seed <= 20; seed++)
				{
					Hit(state, player, enemy, out critical, seed);
					Assert.True(critical, "no critical at 100% (seed " + seed + ")");
				}
				Assert.InRange(Hit(state, player, enemy, out critical), (int)(plain * player.CharaParam.critical_power_ / 100f) - 1,
					(int)(plain * player.CharaParam.critical_power_ / 100f) + 1);
			}
			finally
			{
				player.SetConditionlist(new List<BattleParam.BuffParameter>());
				enemy.SetConditionlist(new List<BattleParam.BuffParameter>());
				parameters.SetBattleParameter(player);
				parameters.SetBattleParameter(enemy);
				player.CharaParam.attribute_attack_ = attack;
				enemy.CharaParam.attribute_defense_ = defense;
			}
		}

		/// <summary>Runs body outside the beginners' tutorial (whose mission fixes the turn order and fills the kizuna
		/// gauge at once), then puts the tutorial step back.</summary>
		private static void OutsideTutorial(Action body)
		{
			Tutorial.TutorialSystem tutorial = GameSystem.instance.tutorial_system;
			GameDefine.TUTORIAL_FLAG flag = tutorial.newbie_tutorial_flag;
			tutorial.newbie_tutorial_flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
			try { body(); }
			finally { tutorial.newbie_tutorial_flag = flag; }
		}

		[Fact]
		public void EnemiesAimAtThePlayerTheirAttributeBeatsBeforeTheWeakest()
		{
			BattleStateManager state = battle_.State;
			CharacterControl enemy = state.enemy_list[0];
			CharacterControl first = state.player_list[0];
			CharacterControl last = state.player_list[state.player_list.Count - 1];
			Assert.NotSame(first, last);
			Attribute attack = enemy.CharaParam.attribute_attack_;
			List<Attribute> defenses = state.player_list.ConvertAll(p => p.CharaParam.attribute_defense_);
			List<TargetPriority> priority = enemy.CharaParam.priority;
			int hp = first.CharaParam.hp_;
			try
			{
				// An enemy that aims by attribute, then at the weakest (as an arena opponent does): fire loses to every
				// player's water but the last one's wind, and the first player is the weakest.
				enemy.CharaParam.priority = new List<TargetPriority>
				{
					new TargetPriority { rate = 100, HighState = true, pri_state = TargetPriorityState.ATTRIBUTE },
					new TargetPriority { rate = 100, HighState = false, pri_state = TargetPriorityState.HP },
				};
				enemy.CharaParam.attribute_attack_ = Attribute.Fire;
				foreach (CharacterControl player in state.player_list) player.CharaParam.attribute_defense_ = Attribute.Water;
				last.CharaParam.attribute_defense_ = Attribute.Wind;
				first.CharaParam.hp_ = last.CharaParam.hp_ - 1;
				enemy.SelectSkill = enemy.AttackParam;
				UnityEngine.Random.InitState(7);
				state.ai_manager.SetTargetSkill(enemy);
				Assert.Same(last, enemy.targetCtrl);
			}
			finally
			{
				enemy.CharaParam.priority = priority;
				enemy.CharaParam.attribute_attack_ = attack;
				for (int i = 0; i < defenses.Count; i++) state.player_list[i].CharaParam.attribute_defense_ = defenses[i];
				first.CharaParam.hp_ = hp;
				enemy.SelectChageSkill = null;
			}
		}

		[Fact]
		public void TurnsComeInSpeedOrderAndFasterFightersWaitLess()
		{
			BattleStateManager state = battle_.State;
			TimeLineController time_line = state.battle_main.battle_system_control.time_line_controller;
			BattleParameterCalculation parameters = GameSystem.instance.battle_calculation_system.parameter_caluclation;
			// The fighters waiting on the time line (the one acting now has left it).
			CharacterControl player = state.player_list[1];
			CharacterControl enemy = state.enemy_list[0];
			List<OrderControl> order = new List<OrderControl>(time_line.order_control_list);
			Dictionary<OrderControl, int> waits = new Dictionary<OrderControl, int>();
			foreach (OrderControl o in order) waits[o] = o.wait_time;
			try
			{
				OutsideTutorial(() =>
				{
					// The faster comes first, whichever side it is on.
					player.CharaParam.speed_ = 300;
					enemy.CharaParam.speed_ = 100;
					time_line.InitStartOrder();
					Assert.Equal(new[] { player, enemy }, time_line.order_control_list.ConvertAll(o => o.character_control));
					player.CharaParam.speed_ = 100;
					enemy.CharaParam.speed_ = 300;
					time_line.InitStartOrder();
					Assert.Equal(new[] { enemy, player }, time_line.order_control_list.ConvertAll(o => o.character_control));

					// The time line runs until the first acts; the other's wait shrinks by as much.
					int head = time_line.order_control_list[0].wait_time;
					int player_wait = player.order_control.wait_time;
					time_line.WaitTimeProgress();
					Assert.Equal(0, enemy.order_control.wait_time);
					Assert.Equal(player_wait - head, player.order_control.wait_time);

					// After acting, a skill's wait is shorter for the faster and longer under a speed down.
					int skill_wait = 100;
					int fast_wait = time_line.GetSkillWaitTime(enemy, skill_wait);
					int slow_wait = time_line.GetSkillWaitTime(player, skill_wait);
					Assert.True(fast_wait < slow_wait, fast_wait + " / " + slow_wait);
					player.CharaParam.speed_ = 50;
					Assert.Equal(skill_wait, time_line.GetSkillWaitTime(player, skill_wait));
					AddCondition(player, ConditionKind.kSPEED_DOWN, 20, 3);
					Assert.Equal((int)(skill_wait * 1.2f), time_line.GetSkillWaitTime(player, skill_wait));
				});
			}
			finally
			{
				player.SetConditionlist(new List<BattleParam.BuffParameter>());
				foreach (CharacterControl c in new[] { player, enemy }) parameters.SetBattleParameter(c);
				time_line.order_control_list.Clear();
				time_line.order_control_list.AddRange(order);
				foreach (OrderControl o in order) o.wait_time = waits[o];
			}
		}

		[Fact]
		public void ConditionsTakeEffectCappedAndRunOutWithTheirTurns()
		{
			BattleStateManager state = battle_.State;
			BattleParameterCalculation parameters = GameSystem.instance.battle_calculation_system.parameter_caluclation;
			CharacterControl target = state.player_list[1];
			int base_attack = target.CharaParam.memoria_basic_param.attack_;
			try
			{
				// Attack up 40% for two of its turns: the attack stat rises by 40%.
				AddCondition(target, ConditionKind.kATTACK_UP, 40, 2);
				parameters.SetBattleParameter(target);
				Assert.Equal((int)(base_attack * 1.4f), target.CharaParam.attack_);
				// A second one adds up, to the cap of 50%.
				AddCondition(target, ConditionKind.kATTACK_UP, 40, 1);
				parameters.SetBattleParameter(target);
				Assert.Equal((int)(base_attack * 1.5f), target.CharaParam.attack_);

				// Each of its turns takes one off: the one-turn buff goes after the first, the other after the second.
				target.UpdateBuffTurn(DecrementType.After);
				Assert.Single(target.GetConditionList);
				parameters.SetBattleParameter(target);
				Assert.Equal((int)(base_attack * 1.4f), target.CharaParam.attack_);
				target.UpdateBuffTurn(DecrementType.After);
				Assert.Empty(target.GetConditionList);
				parameters.SetBattleParameter(target);
				Assert.Equal(base_attack, target.CharaParam.attack_);

				// A condition that counts down at no turn (a shield broken by damage) stays.
				AddCondition(target, ConditionKind.kDEFENSE_DAMAGE_INVALID, 0, 1);
				target.UpdateBuffTurn(DecrementType.After);
				Assert.True(target.CheckCondition(ConditionKind.kDEFENSE_DAMAGE_INVALID));

				// An auto skill's growth: its first effect's power growth raises that effect's power, its duration growth
				// the turns of the condition it gives.
				BattleParam.CharacterParam param = new BattleParam.CharacterParam(target.CharaParam);
				SkillStatus auto_skill = new SkillStatus(1, 1, 50000001, 1);
				auto_skill.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_EFFECT_VALUE_1] = 3;
				auto_skill.growth_data[GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_AUTO_STATE_DURATION_TIME_1] = 2;
				param.sub_skill_id_list.Clear();
				param.ability_list.Clear();
				param.ability_lvup_param_list.Clear();
				param.autoskill_id_list = new List<SkillStatus> { auto_skill };
				GameSystem.instance.data_system.battle_data_system.ability_control.SetAbility(param);
				SkillLvupParameter growth = Assert.Single(param.ability_lvup_param_list);
				Assert.Equal(3, growth.auto_skill_condition_power[0]);
				Assert.Equal(2, growth.auto_skill_condition_turn[0]);
			}
			finally
			{
				target.SetConditionlist(new List<BattleParam.BuffParameter>());
				parameters.SetBattleParameter(target);
			}
		}

		[Fact]
		public void KizunaGaugeFillsFromPlayerChainsAndOpensTheDriveWhenFull()
		{
			BattleStateManager state = battle_.State;
			TimeLineController time_line = state.battle_main.battle_system_control.time_line_controller;
			KizunaGaugeController gauge = state.battle_main.ui_control.kizuna_gauge_controller;
			CharacterControl first = state.player_list[0];
			CharacterControl second = state.player_list[1];
			CharacterControl enemy = state.enemy_list[0];
			try
			{
				OutsideTutorial(() =>
				{
					gauge.ResetChainPoint();
					time_line.chain_count_ = 0;
					time_line.enemy_chain_count_ = 0;
					// A player turn right after a player turn is a chain: a point each; an enemy turn breaks it.
					foreach (CharacterControl actor in new[] { first, second, first, enemy, second })
					{
						time_line.AddChainCount(actor);
						// A point is stored once its light has flown to the gauge.
						battle_.Run.Run("wait 2");
					}
					Assert.Equal(2, gauge.GetKizunaGaugeNum());
					Assert.False(gauge.KizunaDriveEnable());

					// Full, the drive opens; in fever it does not open again.
					gauge.MaxChainPoint(KizunaGaugeTarget.kPLAYER);
					Assert.Equal(gauge.Max_Chain_point, gauge.GetKizunaGaugeNum());
					Assert.True(gauge.KizunaDriveEnable());
					gauge.SetFeverFlag(KizunaGaugeTarget.kPLAYER, true);
					Assert.True(gauge.KizunaDrive(KizunaGaugeTarget.kPLAYER));
					Assert.False(gauge.KizunaDriveEnable());
				});
			}
			finally
			{
				gauge.SetFeverFlag(KizunaGaugeTarget.kPLAYER, false);
				gauge.ResetChainPoint();
			}
		}
	}
}
