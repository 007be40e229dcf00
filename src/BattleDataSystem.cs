/*
 * Builds and holds the per-battle character data for quest, speed-run and arena battles, plus the
 * running result tallies. Init turns the user's parties into CharacterParam lists and, through
 * SetCharacterParameter and SetPlayerSkillParameter, fills the player parameter dictionary with
 * attack, bond and skill motion copies. EnemyPartyLoad does the same for one enemy party, using
 * the arena opponent data instead of enemy ids in arena battles. Both parameter dictionaries live
 * on resources_manager_, so that field must be set before any of this runs. The effect-list
 * methods then read those dictionaries to register effect names with the effect resources manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tm.Extensions;

public class BattleDataSystem : MonoBehaviour
{
	private const int ARENA_KIZUNA_RATIO = 15;

	private DataSystem data_system_;
	[SerializeField]
	private BATTLE_TYPE battle_type_;
	[SerializeField]
	private EnemyType enemy_type_;
	[SerializeField]
	private int battle_floor_id_;
	[SerializeField]
	private BattleDataSystem.Type type_;

	public int arena_kizuna_ratio { get { return ARENA_KIZUNA_RATIO; } }

	public BATTLE_TYPE battle_type { get { return battle_type_; } set { battle_type_ = value; } }
	public BattleDataSystem.Type type { get { return type_; } set { type_ = value; } }
	public int battle_floor_id { get { return battle_floor_id_; } set { battle_floor_id_ = value; } }
	public EnemyType enemy_type { get { return enemy_type_; } set { enemy_type_ = value; } }

	/** バックグラウンド管理クラス */
	[SerializeField]
	private BattleBackGroundControl back_ground_ctrl_;
	[SerializeField]
	private BattleVoiceManager voice_manager_;

	[SerializeField]
	private BattleEffectResourcesManager effect_resources_manager_;

	public BattleBackGroundControl back_ground_ctrl { get { return back_ground_ctrl_; } }

	[SerializeField]
	private MotionParam sub_skill_default_;

	/// <summary>
	/// Public field that other code sets and reads directly.
	/// </summary>
	public PartyWeaponObj enemyBackup; //暫定実装。リザルト時に一回だけ。リソースロードできないとスコアダウンイベントを出せないため取り急ぎ持つオブジェクトをセットしておく 2016/12/20

	[Serializable]
	public class KizunaGaugeParam
	{
		/// <summary>
		/// Per-slot bond gauge state; ResetHeatGauge puts all three fields back to zero or false.
		/// </summary>
		public int kizuna_gauge_num;
		public bool fever_flag;
		public int fever_turn_count;
	}

	[Serializable]
	public class Enemy_Knock_Down_List
	{
		public List<DEAD_TYPE> dead_type = new List<DEAD_TYPE>();
	}

	/// <summary>
	/// Tallies for one result screen; Clear zeroes them field by field, while ResetResultParam
	/// swaps in a fresh instance.
	/// </summary>
	[Serializable]
	public class BattleResult
	{
		//合計バトル回数
		public int total_battle_count;
		//終了の種類
		public BattleDataSystem.BATTLE_RESULT result;
		// 指定ドロップアイテム
		public List<BattleParam.DropItem> drop_item_list = new List<BattleParam.DropItem>();
		// 指定アイテムを破壊した数
		public List<questResultAPI.BattleNumber> enemy_knock_down_list = new List<questResultAPI.BattleNumber>();
		// 強化弾ドロップ数
		public int total_drop_strength_stone;
		// 与ダメージ
		public int total_player_attack_damage;
		// 最大与ダメージ
		public int max_player_attack_damage;
		// 溢れダメージ
		public int total_player_attack_overkill_damage;
		// 総攻撃ヒット回数
		public int total_player_attack_hit_count;
		// 最大攻撃ヒット回数
		public int max_player_attack_hit_count;
		// 絆ドライブ発動回数
		public int total_kizuna_drive_count;
		// 連鎖回数
		public int total_chain_count;
		// プレイヤーターン数
		public int total_player_turn_count;
		// WAIT時間[ms]
		public int total_wait_time;
		// パーティメンバー死亡数
		public int total_dead_player_count;
		// フリーズルーレット発動回数
		public int total_roulette_start;
		// 連鎖ボーナス（強化弾）
		public int total_chain_strength_stone;
		// 連鎖ボーナス（仲間ポイント）
		public int total_chain_friend_point;
		// 連鎖ボーナス（スピードランポイント）
		public int total_chain_speedrun_point;
		// タイムアップ発動の有無
		public bool time_up;
	}

	//勝敗
	public enum BATTLE_RESULT
	{
		kNONE			= 0,
		kCLEAR			= 1,	//クリア
		kRETIRE			= 2,	//リタイア
		kDEADPARTY		= 3,	//全滅
		kFINISH			= 4,	//終了（最後まで進んだ）
	}

	/// <summary>
	/// QUEST and ORDER share NORMAL's value 0, so a switch over this enum cannot tell them apart.
	/// </summary>
	public enum BATTLE_TYPE
	{
		NORMAL			= 0,
		SPEED_RUN		= 1,
		ARENA			= 2,
		// Other names of the normal quest battle.
		QUEST			= NORMAL,
		ORDER			= NORMAL,
	}

	public enum EnemyType
	{
		Normal = 0,
		Pvp = 1,
	}

    public enum Type
    {
        Normal = 0,
        Boss = 1,
    }

	/// <summary>
	/// Enemy parties in stage order; BossPartyLoad treats the last entry as the boss party.
	/// </summary>
	private List<EnemyParty> enemy_param_org_ = new List<EnemyParty>();
	public List<EnemyParty> enemy_param_org { get { return enemy_param_org_; } set { enemy_param_org_ = value; } }

	private List<BattleParam.CharacterParty> battle_party_list_ = new List<BattleParam.CharacterParty>();
	/// <summary>
	/// Indexes the list that Init builds with user_param.select_party_id, so it throws until Init
	/// has added at least that many parties.
	/// </summary>
	public BattleParam.CharacterParty battle_party
	{
		get
		{
			return battle_party_list_[data_system.user_param.select_party_id];
		}
	}

	[SerializeField]
	private KizunaGaugeParam[] kizuna_gauge_;
	public KizunaGaugeParam[] kizuna_gauge {
		get {
			return kizuna_gauge_;
		}
		set {
			kizuna_gauge_ = value;
		}
	}

	/// <summary>
	/// Serialized default of 20, which the Inspector value overrides.
	/// </summary>
	[SerializeField]
	private int kizuna_gauge_coefficient_ = 20;
	public int Kizuna_Gauge_Coefficient {
		get {
			return kizuna_gauge_coefficient_;
		}
		set {
			kizuna_gauge_coefficient_ = value;
		}
	}

	// リザルトデータ
	[SerializeField]
	private BattleResult battle_result_;
	public BattleResult battle_result { get { return battle_result_; } }

	/** ムービーの待機時間設定(暫定) */
	public List<BattleParam.BackupWaitTimeParam> backup_wait_time_parameter = new List<BattleParam.BackupWaitTimeParam>();

	public BattleVoiceManager voice_manager { get { return voice_manager_; } }

	[SerializeField]
	public BattleResourcesManager resources_manager_;

	public BattleEffectResourcesManager effect_resources_manager { get { return effect_resources_manager_; } }


	//絆のリセット
	public void	ResetHeatGauge( int num ){
		// Throws if num is outside the gauge array or if the array was never assigned.
		kizuna_gauge_[num].kizuna_gauge_num = 0;
		kizuna_gauge_[num].fever_flag = false;
		kizuna_gauge_[num].fever_turn_count = 0;
	}

	//全ての絆のリセット
	public void	ResetHeatGauge(){
		// Walks every slot, so a zero-length array does nothing.
		for( int num = 0; num < kizuna_gauge_.Length; num++ ){
			ResetHeatGauge( num );
		}
	}


	// ---------- ここから処理 ----------

	public void ResetEnemyParty()
	{
		enemy_param_org_.Clear();
	}

	public void ResetResultParam()
	{
        // Replaces the object rather than clearing it, so code still holding the old instance
        // keeps the old values.
        battle_result_ = new BattleResult ();
	}


	public BattleParam.CharacterParty GetPartyData( int party_id)
	{
		return battle_party_list_[party_id];
	}

	public EnemyParty EnemyPartyLoad( int index )
	{
		// Enemy technique parameters from any earlier party are dropped before this party is
		// built.
		enemy_battle_parameter.Clear();

		if( battle_type_ == BATTLE_TYPE.ARENA ) {
			// Arena battles build the party from arena data, so an empty party is appended and the
			// index is forced to 0, the first entry of the list.
			enemy_param_org_.Add(new EnemyParty());
			index = 0;

			var arena_sys = data_system.arena_system;
			if( arena_sys.Enemy_Type == ArenaSystem.ENEMY_TYPE.Npc ) {
				// One placeholder id per equipment entry of the opponent, so the loop below runs
				// once per entry and id_index lines up with battle_pvpenemy_equip_data.
				for (int ii0 = 0; ii0 < arena_sys.battle_pvpenemy_equip_data.Count; ii0++) {
					enemy_param_org_[ index ].enemy_id_list.Add( 0 );
				}
			} else if( arena_sys.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS ) {
				// A boss opponent gets one placeholder, so the loop below runs once. For any other
				// arena enemy type nothing is added and the loop does not run.
				enemy_param_org_[ index ].enemy_id_list.Add( 0 );
			}
		}

		// Rebuilds the parameter list from the id list, so loading the same party twice does not
		// duplicate enemies.
		enemy_param_org_[index].EnemysParamList.Clear();		
		int id_index = 0;
		foreach (int id in enemy_param_org_[index].enemy_id_list)
		{
			if (battle_type_ != BATTLE_TYPE.ARENA) {
				int level = 0;
				// A missing level entry falls back to level 0. Example: three ids and two levels
				// give the third enemy level 0.
				if (id_index < enemy_param_org_[index].enemy_level_list.Count) {
					level = enemy_param_org_[index].enemy_level_list [id_index];
				}
				BattleParam.CharacterParam param = data_system.dictionary_data_system.GetEnemyParam (id, level);
				chara_parameter_control.SetEnemyBasicParameter (param);
				enemy_param_org_[index].EnemysParamList.Add(param);
				AvatarEquipment avater_equipment;
				// Enemies in the friend group skip the model lookup and are always MEDIUM size.
				if ( param.GetKindGroup() != (uint)CharacterGroup.kFRIEND ) {
					avater_equipment = data_system.resources_data_system.GetEnemyModel(param.OriginalCharacterID);
					param.enemy_size = avater_equipment.enemy_size_type;
				} else {
					param.enemy_size = EnemySize.MEDIUM;
				}
				// boss_id holds positions in the id list. Example: boss_id {2} marks the third
				// enemy as a boss.
				foreach (int boss_id in enemy_param_org_[index].boss_id) {
					if (id_index == boss_id) {
						param.kind_ = CharacterKind.kBoss;
					}
				}
				ability_control.SetAbility(param);
				ability_control.CalcAbilityQuest (param, null);
			} else if ( data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.Npc ) {
				// The arena opponent is assembled from its weapon and costume like a player
				// character, and is not read from the enemy dictionary.
				var pvp_data = data_system.arena_system.battle_pvpenemy_equip_data[ id_index ];

				var param = new BattleParam.CharacterParam();
				param.kind_ = CharacterKind.kPvpEnemy;
				param.priority = GetCharacterTargetPriority();

				enemy_param_org_[ index ].EnemysParamList.Add( param );

				var weapon_param = data_system.dictionary_data_system.GetWeaponDictionary( pvp_data.weapon_.id );
				param.weapon_kind = weapon_param.weapon_kind;
				// Clones the equipment, so later changes to the character do not write back into
				// the arena data.
				param.weapon_user_equip_param_ = pvp_data.weapon_.Clone();
				param.attribute_attack_ = weapon_param.attribute;
				param.attribute_defense_ = weapon_param.attribute;

				param.costume_user_equip_param_ = pvp_data.costume_.Clone();

				var costume_param = data_system.dictionary_data_system.GetCostumeDictionary( pvp_data.costume_.id );
				param.OriginalCharacterID = costume_param.character_id_;
				chara_parameter_control.SetMemoriaParameter( param, param.weapon_user_equip_param_, param.costume_user_equip_param_ );

				var skill_list = new EquipSkillList( param.costume_user_equip_param_ );

				// Collects weapon and costume skills at each item's rarity, in order: weapon sub
				// skills, weapon passives, costume sub skills, costume passives.
				var weapon_list = new List<int>( weapon_param.GetUseSubSkillList( pvp_data.weapon_.rare ) );
				var weapon_passive_list = new List<int>( weapon_param.GetUsePassiveActionList( pvp_data.weapon_.rare ));
				var costume_list = new List<int>( costume_param.GetUseSubSkillList( pvp_data.costume_.rare ) );
				var costume_passive_list = new List<int>( costume_param.GetUsePassiveActionList( pvp_data.costume_.rare ));

				param.sub_skill_id_list.AddRange( weapon_list );
				param.sub_skill_id_list.AddRange( weapon_passive_list );
				param.sub_skill_id_list.AddRange( costume_list );
				param.sub_skill_id_list.AddRange( costume_passive_list );
				param.autoskill_id_list.AddRange( skill_list.ability_skills );

				param.height_ = 140;

				ability_control.SetAbility(param);
				ability_control.CalcAbilityQuest (param, null);
			} else if( data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.kBOSS ) {
				int boss_id = data_system.arena_system.boss_id;
				// The boss level comes from the dictionary and not from enemy_level_list.
				int level = data_system.dictionary_data_system.GetEnemyLevel(boss_id);

				BattleParam.CharacterParam param = data_system.dictionary_data_system.GetEnemyParam (boss_id, level);
				param.kind_ = CharacterKind.kBoss;
				
				chara_parameter_control.SetEnemyBasicParameter (param);
				enemy_param_org_[index].EnemysParamList.Add(param);

				AvatarEquipment avater_equipment = data_system.resources_data_system.GetEnemyModel(param.OriginalCharacterID);
				param.enemy_size = avater_equipment.enemy_size_type;

				foreach (int id2 in enemy_param_org_[index].boss_id) {
					if (id_index == id2) {
						param.kind_ = CharacterKind.kBoss;
					}
				}
				ability_control.SetAbility(param);
				ability_control.CalcAbilityQuest (param, null);

				// Marks the battle as a boss battle through data_system.battle_data_system, so the
				// result depends on that reference.
				data_system.battle_data_system.type = Type.Boss;
			}
			id_index++;
		}
		return enemy_param_org_[index];
	}


	/// <summary>
	/// ボスパーティを返す
	/// なければnull
	/// </summary>
	public EnemyParty BossPartyLoad()
	{
		// Loads the last party. In arena battles the index is replaced by 0. Otherwise an empty
		// list gives index -1, and the list indexer throws.
		return EnemyPartyLoad(enemy_param_org_.Count - 1);
	}

	//キャラクター情報初期化
	public void Init()
	{
		const string METHOD_NAME = "BattleDataSystem.Init";
		Debug.Log( METHOD_NAME.Red() );

		// During auto play, SleepEnable(false) is passed to the game system.
		if( data_system.user_param.play_auto ) {
			GameSystem.instance.SleepEnable(false);
		}

		//キャラクター情報を生み出す前に初期化しておく
		effect_resources_manager_.Unload();

		battle_result_.total_battle_count = 0;

		// On speed-run floors after the first, the parties and player parameters are kept, so
		// characters carry over between floors.
		if( (data_system.battle_data_system.battle_type == BATTLE_TYPE.SPEED_RUN && data_system.speedrun_system.is_first_floor)
		 || data_system.battle_data_system.battle_type != BATTLE_TYPE.SPEED_RUN )
		{
			battle_party_list_.Clear();
			player_battle_parameter.Clear();
		}

		ability_control.Init();


		UserParam user_param = data_system.user_param;
		int party_count = 0;
		List<PartyParam> select_party = new List<PartyParam>();
		// Speed runs build from party_speed_run and every other battle type uses party_data.
		// Either way one battle party is built per entry.
		if( data_system.battle_data_system.battle_type == BATTLE_TYPE.SPEED_RUN ) {
			party_count = user_param.party_speed_run.Count;
			select_party = user_param.party_speed_run;
		}
		else {
			party_count = user_param.party_data.Count;
			select_party = user_param.party_data;
		}

		// Same condition as above. On later speed-run floors no party is rebuilt, but the effect
		// list is still refilled at the end.
		if( (data_system.battle_data_system.battle_type == BATTLE_TYPE.SPEED_RUN && data_system.speedrun_system.is_first_floor)
			|| data_system.battle_data_system.battle_type != BATTLE_TYPE.SPEED_RUN )
		{
			//パーティ分ループ
			for (int i0 = 0; i0 < party_count; ++i0)
			{
				BattleParam.CharacterParty party = new BattleParam.CharacterParty ();

				battle_party_list_.Add (party);

				int member_count = 0;

				member_count = select_party [i0].member_id.Count;

				//プレイヤーキャラクター分のキャラクター情報を生成
				for (int ii0 = 0; ii0 < member_count; ++ii0)
				{
					int chara_id = select_party[i0].member_id[ii0];

					BattleParam.CharacterParam param = new BattleParam.CharacterParam ();
					param.OriginalCharacterID = chara_id;
					param.priority = GetCharacterTargetPriority();

					//キャラクター個別のパラメータをセットする
					this.SetCharacterParameter (param, ii0);
					ability_control.SetAbility (param);
					ability_control.CalcAbilityQuest (param, null);
					party.param_list.Add (param);
				}

				// When a friend id is set, the friend's leader is appended to every party, not
				// only the selected one. A character id of 0 or less adds nothing.
				if (user_param.friend_id != string.Empty && user_param.friend_id != null) {
					int character_id = user_param.friend_data.reader_avatar_data.character_id;
					if (character_id > 0) {
						BattleParam.CharacterParam param = new BattleParam.CharacterParam ();
						param.OriginalCharacterID = character_id;
						param.priority = GetCharacterTargetPriority();
						param.kind_ = CharacterKind.kFriend;
						this.SetCharacterParameter (param);
						ability_control.SetAbility (param);
						ability_control.CalcAbilityQuest (param, null);
						party.param_list.Add (param);
					}
				}

				// HP setup gets the whole party list, so it runs only after every member, friend
				// included, has been added.
				foreach (BattleParam.CharacterParam param in party.param_list) {
					ability_control.HPParamSet (param, party.param_list);
				}

				// SetHp runs first and then the HP is filled to max_hp_, so each character starts
				// at full health.
				foreach (BattleParam.CharacterParam param in party.param_list) {
					chara_parameter_control.SetHp (param);
					CharacterPramInitialize (param);
				}

			}
		}
		PlayerSkillEffectListAdd ();
		user_param = null;
	}

	/// <summary>
	/// キャラパラメータを初期化する.
	/// リロード時にも走るので注意が必要
	/// </summary>
	/// <param name="param">Parameter.</param>
	private void CharacterPramInitialize(BattleParam.CharacterParam param)
	{
		// Runs again on reload, which puts current HP back to max.
		param.hp_ = param.max_hp_;
	}



	/// <summary>
	/// 初期化
	/// </summary>
	public void Clear(DataSystem data_system)
	{
		// リザルトデータ
		battle_result_.total_player_attack_damage = 0;
		battle_result_.max_player_attack_damage = 0;
		battle_result_.total_player_attack_overkill_damage = 0;
		battle_result_.total_player_attack_hit_count = 0;
		battle_result_.max_player_attack_hit_count = 0;
		battle_result_.total_kizuna_drive_count = 0;
		battle_result_.total_chain_count = 0;
		battle_result_.total_player_turn_count = 0;

		battle_result_.total_wait_time = 0;
		battle_result_.total_dead_player_count = 0;
		battle_result_.total_roulette_start = 0;

		battle_result_.total_chain_strength_stone = 0;
		battle_result_.total_chain_friend_point = 0;
		battle_result_.total_chain_speedrun_point = 0;

		battle_result_.time_up = false;

		battle_result_.total_drop_strength_stone = 0;
		for (int j = 0; j < battle_result_.drop_item_list.Count; ++j) {
			battle_result_.drop_item_list.Clear();
		}
		for (int j = 0; j < battle_result_.enemy_knock_down_list.Count; ++j) {
			battle_result_.enemy_knock_down_list.Clear();
		}
		battle_result_.total_battle_count = 0;
	}

	/// <summary>
	/// パワーアップストーンゲット数を返す
	/// </summary>
	/// <returns>The power up stone number.</returns>
	public int GetPowerUpStoneNum()
	{
		// Total enhancement stones, from drops plus chain bonuses. Example: 3 dropped and 2 from
		// chains give 5.
		return battle_result_.total_drop_strength_stone + battle_result_.total_chain_strength_stone;
	}

	/// <summary>
	/// スピードランポイント数を返す
	/// </summary>
	/// <returns>The speedrun number.</returns>
	public int GetSpeedRunPointNum()
	{
		return battle_result_.total_chain_speedrun_point;
	}

	/// <summary>
	/// 種類別ドロップアイテム数を返す
	/// </summary>
	/// <returns>The item rarity number.</returns>
	/// <param name="type">Type.</param>
	public int GetItemRarityNum(int type)
	{
		int num = 0;
		for (int j = 0; j < battle_result_.drop_item_list.Count; ++j) {
			// Compares only the first element of each item's reality array, and an item whose
			// array is empty makes this throw.
			if (type == battle_result_.drop_item_list [j].reality [0]) {
				num++;
			}
		}
		return num;
	}

	//キャラクター個別のパラメータをセットする
	private void SetCharacterParameter( BattleParam.CharacterParam character_param, int debug_skill_index = -1 )
	{
		UserEquipParam weapon = null;
		UserEquipParam costume = null;
		// A friend uses clones of the friend's equipment. Other characters use the weapon and
		// costume instances that their character data points to.
		if (character_param.kind_ == CharacterKind.kFriend) {
			weapon = data_system.user_param.friend_data.reader_equip_weapon_data.Clone ();
			costume = data_system.user_param.friend_data.reader_equip_costume_data.Clone ();
		} else {
			int instance_weapon_id;
			instance_weapon_id = data_system.user_param.get_character_data (character_param.OriginalCharacterID).instance_weapon_id;
			weapon = data_system.user_param.get_weapon_instance_data (instance_weapon_id);
			int instance_costume_id;
			instance_costume_id = data_system.user_param.get_character_data (character_param.OriginalCharacterID).instance_costume_id;
			costume = data_system.user_param.get_costume_instance_data (instance_costume_id);
		}

		character_param.weapon_user_equip_param_ = weapon;
		character_param.costume_user_equip_param_ = costume;

		// A null weapon or costume throws here or at the costume lookup below.
		DictionaryWeapon weapon_param = data_system.dictionary_data_system.GetWeaponDictionary (weapon.id);
		character_param.weapon_kind = weapon_param.weapon_kind;
		character_param.attribute_attack_ = character_param.attribute_defense_ = weapon_param.attribute;

		DictionaryCostume costume_param = data_system.dictionary_data_system.GetCostumeDictionary (costume.id);

		chara_parameter_control.SetMemoriaParameter (character_param, weapon, costume);

		character_param.height_ = 140;

		// Arena parameters are applied to the player's own characters only when facing an NPC
		// opponent.
		if (data_system.battle_data_system.battle_type == BATTLE_TYPE.ARENA) {
			if (data_system.arena_system.Enemy_Type == ArenaSystem.ENEMY_TYPE.Npc) {
				chara_parameter_control.SetArenaParameter (character_param);
			}
		}

		SetPlayerSkillParameter (character_param, weapon_param, costume_param, debug_skill_index, weapon, costume);
	}

	private void SetPlayerSkillParameter(
		BattleParam.CharacterParam character_param,
		DictionaryWeapon dictionary_weapon_data,
		DictionaryCostume dictionary_costume_data,
		int debug_skill_index,
		UserEquipParam weapon_data,
		UserEquipParam costume_data )
	{
		var res = data_system.resources_data_system;

		//技パラメータ用データ
		BattleParam.BattleParameter battle_parameter = new BattleParam.BattleParameter();
		// Dictionary.Add throws if the same CharacterParam is registered twice. Init clears the
		// dictionary before a fresh build.
		player_battle_parameter.Add( character_param, battle_parameter );

		EquipSkillList weapon_skill_list = new EquipSkillList(weapon_data);
		EquipSkillList costume_skill_list = new EquipSkillList(costume_data);

		#region 武器サブスキル(通常技)セット
		// This list belongs to weapon_skill_list, so the removals below change it in place before
		// the skill loop reads it.
		List<SkillStatus> sub_skill = weapon_skill_list.sub_skills;
		// The normal attack id comes from the weapon kind. Example: kind 2 gives 81000001 + 20000
		// = 81020001.
		int skill_id_0  = 81000001 + ((int)character_param.weapon_kind * 10000);

		// The motion asset is copied with Instantiate so that writing attack data does not change
		// the shared resource.
		battle_parameter.attack_param = GameObject.Instantiate(
			res.GetWeaponSkillData( (int)character_param.weapon_kind, skill_id_0 ) );

		battle_parameter.attack_param.attack_data = data_system.dictionary_data_system.GetMotionAttackData (skill_id_0);

		// Walks backwards so RemoveAt does not skip elements. The normal attack's level comes from
		// its entry, which is then removed so it is not added again as a skill.
		for (int i = sub_skill.Count - 1; i >= 0; --i) {
			if ( sub_skill[i].skill_master_id == skill_id_0 ) {
				battle_parameter.attack_param.skill_lvup_param = GetSkillLevelUpParam ( sub_skill [i], false );
				sub_skill.RemoveAt(i);
			}
		}
		#endregion

		#region 武器絆属性スキル(絆ゲージ上昇量数値の違い)
		// Example: kind 2 gives 81021000 for the bond attack and 81021001 for the main bond attack
		// below.
		int kizuna_skill_id = 81001000 + ((int)character_param.weapon_kind * 10000);

		battle_parameter.kizuna_attack_param =
            GameObject.Instantiate(res.GetWeaponSkillData((int)character_param.weapon_kind, kizuna_skill_id));

		battle_parameter.main_kizuna_attack_param =
			GameObject.Instantiate(res.GetWeaponSkillData((int)character_param.weapon_kind, kizuna_skill_id + 1));
		#endregion

		#region スキルセット(絆ゲージ含む)
		//スキルセット
		List<SkillStatus> all_skill = costume_skill_list.ability_skills;
		// Costume ability skills are added to the auto-skill list as they are, without being
		// turned into motions.
		for (int ii = 0; ii < all_skill.Count; ++ii) {
			character_param.autoskill_id_list.Add(all_skill[ii]);
		}
		#endregion

		#region プレイヤースキルセット(通常技、絆ゲージ、それ以外のスキル)
		//スキル演出再生順用ディクショナリ
		Dictionary<MotionParam, int> dic = new Dictionary<MotionParam, int>();
		int num = 0;

		//とりあえず、有効なスキルをセットしとく
		for (int k = 0; k < sub_skill.Count; ++k) {
			int skill_id = sub_skill[k].skill_master_id;
			MotionAttackData data = data_system.dictionary_data_system.GetMotionAttackData (skill_id);
			// Skills with no attack data in the dictionary are skipped entirely.
			if (data != null) {

				//スキルパーツが想定のリストにある場合
				MotionParam motion_param = res.GetWeaponSkillData((int)character_param.weapon_kind, skill_id);
				if (motion_param != null) {
					MotionParam params_param = GameObject.Instantiate(motion_param);
					params_param.attack_data = data;
					params_param.skill_lvup_param = GetSkillLevelUpParam (sub_skill [k], false);
					//スキルリストに追加
					battle_parameter.skill_list.Add(params_param);
					//演出順ディクショナリに追加
					dic.Add( params_param, num++ );
				} else {
					//スキルパーツに抜けがあった場合にはダミーパーツを呼ぶ
					MotionParam motion = GameObject.Instantiate(sub_skill_default_);
					motion.attack_data = data;
					motion.skill_lvup_param = GetSkillLevelUpParam (sub_skill [k], false);
					motion.name = "SubSkill_" + data.skill_id.ToString ();
					//スキルリストに追加
					battle_parameter.skill_list.Add(motion);
					//演出順ディクショナリに追加
					dic.Add(motion, num++);
				}
			}
		}
		//発動タイムの昇順でソートし、同じ場合は dic[] の登録順でソートする
		battle_parameter.skill_list.Sort(
			(MotionParam a, MotionParam b) => {
				// Orders skills by wait time, then by the order they were added. Example: times
				// 30, 10, 10 added as A, B, C sort to B, C, A.
				return	(a.SkillWaitTime) - (b.SkillWaitTime) != 0 ? (a.SkillWaitTime) - (b.SkillWaitTime):
						dic[a] - dic[b];
				}
			);

		#endregion

		#region コスチュームパッシブ
		List<SkillStatus> passive_skill = costume_skill_list.passive_skills;
		// Only the first passive that has both attack data and a motion asset is used; the break
		// stops the search there.
		foreach (SkillStatus passive_status in passive_skill) {
			PassiveActionMotionAttackData passive_data = data_system.dictionary_data_system.GetPassiveActionMotion (passive_status.skill_master_id);
			if (passive_data != null) {
				PassiveActionSkillMotionParam passive_action_motion = data_system.resources_data_system.GerPassiveActionSkillMotionParam (passive_data.motion_id);
				if (passive_action_motion != null) {
					PassiveActionSkillMotionParam passive_param = GameObject.Instantiate (passive_action_motion);
					passive_param.attack_data = passive_data;
					passive_param.skill_lvup_param = GetSkillLevelUpParam (passive_status, true);
					battle_parameter.passive_param = passive_param;
					break;
				}
			}
		}
		#endregion
	}

	public MotionParam GetCostumeSubSkillMotionParam( MotionAttackData data )
	{
		// A fresh copy of the default sub-skill motion with the given data. It is not added to any
		// list.
		MotionParam motion = GameObject.Instantiate(sub_skill_default_);
		motion.attack_data = data;
		return motion;
	}

	public void PlayerSkillEffectListAdd()
	{
		// Reads the player dictionary, so it adds entries only after the skill parameters exist.
		// Init calls it last for that reason.
		foreach (var player_param in player_battle_parameter) {
			foreach (var attack in player_param.Value.attack_param.attackEffect.Effects) {
				effect_resources_manager_.AddList( "ef_" + player_param.Key.weapon_kind.ToString().ToLower() + "_attack_00", attack.EffectName );
			}
			foreach (var skill_list in player_param.Value.skill_list) {
				foreach (var skill in skill_list.attackEffect.Effects) {
					if (skill_list.ID >= 0) {
						// Skills with an ID of 0 or more go under a list named for the skill.
						// Example: a sword-kind ID of 3 gives the list name ending "_03". Negative
						// IDs go under the normal attack list.
						effect_resources_manager_.AddList( "ef_skill_" + player_param.Key.weapon_kind.ToString().ToLower() + "_" + skill_list.ID.ToString("D2"), skill.EffectName );
					} else {
						effect_resources_manager_.AddList( "ef_" + player_param.Key.weapon_kind.ToString().ToLower() + "_attack_00", skill.EffectName );
					}
				}
			}
		}
	}

	public void EnemySkillEffectLoad()
	{
		foreach(EnemyParty party in enemy_param_org_ ) {
			foreach (int id in party.enemy_id_list) {
				// Looks up each id at level 0, used here only to get the enemy's kind and model.
				BattleParam.CharacterParam param = 
					data_system.dictionary_data_system.GetEnemyParam (id, level:0 );
				if (param.GetKindGroup() == (uint)CharacterGroup.kFRIEND) {
					AvatarParam avater = 
						data_system.dictionary_data_system.GetEnemyAvatar (param.OriginalCharacterID);
					DictionaryWeapon weapon = data_system.dictionary_data_system.GetWeaponDictionary (avater.weapon_id);
					param.weapon_kind = weapon.weapon_kind;
					WeaponKindParam kind_param = data_system.resources_data_system.GetWeaponKindParam( (int)param.weapon_kind );
					foreach (int skill_id in param.sub_skill_id_list) {
						// Friend-group enemies keep only skill ids ending in a non-zero digit,
						// with a leading digit of 8 and a millions digit of 1 or 3. Example:
						// 81020005 passes, and 81020000 is skipped.
						if( skill_id%10 == 0 ) {
							continue;
						}
						if ((skill_id / 10000000) != 8) {
							continue;
						}
						if (((skill_id / 1000000) % 10) != 1 && ((skill_id / 1000000) % 10) != 3) {
							continue;
						}
						Debug.Log("skill_id = " + skill_id);
						// Throws if the weapon kind has no motion for the id. A motion ID of -1
						// files its effects under the normal attack list.
						MotionParam motion = GameObject.Instantiate( kind_param.GetMotionParam (skill_id));
						if (motion.ID == -1) {
							foreach (var attack in motion.attackEffect.Effects) {
								effect_resources_manager_.AddList( 
									"ef_" + param.weapon_kind.ToString().ToLower() + "_attack_00",
									attack.EffectName );
							}
						} else {
							foreach (var attack in motion.attackEffect.Effects) {
								effect_resources_manager_.AddList(
									"ef_skill_" + param.weapon_kind.ToString().ToLower() + "_" + motion.ID.ToString("D2"),
									attack.EffectName );
							}
						}
					}
				} else {
					int id2 = param.OriginalCharacterID;
					// Other enemies take their skill set from digits of the character id. Example:
					// 123456 gives (123456 / 100) % 100 = 34.
					foreach (var skill in
							data_system.resources_data_system.GetEnemyKindParam( (id2 / 100) % 100 ).skill_list_) {
						foreach (var attack in skill.attackEffect.Effects) {
							effect_resources_manager_.AddList(
								"ef_enemy_" + data_system.resources_data_system.GetEnemyModel( id2 ).enemy_model_name,
								attack.EffectName );
						}
					}
				}
			}
		}
	}

	public BattleParam.BattleParameter GetBattleParameter( BattleParam.CharacterParam key ) {
		// Kinds whose value is above kPlayer are read from the enemy dictionary and the rest from
		// the player dictionary. A key missing from that dictionary throws.
		return (int)key.kind_ > (uint)CharacterKind.kPlayer ?
			enemy_battle_parameter[key] : player_battle_parameter[key];
	}


	private List<TargetPriority> GetCharacterTargetPriority()
	{
		// Returns a new list on each call, so characters never share priority entries. Both rules
		// have rate 100, one on attribute with HighState true and one on HP with HighState false.
		List<TargetPriority> priority = new List<TargetPriority>();
		priority.Add( new TargetPriority() {
			rate = 100,
			HighState = true,
			pri_state = TargetPriorityState.ATTRIBUTE
		});
		priority.Add( new TargetPriority() {
			rate = 100,
			HighState = false,
			pri_state = TargetPriorityState.HP
		});

		return priority;
	}

	// ---------- スキルパラメータの取得処理 ----------
	private DataSystem data_system {
		get {
			// Looked up from GameSystem on first use and cached afterwards.
			if (data_system_ == null) {
				data_system_ = GameSystem.instance.data_system;
			}
			return data_system_;
		}
	}

	public SkillLvupParameter GetSkillLevelUpParam( SkillStatus skill_status, bool passive_flag = false )
	{
		SkillLvupParameter param = new SkillLvupParameter();
		int num;
		param.level = skill_status.skill_level;
		// Normal skills read the wait and charge times, and passives read the range power and rate
		// instead. The growth values below are read either way.
		if ( !passive_flag ) {
			param.wait_time = skill_status.growth_data[ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_COMMAND_WAIT ];
			param.chage_time = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_COMMAND_CHARGE_TIME ];
		} else {
			param.passive_range_power = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_FRIEND_BAD_STATUS_RATE ];
			param.passive_rate = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_FRIEND_SKILL_RATE ];
		}
		param.player_attack_correction[0] = 
			skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_ADD_PARAM_1 ];
		param.player_attack_correction[1] =
			skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_ADD_PARAM_2 ];
		param.player_attack_correction[2] =
			skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_ADD_PARAM_3 ];
		param.enemy_defence_correction = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_IGNORE_DEFENSE ];
		param.secondary_correction = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_SECONDARY_RATE ];
		param.hitpoint_change_num = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_HP_CHANGE_VALUE ];
		param.guard_rate = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_DOWN_GUARD_RATE ];
		num = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_ALL_STATE ];
		// The all-state value is added to each of the four slots, then each slot's own value is
		// added on top. Example: all 5 and state 1 of 3 raise slot 0 by 8 and slots 1 to 3 by 5.
		// Rate and duration below follow the same pattern.
		for (int i = 0; i < 4; i++) {
			param.condition_power[ i ]  += num;
		}
		param.condition_power[ 0 ] = param.condition_power[ 0 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_1 ];
		param.condition_power[ 1 ] = param.condition_power[ 1 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_2 ];
		param.condition_power[ 2 ] = param.condition_power[ 2 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_3 ];
		param.condition_power[ 3 ] = param.condition_power[ 3 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_4 ];
		num = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_ALL_STATE_RATE ];
		for (int i = 0; i < 4; i++) {
			param.condition_rate[ i ]  += num;
		}
		param.condition_rate[ 0 ] = param.condition_rate[ 0 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_RATE_1 ];
		param.condition_rate[ 1 ] = param.condition_rate[ 1 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_RATE_2 ];
		param.condition_rate[ 2 ] = param.condition_rate[ 2 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_RATE_3 ];
		param.condition_rate[ 3 ] = param.condition_rate[ 3 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_CHANGE_STATE_RATE_4 ];
		num = skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_ALL_STATE_DURATION_TIME ];
		for (int i = 0; i < 4; i++) {
			param.condition_turn[ i ] += num;
		}
		param.condition_turn[ 0 ] = param.condition_turn[ 0 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_STATE_DURATION_TIME_1 ];
		param.condition_turn[ 1 ] = param.condition_turn[ 1 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_STATE_DURATION_TIME_2 ];
		param.condition_turn[ 2 ] = param.condition_turn[ 2 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_STATE_DURATION_TIME_3 ];
		param.condition_turn[ 3 ] = param.condition_turn[ 3 ] + skill_status.growth_data [ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_STATE_DURATION_TIME_4 ];
		return param;
	}

	/// <summary>
	/// Stored on resources_manager_, so these dictionaries are shared with that manager and live as
	/// long as it does.
	/// </summary>
	public Dictionary<BattleParam.CharacterParam, BattleParam.BattleParameter> player_battle_parameter {
		get {
			return resources_manager_.player_battle_parameter;
		}
		set {
			resources_manager_.player_battle_parameter = value;
		}
	}

	public Dictionary<BattleParam.CharacterParam, BattleParam.BattleParameter> enemy_battle_parameter {
		get {
			return resources_manager_.enemy_battle_parameter;
		}
		set {
			resources_manager_.enemy_battle_parameter = value;
		}
	}

	/// <summary>
	/// Created with the component, so every call above shares the same controller instances.
	/// </summary>
	private CharacterParameterControl chara_parameter_control = new CharacterParameterControl();
	public AbilityController ability_control = new AbilityController();

	[SerializeField]
	public List<BattleParam.CharacterEnemyPvp> debug_enemy_pvp_character_list = new List<BattleParam.CharacterEnemyPvp>();
}
