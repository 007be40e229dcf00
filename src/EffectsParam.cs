using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
	public class EffectsParam : ScriptableObject
	{
		private Dictionary<ConditionKind, BattleEffectParam> battleeffect_param_dic_ = null;

		public GameObject playerDead; // プレイヤー死亡エフェクト


		// 敵エフェクト関連
		[SerializeField][Space(10)] public GameObject enemyDead; // 敵死亡エフェクト

		// ボス関連
		[SerializeField][Space(10)] public GameObject bossDead; // ボス死亡エフェクト

		// ガード関連
		[SerializeField][Space(10)] public GameObject guard; // ガードエフェクト

		// 回避関連
		[SerializeField][Space(10)] public GameObject avoid; // 回避エフェクト

		// フィーバー演出
		[SerializeField][Space(10)] public GameObject ferver_aura_player; // プレイヤー用オーラ
		public GameObject ferver_aura_enemy; // エネミー用オーラ

		//状態異常予備動作
		[SerializeField][Space(10)] public GameObject buff_up; // 予備動作パワーアップ
		public GameObject buff_down; // 予備動作パワーダウン

		// オートヒール
		public GameObject eff_auto_healing;

		// 回復
		public GameObject eff_healing;

		// 再生
		public GameObject eff_revive;

		// 回復不可
		public GameObject eff_healing_invalid;


		// バフ解除
		public GameObject eff_buff_remove;

		////基礎ステータスアップ関連

		// 攻撃アップ
		[SerializeField][Space(10)] public GameObject eff_attack_up;

		// 攻撃ダウン
		public GameObject eff_attack_down;

		// 防御アップ
		public GameObject eff_defence_up;

		// 防御ダウン
		public GameObject eff_defence_down;

		// 速度アップ
		public GameObject eff_speed_up;

		// 速度ダウン
		public GameObject eff_speed_down;

		// クリティカル率アップ
		public GameObject eff_critical_rate_up;

		// クリティカル率ダウン
		public GameObject eff_critical_rate_down;

		// クリティカルダメージアップ
		public GameObject eff_critical_power_up;

		// クリティカルダメージダウン
		public GameObject eff_critical_power_down;


		////ステータス補正関連
		// 攻撃力upバフ
		public GameObject eff_attack_damage_up;

		// 攻撃力downデバフ
		public GameObject eff_attack_damage_down;

		// 防御力upバフ
		public GameObject eff_defense_damage_up;

		// 防御力downデバフ
		public GameObject eff_defense_damage_down;

		// 防御クリティカルupバフ
		public GameObject eff_defence_critical_rate_up;

		// 防御クリティカルdownデバフ
		public GameObject eff_defence_critical_rate_down;

		// 攻撃力補正無効
		public GameObject eff_attack_damage_invalid;

		// 防御補正無効
		public GameObject eff_defense_damage_invalid;

		////ガード関連
		// ガード
		public GameObject eff_shield;

		// ガードエフェクト
		public GameObject eff_guard_always;

		// ガード無効
		public GameObject eff_guard_invalid;

		// 耐え性能
		public GameObject eff_guts;
		public GameObject eff_guts_loop;


		////予備動作関連
		// 耐え性能予備動作
		public GameObject eff_revival_reserve;
		public GameObject eff_revival_reserve_loop; //予約バフループエフェクト

		// 耐え性能予備動作無効
		public GameObject eff_revival_invalid;
		public GameObject eff_revival_invalid_loop; //予約バフ無効ループエフェクト


		////耐性低下補正関連
		//耐性低下

		// 自然回復無効
		public GameObject eff_weakend_down;

		// バフ効果無効
		public GameObject eff_buff_invalid;
		public GameObject eff_buff_invalid_loop; //ループ再生

		// デバフ効果無効
		public GameObject eff_debuff_invalid;
		public GameObject eff_debuff_invalid_lopp; //ループ再生


		//wait

		// 待ち時間短縮
		public GameObject eff_wait_time_up;
		public GameObject eff_wait_time_up_loop; // ループ再生

		// 待ち時間延長
		public GameObject eff_wait_time_down;
		public GameObject eff_wait_time_down_loop; // ループ再生

		// 毒
		public GameObject eff_poison;
		public GameObject eff_poison_loop; //ループ再生

		// 炎
		public GameObject eff_burn;
		public GameObject eff_burn_loop; //ループ再生

		// 爆弾
		public GameObject eff_bomb;
		public GameObject eff_bomb_loop;

		//死亡
		//ダメージとして処理
		public GameObject eff_death;

		//デッドカウントダウン
		public GameObject eff_dead_countdown;
		public GameObject eff_dead_countdown_loop;

		//カウンター攻撃
		public GameObject eff_counter_attack;
		public GameObject eff_counter_attack_loop;

		//ダメージ反射
		public GameObject eff_reflect_damage;
		public GameObject eff_reflect_damage_loop;

		//行動阻害
		//かばう及び、ヘイト増加

		// 挑発
		public GameObject eff_provocation;
		public GameObject eff_provocation_loop;


		//スキルブロック

		// サイレス
		public GameObject eff_silence;
		public GameObject eff_silence_loop;

		////行動不能

		// 混乱
		public GameObject eff_confusion;
		public GameObject eff_confusion_loop;

		// 魅惑
		public GameObject eff_charm;
		public GameObject eff_charm_loop;

		// スタン
		public GameObject eff_stun;
		public GameObject eff_stun_loop;

		// 睡眠
		public GameObject eff_sleep;
		public GameObject eff_sleep_loop;

		// 呪い
		public GameObject eff_curse;
		public GameObject eff_curse_loop;

		// 凍結
		public GameObject eff_freeze;
		public GameObject eff_freeze_loop;

		//自動発動無効
		//予備動作

		// 自動スキル発動無効
		public GameObject eff_autoskill_invalid;
		public GameObject eff_autoskill_invalid_loop; // ループ再生 対象は予備ゲージ

		//バフ・デバフ移行
		// バフシフト
		public GameObject eff_buff_shift;
		public GameObject eff_buff_shift_loop; // ループ再生

		//デバフシフト
		public GameObject eff_debuff_shift;
		public GameObject eff_debuff_shift_loop; // ループ再生

		// 爆弾起爆
		public GameObject eff_bomb_boot;
		public GameObject eff_bomb_boot_loop;

		//デッドカウントSPダウン
		public GameObject eff_chain_point_down;
		public GameObject eff_chain_point_down_loop;


		// 全バフ
		public GameObject eff_all_buff;
		public GameObject eff_all_buff_loop;

		// 全デバフ
		public GameObject eff_all_debuff;
		public GameObject eff_all_debuff_loop;

		// 全バフ&全デバフ
		public GameObject eff_all_buff_debuff;
		public GameObject eff_all_buff_debuff_loop;

		////////////////////

		/// <summary>
		/// 敵死亡時にエフェクトがまだ残っているのでここで調整
		/// </summary>
		public float enemyDestroyCameraDelayTime = 1.4f;
		public float enemyDestroyCameraDropDelayTime = 2.0f;
		public float enemyEffectStartDelayTime = 0.4f;
		public float enemyEffectDestroyDelayTime = 1.2f;
		public float enemyObjectDestroyDelayTime = 0.75f;

		/// <summary>
		/// ボス死亡時にエフェクトがまだ残っているのでここで調整
		/// </summary>
		public float bossDestroyCameraDelayTime = 1.4f;
		public float bossEffectStartDelayTime = 0.4f;
		public float bossEffectDestroyDelayTime = 1.2f;
		public float bossObjectDestroyDelayTime = 0.75f;
		
		/// <summary>
		/// 状態異常ディクショナリ初期化.
		/// </summary>
		private void DictionaryInitialization(){
			EffectsParam e = this;
			Dictionary<ConditionKind, BattleEffectParam> param = new Dictionary<ConditionKind, BattleEffectParam> ();
			param.Add (ConditionKind.kATTACK_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_attack_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kATTACK_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_attack_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kDEFENSE_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_defence_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kDEFENSE_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_defence_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kSPEED_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_speed_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kSPEED_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_speed_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kCRITICAL_RATE_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_critical_rate_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kCRITICAL_RATE_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_critical_rate_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kCRITICAL_POWER_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_critical_power_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kCRITICAL_POWER_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_critical_power_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kATTACK_DAMAGE_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_attack_up,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kATTACK_DAMAGE_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_attack_down,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kDEFENSE_DAMAGE_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_defense_damage_up,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kDEFENSE_DAMAGE_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_defense_damage_down,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kDEFENSE_CRITICAL_RATE_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_defence_critical_rate_up,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_defence_critical_rate_down,
				se_name_ = "se_bt_00_000_27",
			});
			param.Add (ConditionKind.kATTACK_DAMAGE_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_attack_damage_invalid,
				se_name_ = "se_bt_02_007_03",
			});
			param.Add (ConditionKind.kDEFENSE_DAMAGE_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_defense_damage_invalid,
				se_name_ = "se_bt_00_000_34",
			});
			param.Add (ConditionKind.kSHIELD, new BattleEffectParam () {
				effect_gameobject_ = eff_shield,
				se_name_ = "se_bt_00_000_34",
			});
			param.Add (ConditionKind.kGUARD_ALWAYS, new BattleEffectParam () {
				effect_gameobject_ = eff_guard_always,
				se_name_ = "se_bt_00_000_34",
			});
			param.Add (ConditionKind.kGUARD_IMPOSSIBLE, new BattleEffectParam () {
				effect_gameobject_ = eff_guard_invalid,
				se_name_ = "se_bt_00_000_33",
			});
			param.Add (ConditionKind.kGUTS, new BattleEffectParam () {
				effect_gameobject_ = eff_guts,
				se_name_ = "se_bt_01_000_92",
				effect_gameobject_loop = eff_guts_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kAUTO_HEALING, new BattleEffectParam () {
				effect_gameobject_ = eff_auto_healing,
				se_name_ = "se_bt_00_000_05",
			});
			param.Add (ConditionKind.kHEALING_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_healing_invalid,
				se_name_ = "se_bt_00_000_35",
			});
			param.Add (ConditionKind.kREVIVAL_RESERVE, new BattleEffectParam () {
				effect_gameobject_ = eff_revival_reserve,
				se_name_ = "se_bt_01_000_99",
				effect_gameobject_loop = eff_revival_reserve_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kREVIVAL_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_revival_invalid,
				se_name_ = "se_bt_01_000_89",
				effect_gameobject_loop = eff_revival_invalid_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kWEAKENING, new BattleEffectParam () {
				effect_gameobject_ = eff_weakend_down,
				se_name_ = "se_bt_00_000_40",
			});
			param.Add (ConditionKind.kBUFF_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_buff_invalid,
				se_name_ = "se_bt_01_000_89",
				effect_gameobject_loop = eff_buff_invalid_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kDEBUFF_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_debuff_invalid,
				se_name_ = "se_bt_01_000_90",
				effect_gameobject_loop = eff_debuff_invalid_lopp,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kWAIT_TIME_UP, new BattleEffectParam () {
				effect_gameobject_ = eff_wait_time_up,
				se_name_ = "se_bt_01_000_88",
				effect_gameobject_loop = eff_wait_time_up_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kWAIT_TIME_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_wait_time_down,
				se_name_ = "se_bt_01_000_88",
				effect_gameobject_loop = eff_wait_time_down_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kPOISON, new BattleEffectParam () {
				effect_gameobject_ = eff_poison,
				se_name_ = "se_bt_00_000_37",
				effect_gameobject_loop = eff_poison_loop,
				effect_position = effect_base_position.center,
			});
			param.Add (ConditionKind.kBURN, new BattleEffectParam () {
				effect_gameobject_ = eff_burn,
				se_name_ = "se_bt_00_000_28",
				effect_gameobject_loop = eff_burn_loop,
				effect_position =effect_base_position.center,
			});
			param.Add (ConditionKind.kBOMB, new BattleEffectParam () {
				effect_gameobject_ = eff_bomb,
				se_name_ = "se_bt_01_000_101",
				effect_gameobject_loop = eff_bomb,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kDEAD, new BattleEffectParam () {
				effect_gameobject_ = eff_death,
				se_name_ = "se_bt_01_000_96",
			});
			param.Add (ConditionKind.kDEAD_COUNTDOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_dead_countdown,
				se_name_ = "se_bt_01_000_94",
				effect_gameobject_loop = eff_dead_countdown_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kCOUNTER_ATTACK, new BattleEffectParam () {
				effect_gameobject_ = eff_counter_attack,
				se_name_ = "se_bt_00_000_27",
				effect_gameobject_loop = eff_counter_attack_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kREFLECT_DAMAGE, new BattleEffectParam () {
				effect_gameobject_ = eff_reflect_damage,
				se_name_ = "se_bt_00_000_27",
				effect_gameobject_loop = eff_reflect_damage_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kPROVOCATION, new BattleEffectParam () {
				effect_gameobject_ = eff_provocation,
				se_name_ = "se_bt_01_000_103",
				effect_gameobject_loop = eff_provocation_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kSILENCE, new BattleEffectParam () {
				effect_gameobject_ = eff_silence,
				se_name_ = "se_bt_01_000_97",
				effect_gameobject_loop = eff_silence_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kCONFUSION, new BattleEffectParam () {
				effect_gameobject_ = eff_confusion,
				se_name_ = "se_bt_01_000_100",
				effect_gameobject_loop = eff_confusion_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kCHARM, new BattleEffectParam () {
				effect_gameobject_ = eff_charm,
				se_name_ = "se_bt_01_000_97",
				effect_gameobject_loop = eff_charm_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kSTUN, new BattleEffectParam () {
				effect_gameobject_ = eff_stun,
				se_name_ = "se_bt_00_000_38",
				effect_gameobject_loop = eff_stun_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kSLEEP, new BattleEffectParam () {
				effect_gameobject_ = eff_sleep,
				se_name_ = "se_bt_01_000_95",
				effect_gameobject_loop = eff_sleep_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kCURSE, new BattleEffectParam () {
				effect_gameobject_ = eff_curse,
				se_name_ = "se_bt_00_000_30",
				effect_gameobject_loop = eff_curse_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kFREEZE, new BattleEffectParam () {
				effect_gameobject_ = eff_freeze,
				se_name_ = "se_bt_01_000_98",
				effect_gameobject_loop = eff_freeze_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kAUTOSKILL_INVALID, new BattleEffectParam () {
				effect_gameobject_ = eff_autoskill_invalid,
				se_name_ = "se_bt_02_007_03",
				effect_gameobject_loop = eff_autoskill_invalid_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kBUFF_SHIFT, new BattleEffectParam () {
				effect_gameobject_ = eff_buff_shift,
				se_name_ = "se_bt_01_000_91",
				effect_gameobject_loop = eff_buff_shift_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kDEBUFF_SHIFT, new BattleEffectParam () {
				effect_gameobject_ = eff_debuff_shift,
				se_name_ = "se_bt_01_000_91",
				effect_gameobject_loop = eff_debuff_shift_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kBOMB_BOOT, new BattleEffectParam () {
				effect_gameobject_ = eff_bomb_boot,
				se_name_ = "se_bt_01_000_102",
				effect_gameobject_loop = eff_bomb_boot_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kCHAIN_POINT_DOWN, new BattleEffectParam () {
				effect_gameobject_ = eff_chain_point_down,
				se_name_ = "",
				effect_gameobject_loop = eff_chain_point_down_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kALL_BUFF, new BattleEffectParam () {
				effect_gameobject_ = eff_all_buff,
				se_name_ = "",
				effect_gameobject_loop = eff_all_buff_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kALL_DEBUFF, new BattleEffectParam () {
				effect_gameobject_ = eff_all_debuff,
				se_name_ = "se_bt_00_000_27",
				effect_gameobject_loop = eff_all_debuff_loop,
				effect_position = effect_base_position.head,
			});
			param.Add (ConditionKind.kALL_BUFF_DEBUFF, new BattleEffectParam () {
				effect_gameobject_ = eff_all_buff_debuff,
				se_name_ = "se_bt_02_007_03",
				effect_gameobject_loop = eff_all_buff_debuff_loop,
				effect_position = effect_base_position.head,
			});
			e.battleeffect_param_dic_ = param;
		}

		/// <summary>
		/// 状態異常ディクショナリ参照.
		/// </summary>
		/// <returns>状態異常ディクショナリ.</returns>
		public Dictionary<ConditionKind, BattleEffectParam> GetBattleeffectParamDictionary(){
			if (battleeffect_param_dic_ == null) {
				DictionaryInitialization ();
			}
			return battleeffect_param_dic_;
		}
	}
