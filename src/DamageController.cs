/*
 * Computes how much damage an attacker deals to each target in one skill use and stores one
 * Damage_list_param per target in damage_list, which animation events then use up hit by hit.
 * SetDamage is the entry point: it clears the per-action state, picks the fever, normal, random or
 * secondary calculation, and reports the list to the battle result controller. The normal, random
 * and secondary calculations multiply factors from the shared damage_caluclation and call SetKill,
 * which marks deaths and adds overkill, drop stones, dead-player counts and items to the battle
 * result. GetDamage splits a stored total across hits, and the other Get methods read the stored
 * results. Start must run first so the coefficients are loaded and damage_caluclation is
 * initialised.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageController : MonoBehaviour {
	/// <summary>
	/// Sum, over every target, of the stored damage times that target's summed reflect power / 100.
	/// It is set back to zero at the start of each SetDamage.
	/// </summary>
	private int reflect_damage;		//跳ね返しダメージ
	/// <summary>
	/// True after SetDamage only when the skill's hp effect type is kSUICIDE. It is never set on
	/// the fever path.
	/// </summary>
	private bool suicide_flag;
	/// <summary>
	/// Set only on the non-fever path when the skill's hp effect type is kDRAIN_HITPOINT. Otherwise
	/// it is 0 after SetDamage.
	/// </summary>
	private int drain_hp;			//吸収HP
	/// <summary>
	/// These are only initial values. Start replaces all five coefficients with dictionary entries,
	/// so the initial values matter only if a formula runs before Start.
	/// </summary>
	private float basic_magic_number_a = 750f;//基礎魔法係数①
	private float basic_magic_number_b = 100f;//基礎魔法係数②
	private float unison_num_a = 50f;//救世主・１軍ダメージ係数①
	private float unison_num_b = 50f;//２軍ダメージ係数
	private float unison_num_c = 100f;//救世主ダメージ係数
	/// <summary>
	/// One target's result for the current action. total_damage is fixed when the entry is
	/// computed, GetDamage counts remaining_damage and remaining_hit_num down, and SetKill fills in
	/// dead right after the entry is added.
	/// </summary>
	[System.Serializable]
	public class Damage_list_param{
		public CharacterControl target_character;
		public int total_damage;			//合計ダメージを割っていく
		/// <summary>
		/// Damage not yet handed out. The final GetDamage call sets it to 0.
		/// </summary>
		public int remaining_damage;
		public int remaining_hit_num;	//残りの攻撃回数(アニメーションイベントで減らしていく
		/// <summary>
		/// Extra hits rolled by SetRandomAttack. Only the normal path sets it; the other paths
		/// leave it at 0.
		/// </summary>
		public int randam_count;
		public int total_hit;
		/// <summary>
		/// AddOverKillDamage adds the whole total_damage of a dead target here, not only the part
		/// beyond its HP.
		/// </summary>
		public int total_overkill_damage;
		/// <summary>
		/// Value returned by GetShieldDecrease for this target.
		/// </summary>
		public int shield_damage;
		public bool random_attack;
		public bool critical;
		public bool guard;
		public bool miss;
		public bool dead;
		public List<ConditionKind> add_condition_list = new List<ConditionKind>();
	};
	
	[Header("攻撃時ダメージ結果")]
	[SerializeField] public List<Damage_list_param> damage_list = new List<Damage_list_param>();

	// Use this for initialization
	public void Start () {
		// Fetches the five coefficients by dictionary id and initialises the shared damage
		// calculation. This must run before SetDamage or the Unison methods so they use the loaded
		// values.
		DictionaryDataSystem dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
		// 計算用マジックナンバーを取得
		basic_magic_number_a = dictionary_data_system.GetMagicNumberDictionary(1).magic_namber_num;
		basic_magic_number_b = dictionary_data_system.GetMagicNumberDictionary(2).magic_namber_num;
		unison_num_a = dictionary_data_system.GetMagicNumberDictionary(16).magic_namber_num;
		unison_num_b = dictionary_data_system.GetMagicNumberDictionary(17).magic_namber_num;
		unison_num_c = dictionary_data_system.GetMagicNumberDictionary(18).magic_namber_num;
		GameSystem.instance.battle_calculation_system.damage_caluclation.Init();
	}

	public void SetDamage(CharacterControl action_character,
	                      List<CharacterControl> target_character,
	                      bool dead
	                      ){
		// The copied DamageDatas count becomes damage_max_count. Every path uses it as the hit
		// total and as the fallback damage.
		List<DamageData> copy_damage_data_list = new List<DamageData>(action_character.SelectSkill.attackEffect.DamageDatas);
		
		int damage_max_count = copy_damage_data_list.Count;		//合計攻撃回数
		// The per-action outputs are reset before the list, so no value from a previous action
		// reaches the getters, even when the early return below fires.
		reflect_damage = 0;
		suicide_flag = false;
		drain_hp = 0;
		
		Reset();		//リストクリア
		// With no DamageDatas nothing is calculated, damage_list stays empty and no result is sent
		// to the battle result controller.
		if(damage_max_count <= 0)return;
		
		//フィーバー判定
		bool FeverFlag = action_character.GetManager.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER);
		// A player fever overrides the skill's target type. Only the first target is hit, and the
		// suicide, drain and SetDamageResult steps are skipped.
		if(FeverFlag)
		{
			SetUnisonDamage(action_character, target_character, damage_max_count, copy_damage_data_list, false);
		}
		else
		{
			// MotionTarget values not listed here leave damage_list empty, but the suicide, drain
			// and result steps still run.
			switch(action_character.SelectSkill.attackTarget)
			{
			case MotionTarget.Myself:
			case MotionTarget.CurrentTarget:
			case MotionTarget.CurrentSide:
			case MotionTarget.Target:
			case MotionTarget.DifferentSide:
				SetNomalAttackDamage(action_character, target_character, damage_max_count, copy_damage_data_list, dead);;
				break;
			case MotionTarget.DifferentRandom:
				SetRandomAttackDamage(action_character, target_character, damage_max_count, copy_damage_data_list, dead);
				break;
            case MotionTarget.SecondaryEffect:
				SetSecondaryAttackDamage(action_character, target_character, damage_max_count, copy_damage_data_list, dead);
				break;
			}
			
			if(action_character.SelectSkill.attack_data.hp_effect_type_ == HP_EFFECT_TYPE.kSUICIDE)
			{
				suicide_flag = true;
			}
			if(action_character.SelectSkill.attack_data.hp_effect_type_ == HP_EFFECT_TYPE.kDRAIN_HITPOINT)
			{
				int drain_damage = 0;
				// Drain sums total_damage over every entry, including entries zeroed by a miss or
				// a shield. GeDrainHP derives drain_hp from that sum and the skill's Healing_Hp.
				foreach(var damage in damage_list)
				{
					drain_damage += damage.total_damage;
				}
				drain_hp = GameSystem.instance.battle_calculation_system.recovery_caluclation.GeDrainHP(action_character, drain_damage, action_character.SelectSkill.Healing_Hp);
			}
			// Reports the list after SetKill has set each entry's dead flag.
			action_character.GetManager.battle_main.battle_system_control.battle_result_controller.SetDamageResult(action_character, damage_list);
		}
	}

	/// <summary>
	/// キズナフィーバーダメージ計算処理.
	/// </summary>
	/// <param name="action_character">Action character.</param>
	/// <param name="target_character">Target character.</param>
	/// <param name="damage_max_count">Damage max count.</param>
	/// <param name="DmageListCopy">Dmage list copy.</param>
	/// <param name="dead">If set to <c>true</c> dead.</param>
	public void SetUnisonDamage(CharacterControl action_character,
	                            List<CharacterControl> target_character,
	                            int damage_max_count,
	                            List<DamageData> DmageListCopy,
	                            bool dead
	)
	{
		// Clearing here also gives callers other than SetDamage an empty list to start from.
		Reset();
		
		int player_attack = 0;
		//攻撃力を加算
		player_attack = action_character.CharaParam.attack_;

		//乱数を決める
		float rand_ = GameSystem.instance.battle_calculation_system.damage_caluclation.GetRandom(action_character.GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());
		float ratio = 0;
		foreach(DamageData damage in DmageListCopy)
		{
			ratio += damage.damage_ratio;
		}
		// hit_count becomes total_hit, so GetDamage spreads the single total across every
		// DamageData.
		int hit_count = DmageListCopy.Count;

		//救世主一発目ダメージ
		float total = player_attack * (unison_num_a / 100) * basic_magic_number_a 
			/ ((target_character[0].CharaParam.defense_) * (unison_num_c / 100) * (basic_magic_number_b / 100) + basic_magic_number_a) * rand_;

		// With the initializer coefficients, attack 1000 and defense 500, the expression above
		// gives 1000*0.5*750 / (500*1*1 + 750) = 300, times rand_. A non-positive result falls
		// back to damage_max_count, which SetDamage guarantees is at least 1.
		if(total <= 0)total = damage_max_count;
		damage_list.Add(new Damage_list_param{total_hit = hit_count, total_damage = (int)total, remaining_damage = (int)total, 
				remaining_hit_num = hit_count, critical = false, guard = false, target_character = target_character[0]});
	}
	
	/// <summary>
	/// 救世主最終発ダメージ計算処理.
	/// </summary>
	/// <param name="action_character">Action character.</param>
	/// <param name="target_character">Target character.</param>
	/// <param name="ratio">対象へのダメージ比.</param>
	/// <param name="hit_count">総合ヒット数.</param>
	public void SetUnisonLastDamage(List<CharacterControl> action_character,
	                                List<CharacterControl> target_character,
	                                int ratio,
	                                int hit_count)
	{
		Reset();
		
		// The attack of all action characters is summed, and unison_num_b is used instead of
		// unison_num_a. The random factor comes from the first action character's manager, so
		// action_character must not be empty.
		int player_attack = 0;
		//攻撃力を加算
		for(int i = 0; i < action_character.Count; i++)
		{
			player_attack += action_character[i].CharaParam.attack_;
		}
		
		//乱数を決める
		float rand_ = GameSystem.instance.battle_calculation_system.damage_caluclation.GetRandom(action_character[0].GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());

		//ダメージ計算
        for (int enemy_count = 0; enemy_count < target_character.Count; enemy_count++)
        {
            // Each target gets its own entry at index enemy_count, which is what SetKill reads.
            // Unlike SetUnisonDamage, a non-positive total keeps its value here.
            float total = player_attack * (unison_num_b / 100) * basic_magic_number_a
			    / ((target_character[enemy_count].CharaParam.defense_) * (unison_num_c / 100) * (basic_magic_number_b / 100) + basic_magic_number_a) * rand_;

            damage_list.Add(new Damage_list_param { total_hit = hit_count, total_damage = (int)total, remaining_damage = (int)total,
			    remaining_hit_num = hit_count, critical = false, guard = false, target_character = target_character[enemy_count] });
		    // Deaths, overkill and drops are settled for each target as soon as its entry exists.
		    SetKill(target_character[enemy_count], enemy_count);
        }
    }
	
	/// <summary>
	/// Called once per hit. A non-final hit takes floor(total_damage / (total_hit * random)),
	/// clamped between 1 and what remains, and the final hit (end) returns all that remains. For
	/// example, total 300, total_hit 3 and random 1.0 give 100, 100, then a final call that returns
	/// the last 100.
	/// </summary>
	public int GetDamage(CharacterControl target_character, float ratio, bool end)		//時刻同期のアニメーションイベント用
    {
		int damage = 1;
		int no = 0;
		// This counter goes up on every call, including calls that return 0.
		target_character.CharaParam.ability_basic_param.damage_count_++;

		BattlUIHitCountManager hit_count_manager = target_character.GetManager.battle_main.ui_control.hit_count_manager;

		// The target must already have an entry. The scan stops only on a match and uses the first
		// one.
		while(target_character != damage_list[no].target_character){
			no += 1;
		}
		
		if(end){		//最終ヒットだったら残りのダメージを返す
			// A second final call returns 0, because the first one set remaining_damage to 0.
			if(damage_list[no].remaining_damage <= 0)
			{
				return 0;
			}
            damage = damage_list[no].remaining_damage;
			damage_list[no].remaining_damage = 0;
			
			damage_list[no].remaining_hit_num = 0;
			return damage;
		}
		// Entries zeroed by a miss or a shield return 0 here without counting down
		// remaining_hit_num.
		if(damage_list[no].total_damage <= 0)
		{
			return 0;
		}
		damage = Mathf.FloorToInt(damage_list[no].total_damage / ((float)damage_list[no].total_hit * 
		                                                          GameSystem.instance.battle_calculation_system.damage_caluclation.GetRandom(hit_count_manager.GetHitCount())));
		// The upper bound stops a non-final hit from taking more than remaining_damage, so the
		// final call returns only what is left.
		damage = Mathf.Clamp(damage, 1, damage_list[no].remaining_damage);
		damage_list[no].remaining_damage -= damage;
		damage_list[no].remaining_hit_num -= 1;
		return damage;
	}

	/// <summary>
	/// True once remaining_hit_num reaches 0, either through the final GetDamage call or after
	/// total_hit non-final calls. It has the same lookup precondition as GetDamage.
	/// </summary>
	public bool GetLastAttack(CharacterControl target_character)
    {
		int no = 0;
		bool hit = false;
		while(target_character != damage_list[no].target_character){
			no += 1;
		}
		
		if(damage_list[no].remaining_hit_num <= 0)
        {
			hit = true;
		}
		return hit;
	}
    /// <summary>
    /// Returns false when the target has no entry.
    /// </summary>
    public bool GetCritical(CharacterControl target_character)		//クリティカルが発生していたらtrue
    {
		bool critical = false;
		foreach(Damage_list_param damage in damage_list)
        {
			if(damage.target_character == target_character)
            {
				critical = damage.critical;
				break;
			}
		}
		return critical;
	}

	/// <summary>
	/// Returns the dead flag of the target's first entry, which SetKill set. The target must have
	/// an entry.
	/// </summary>
	public bool GetDeadFlag(CharacterControl target_character)
    {
		bool dead_flag = false;
		int no = 0;
		int count_num = 0;
		while(target_character != damage_list[no].target_character){
			no += 1;
		}
		if(damage_list[no].dead)
        {
			count_num += 1;
		}
		if(count_num >= 1)
        {
			dead_flag = true;
		}
		return dead_flag;
	}
	/// <summary>
	/// True if any target of the current action was marked dead. Returns false on an empty list.
	/// </summary>
	public bool GetAnyDeadFlag()
    {
		for (int i = 0; i < damage_list.Count; i++)
        {
			if(damage_list[i].dead)
            {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the guard result of the target's first entry. The target must have an entry.
	/// </summary>
	public bool GetGuard(CharacterControl target_character)
	{
		bool guard = false;
		int no = 0;
		while(target_character != damage_list[no].target_character){
			no += 1;
		}
		guard = damage_list[no].guard;
		return guard;
	}
	/// <summary>
	/// Returns the total_hit of the first matching entry, or 0 when there is none.
	/// </summary>
	public int GetTargetHitNum(CharacterControl target_character)
	{
		Damage_list_param result = null;
		foreach(Damage_list_param damage in damage_list)
		{
			if(target_character == damage.target_character)
			{
				result = damage;
				break;
			}
		}
		int hit = 0;
		if(result != null)
		{
			hit = result.total_hit;
		}
		return hit;
	}
	/// <summary>
	/// Adds up total_damage over every entry for the target, and returns 0 when there is none.
	/// </summary>
	public int GetTotalDamage(CharacterControl target_character)
	{
		int total = 0;
		foreach(Damage_list_param damage in damage_list)
		{
			if(target_character == damage.target_character)
			{
				total += damage.total_damage;
			}
		}
		return total;
	}
	
	private bool GetGuardCheck()
	{
		return false;
	}
	#region resetクリア
	/// <summary>
	/// Only damage_list is cleared; SetDamage resets the reflect, drain and suicide fields itself.
	/// </summary>
	private void Reset(){			//リストクリア
		damage_list.Clear();
	}
	#endregion
	#region コリジョンポイント・オーバーキル数値格納
	/// <summary>
	/// Must run right after the entry at target_count was added for this target. A target with the
	/// guts condition and GutsFlags kON is never marked dead here. Otherwise it dies when
	/// total_damage reaches hp_: with hp_ 500, damage 500 kills and 499 does not.
	/// </summary>
	private void SetKill(CharacterControl target_character, int target_count)
    {	
		int total_damage = 0;		//繰り返し処理の同じ部分
		int maxhp = target_character.CharaParam.hp_;		//対象者の最大HP

		total_damage += damage_list[target_count].total_damage;
		bool has_guts = target_character.CheckCondition(ConditionKind.kGUTS);	//根性のフラグ
		if(has_guts && target_character.GutsFlags == Guts.kON){
			damage_list[target_count].dead = false;
		}else if(maxhp <= total_damage){
			damage_list[target_count].dead = true;
		}else{
			damage_list[target_count].dead = false;
		}
		// The full total_damage is passed as the overkill amount, not the excess over hp_.
		int overkill_damage = damage_list[target_count].total_damage;

		AddOverKillDamage(target_character, overkill_damage, target_count);
		
		// A death adds the target's drop stones to the battle total, counts a dead player when the
		// target is a player, and queues the target's drops.
		bool death = GetDeadFlag(target_character);		//死亡フラグ

		if(death)
        {
			BattleResultController battle_result_controller = target_character.GetManager.battle_main.battle_system_control.battle_result_controller;
			battle_result_controller.total_drop_strength_stone += target_character.CharaParam.drop_strength_stone;

			// お星様が落ちる処理
			if(target_character.CheckPlayer() == true){battle_result_controller.total_dead_player_count += 1;}

			//アイテムゲットのドロップ処理
			DropItem(target_character);
		}
		
	}
	/// <summary>
	/// Does nothing for non-positive amounts or living targets. The entry's accumulated overkill
	/// total, not just this amount, is added to the battle result, and only for player and friend
	/// targets.
	/// </summary>
	private void AddOverKillDamage(CharacterControl target_character, int damage_count, int target_count)
	{
		if(damage_count <= 0)return;
		if(damage_list[target_count].dead)
		{
			damage_list[target_count].total_overkill_damage += damage_count;
			if(target_character.KIND == CharacterKind.kPlayer
			   || target_character.KIND == CharacterKind.kFriend)
			{
				BattleResultController battle_result_controller = target_character.GetManager.battle_main.battle_system_control.battle_result_controller;
				battle_result_controller.total_overkill_damage += damage_list[target_count].total_overkill_damage;
			}
		}
	}
	/// <summary>
	/// Adds each drop entry whose first item_id is non-zero to the battle result's get_item. Each
	/// entry's item_id must have at least one element.
	/// </summary>
	private void DropItem(CharacterControl target_character)
	{
		//ドロップアイテムを取得
		int x = target_character.CharaParam.drop_item.Count;
		BattleResultController battle_result_controller = target_character.GetManager.battle_main.battle_system_control.battle_result_controller;
		if(x >= 1)
		{
			//ドロップアイテム表示
			for(int i = 0; i < x; i++)
			{
				if(target_character.CharaParam.drop_item[i].item_id[0] != 0)
				{
					battle_result_controller.get_item.Add(target_character.CharaParam.drop_item[i]);
				}
			}
		}
	}
	#endregion
	#region 通常攻撃処理
	//通常攻撃処理
	private void SetNomalAttackDamage(CharacterControl action_character, 
	                                  List<CharacterControl> target_character, 
	                                  int damage_max_count, 
	                                  List<DamageData> DmageListCopy,
	                                  bool dead
	){
		//ダメージ計算	
		
		for(int target_count = 0; target_count < target_character.Count; target_count++)
		{
			// One entry is added per element of target_character, in order, so the loop index
			// equals the entry index SetKill reads. A target listed twice gets two entries.
			int damage = 0;
			
			// 対象とのステータス差で与えるダメージを変動させる
			var battle_calculation = GameSystem.instance.battle_calculation_system;
			float basic_damage = 0.0f;
			// During a passive action, the chain action list is passed to the three-argument
			// GetBasicDamage; otherwise the two-argument form is used.
			if(action_character.GetManager.passive_now == true)		//praaiveを使ったアクション中かどうかの判定
			{
				List<CharacterControl> chain_action_list = action_character.GetManager.chain_action_list_;
				basic_damage = battle_calculation.damage_caluclation.GetBasicDamage(action_character, target_character[target_count], chain_action_list);
			}
			else
			{
				basic_damage = battle_calculation.damage_caluclation.GetBasicDamage(action_character, target_character[target_count]);
			}
			float up_down = battle_calculation.damage_caluclation.GetUpDown(action_character, target_character[target_count]);
            float condition_pursuit = battle_calculation.damage_caluclation.GetConditionPursuit(action_character, target_character[target_count]);
			float weapon = battle_calculation.damage_caluclation.GetWeapon(action_character, target_character[target_count]);
			float attribute_ = battle_calculation.damage_caluclation.GetAttribute(action_character, target_character[target_count]);
			float attribute_resistance = battle_calculation.damage_caluclation.GetAttributeResistance(action_character, target_character[target_count]);
			
			bool guard = battle_calculation.damage_caluclation.SetGuard(action_character, target_character[target_count]);
			float guard_coefficient = battle_calculation.damage_caluclation.GetGuard(action_character, guard);

			bool critical = battle_calculation.damage_caluclation.SetCritical(action_character, target_character[target_count]);
			float critical_coefficient = battle_calculation.damage_caluclation.GetCritical(action_character, critical);
			
			float hit_damage = battle_calculation.damage_caluclation.GetRandom(action_character.GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());

			// The damage is the product of all factors, truncated to int, minus shield_damage. For
			// example, base 200, the other factors 1.0, random 1.1 and shield 20 give (int)(220 -
			// 20) = 200.
			float shield_damage = battle_calculation.condition_calculation.GetShield(target_character[target_count]);

			// ダメージを計算
			damage = (int)(
				basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance 
				* guard_coefficient * critical_coefficient * hit_damage - shield_damage);

			// 減少後シールド値
			int shield_decrease_value = battle_calculation.condition_calculation.GetShieldDecrease((damage + (int)shield_damage), target_character[target_count]);

			// GetShieldDecrease above receives damage plus the truncated shield value, about the
			// damage before the shield. A non-positive result is replaced by damage_max_count.
			if(damage <= 0)
			{
				damage = damage_max_count;
			}
			
			int target_hit_count = damage_max_count; // ヒット数
			// アタッカーもランダム攻撃
			int same_target_hit_count = 0;
			// When both Hit_count and Max_randam_hit_add are positive, the hit total grows by the
			// rolled amount and the damage is multiplied by the new total. For example, 2
			// DamageDatas, Hit_count 1 and Max_randam_hit_add 3 roll 2 to 4 extra hits, for 4 to 6
			// hits and 4 to 6 times the damage.
			if(!(action_character.SelectSkill.Hit_count <= 0)
			   && !(action_character.SelectSkill.Max_randam_hit_add <= 0))
			{
				same_target_hit_count = SetRandomAttack(action_character.SelectSkill.Hit_count, action_character.SelectSkill.Max_randam_hit_add);
				//ダメージ計算もアタッカー指定のランダムの通常攻撃であれば、受け手側のランダム回数分変化する。
				//ダメージはランダムの通常攻撃での分割と受け手側のランダム分割を掛け合わせる
				//アタッカー指定のランダムはtotal_hitも変化させる。
				target_hit_count += same_target_hit_count;
				damage *= target_hit_count;
			}

			// A blinded attacker may miss. A miss zeroes the damage after the hit multiplier, so
			// the entry keeps its hit count.
			bool miss = false;
			//ブラインド状態：20％くらいの確率で自分の攻撃が外れる、敵味方と範囲はを問わない
			if(action_character.CheckCondition(ConditionKind.kATTACK_DAMAGE_INVALID)
			   && GameSystem.instance.battle_calculation_system.condition_calculation.BlindCheck()
			   )
			{
				miss = true;
				damage = 0;
			}

			//シールド割失敗したときにダメージが発生しないようにする
			if (target_character[target_count].CheckCondition(ConditionKind.kSHIELD) && basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance
				* guard_coefficient * critical_coefficient * hit_damage - shield_damage < 0) {
				// When the target has a shield and the raw value before truncation is negative,
				// damage becomes 0, overriding the damage_max_count fallback above.
				damage = 0;
			}

			// The stored damage already includes the hit multiplier. The buff-influenced
			// conditions for the target are stored along with it.
			damage_list.Add(new Damage_list_param{total_hit = target_hit_count, total_damage = damage, remaining_damage = damage, 
				remaining_hit_num = target_hit_count, critical = critical, guard = guard, miss = miss, target_character = target_character[target_count],
				add_condition_list = action_character.GetManager.battle_main.battle_system_control.condition_manager_.GetBuffInfluencedCondition(target_character[target_count]),
				shield_damage = shield_decrease_value, randam_count = same_target_hit_count });

			// Reflect uses the final stored damage, so a miss or a blocked shield reflects
			// nothing. For example, damage 200 with summed reflect power 25 adds 50.
			if(target_character[target_count].CheckCondition(ConditionKind.kREFLECT_DAMAGE))
			{
				float get_reflect_damage_ratio = action_character.GetManager.battle_main.battle_system_control.condition_manager_.
					GetSumConditionPower( target_character[target_count].GetConditionList, ConditionKind.kREFLECT_DAMAGE);
				reflect_damage += (int)( damage * (get_reflect_damage_ratio / 100) );
			}

			SetKill(target_character[target_count], target_count);
		}
	}
	#endregion

	#region ランダム攻撃専用処理
	//ランダム攻撃専用処理
	private void SetRandomAttackDamage(CharacterControl action_character, 
	                                   List<CharacterControl> target_character, 
	                                   int damage_max_count, 
	                                   List<DamageData> DmageListCopy,
	                                   bool dead
	){
		//攻撃者と反対勢力のキャラ配列を作る
		List<CharacterControl> enemy_list = null;
		
		// The opposing side is the enemy list for a player attacker and the player list otherwise.
		// Targets not on that side are ignored.
		if(action_character.CheckPlayer())
		{
			enemy_list = new List<CharacterControl>(action_character.GetManager.enemy_list);
		}
		else
		{
			enemy_list = new List<CharacterControl>(action_character.GetManager.player_list);
		}
		
		//反対勢力のキャラと抽選結果を１つのディクショナリにまとめて処理を行う
		//１つの対象に複数のランダム処理が入っている時があるの入るのでまとめる
		Dictionary<CharacterControl, int> enemy_data = new Dictionary<CharacterControl, int>();
		// target_character may name the same character several times. Each distinct opposing
		// character becomes one key holding its number of picks, so [A, B, A] gives A→2 and B→1.
		for(int enemy_count = 0; enemy_count < enemy_list.Count; enemy_count++)
		{
			int num = target_character.FindAll(f => f == enemy_list[enemy_count]).Count;
			if( num == 0 )continue;
			enemy_data.Add(enemy_list[enemy_count], num);
		}

		foreach(KeyValuePair<CharacterControl, int> data in enemy_data)
		{
			// The index is taken before Add so that SetKill reads this target's entry.
			int target_count = damage_list.Count;
			
			int damage = 0;
			
			// 対象とのステータス差で与えるダメージを変動させる
			var battle_calculation = GameSystem.instance.battle_calculation_system;
			// Unlike the normal path, the chain-action overload of GetBasicDamage is not used
			// here.
			float basic_damage = battle_calculation.damage_caluclation.GetBasicDamage(action_character, data.Key);
			float up_down = battle_calculation.damage_caluclation.GetUpDown(action_character, data.Key);
            float condition_pursuit = battle_calculation.damage_caluclation.GetConditionPursuit(action_character, data.Key);
			float weapon = battle_calculation.damage_caluclation.GetWeapon(action_character, data.Key);
			float attribute_ = battle_calculation.damage_caluclation.GetAttribute(action_character, data.Key);
			float attribute_resistance = battle_calculation.damage_caluclation.GetAttributeResistance(action_character, data.Key);

			bool guard = battle_calculation.damage_caluclation.SetGuard(action_character, data.Key);
			float guard_coefficient = battle_calculation.damage_caluclation.GetGuard(action_character, guard);

			bool critical = battle_calculation.damage_caluclation.SetCritical(action_character, data.Key);
			float critical_coefficient = battle_calculation.damage_caluclation.GetCritical(action_character, critical);
			
			float hit_damage = battle_calculation.damage_caluclation.GetRandom(action_character.GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());

			float shield_damage = battle_calculation.condition_calculation.GetShield(data.Key);

			// ダメージを計算
			damage = (int)(
				basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance 
				* guard_coefficient * critical_coefficient * hit_damage - shield_damage);

			// 減少後シールド値
			int shield_decrease_value = battle_calculation.condition_calculation.GetShieldDecrease((damage + (int)shield_damage), data.Key);

			if(damage <= 0)
			{
				damage = damage_max_count;
			}

			// Damage is multiplied by the pick count, so A picked twice at 150 stores 300 over 2
			// hits.
			int target_hit_count = data.Value; // ヒット数
			damage *= target_hit_count;
			
			// Buff-influenced conditions are fetched only when dead is false and the multiplied
			// damage exceeds the target's hp_. Otherwise the list stays empty.
			List<ConditionKind> add_condition = new List<ConditionKind>();
			if(!dead
			   && data.Key.CharaParam.hp_ < damage)
			{
				add_condition = action_character.GetManager.battle_main.battle_system_control.condition_manager_.GetBuffInfluencedCondition(data.Key);
			}

			bool miss = false;
			//ブラインド状態：20％くらいの確率で自分の攻撃が外れる、敵味方と範囲はを問わない
			if(action_character.CheckCondition(ConditionKind.kATTACK_DAMAGE_INVALID)
			   && GameSystem.instance.battle_calculation_system.condition_calculation.BlindCheck()
			   )
			{
				miss = true;
				damage = 0;
			}

			//シールド割失敗したときにダメージが発生しないようにする
			if (data.Key.CheckCondition(ConditionKind.kSHIELD) && basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance
				* guard_coefficient * critical_coefficient * hit_damage - shield_damage < 0) {
				damage = 0;
			}

			// randam_count is left at 0 on this path.
			damage_list.Add(new Damage_list_param{total_hit = target_hit_count, total_damage = damage, remaining_damage = damage, 
				remaining_hit_num = target_hit_count, critical = critical, guard = guard, miss = miss, shield_damage = shield_decrease_value,
				target_character = data.Key, add_condition_list = add_condition});

			if(data.Key.CheckCondition(ConditionKind.kREFLECT_DAMAGE))
			{
				float get_reflect_damage_ratio = action_character.GetManager.battle_main.battle_system_control.condition_manager_.
					GetSumConditionPower( data.Key.GetConditionList, ConditionKind.kREFLECT_DAMAGE);
				reflect_damage += (int)( damage * (get_reflect_damage_ratio / 100f) );
			}
			SetKill(data.Key, target_count);
		}
	}
	#endregion
	#region 随伴攻撃専用処理
	//随伴攻撃専用処理
	private void  SetSecondaryAttackDamage(CharacterControl action_character, 
	                                     List<CharacterControl> target_character, 
	                                     int damage_max_count, 
	                                     List<DamageData> DmageListCopy,
	                                     bool dead
	                                     )
	{
		// Index 0 is the main target and every later index is a secondary target. Each branch adds
		// exactly one entry, so the index matches what SetKill reads.
		for(int target_count = 0; target_count < target_character.Count; target_count++)
		{
			int damage = 0;
			
			bool critical = false;
			bool guard = false;
			
			if(target_count == 0)
			{
				var battle_calculation = GameSystem.instance.battle_calculation_system;
				
				float basic_damage = battle_calculation.damage_caluclation.GetBasicDamage(action_character, target_character[target_count]);
				float up_down = battle_calculation.damage_caluclation.GetUpDown(action_character, target_character[target_count]);
                float condition_pursuit = battle_calculation.damage_caluclation.GetConditionPursuit(action_character, target_character[target_count]);
				float weapon = battle_calculation.damage_caluclation.GetWeapon(action_character, target_character[target_count]);
				float attribute_ = battle_calculation.damage_caluclation.GetAttribute(action_character, target_character[target_count]);
				float attribute_resistance = battle_calculation.damage_caluclation.GetAttributeResistance(action_character, target_character[target_count]);
				
				guard = battle_calculation.damage_caluclation.SetGuard(action_character, target_character[target_count]);
				float guard_coefficient = battle_calculation.damage_caluclation.GetGuard(action_character, guard);
				
				critical = battle_calculation.damage_caluclation.SetCritical(action_character, target_character[target_count]);
				float critical_coefficient = battle_calculation.damage_caluclation.GetCritical(action_character, critical);
				
				float hit_damage = battle_calculation.damage_caluclation.GetRandom(action_character.GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());
				
				float shield_damage = battle_calculation.condition_calculation.GetShield(target_character[target_count]);

				// ダメージを計算
				damage = (int)(
					basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance 
					* guard_coefficient * critical_coefficient * hit_damage - shield_damage);

				// 減少後シールド値
				int shield_decrease_value = battle_calculation.condition_calculation.GetShieldDecrease((damage + (int)shield_damage), target_character[target_count]);

				if(damage <= 0)
				{
					damage = damage_max_count;
				}
				//持続的要素を取得
				float each_target_count = 0; 
				// The main target's hit count is the number of DamageDatas not flagged
				// secondary_attack. For example, 3 plain and 2 secondary datas give 3.
				foreach (var damage_data in DmageListCopy) {
					if(damage_data.secondary_attack == true)continue;
					each_target_count += 1;
				}
				//持続的要素ならダメージを１配分ずつに修正
				int last_hit_count = (int)each_target_count;
				// When dead is false and damage exceeds hp_, damage is cut to hp_ - 1, so SetKill,
				// which needs damage to reach hp_, leaves this target alive. A miss or a shield
				// can still lower it to 0 afterwards.
				if(!dead
				   && target_character[target_count].CharaParam.hp_ < damage)
				{
					damage = target_character[target_count].CharaParam.hp_ - 1;
				}

				bool miss = false;
				//ブラインド状態：20％くらいの確率で自分の攻撃が外れる、敵味方と範囲はを問わない
				if(action_character.CheckCondition(ConditionKind.kATTACK_DAMAGE_INVALID)
				   && GameSystem.instance.battle_calculation_system.condition_calculation.BlindCheck()
				   )
				{
					miss = true;
					damage = 0;
				}

				//シールド割失敗したときにダメージが発生しないようにする
				if (target_character[target_count].CheckCondition(ConditionKind.kSHIELD) && basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance
					* guard_coefficient * critical_coefficient * hit_damage - shield_damage < 0) {
					damage = 0;
				}

				// Both total_hit and remaining_hit_num use the non-secondary count.
				damage_list.Add(new Damage_list_param{total_hit = last_hit_count, total_damage = damage, remaining_damage = damage, 
					remaining_hit_num = (int)each_target_count, critical = critical, guard = guard, miss = miss, shield_damage = shield_decrease_value, 
					target_character = target_character[target_count],
					add_condition_list = action_character.GetManager.battle_main.battle_system_control.condition_manager_.GetBuffInfluencedCondition(target_character[target_count])});
			}
			else
			{
				var battle_calculation = GameSystem.instance.battle_calculation_system;
				
				float basic_damage = battle_calculation.damage_caluclation.GetBasicDamage(action_character, target_character[target_count]);
				float up_down = battle_calculation.damage_caluclation.GetUpDown(action_character, target_character[target_count]);
                float condition_pursuit = battle_calculation.damage_caluclation.GetConditionPursuit(action_character, target_character[target_count]);
				float weapon = battle_calculation.damage_caluclation.GetWeapon(action_character, target_character[target_count]);
				float attribute_ = battle_calculation.damage_caluclation.GetAttribute(action_character, target_character[target_count]);
				float attribute_resistance = battle_calculation.damage_caluclation.GetAttributeResistance(action_character, target_character[target_count]);
				
				guard = battle_calculation.damage_caluclation.SetGuard(action_character, target_character[target_count]);
				float guard_coefficient = battle_calculation.damage_caluclation.GetGuard(action_character, guard);
				
				critical = battle_calculation.damage_caluclation.SetCritical(action_character, target_character[target_count]);
				float critical_coefficient = battle_calculation.damage_caluclation.GetCritical(action_character, critical);
				
				float hit_damage = battle_calculation.damage_caluclation.GetRandom(action_character.GetManager.battle_main.ui_control.hit_count_manager.GetHitCount());
				
				// Secondary targets take SecondaryCorrection percent of the product before the
				// shield is subtracted; for example, 40 gives 0.4 times.
				float second_correction = action_character.SelectSkill.SecondaryCorrection / 100f;

				float shield_damage = battle_calculation.condition_calculation.GetShield(target_character[target_count]);

				// ダメージを計算
				damage = (int)(
					basic_damage * up_down * condition_pursuit * weapon * attribute_ * attribute_resistance 
					* guard_coefficient * critical_coefficient * hit_damage * second_correction - shield_damage);

				// 減少後シールド値
				int shield_decrease_value = battle_calculation.condition_calculation.GetShieldDecrease((damage + (int)shield_damage), target_character[target_count]);

				// Secondary targets skip the shield zeroing used for the main target, so a
				// non-positive result stays at damage_max_count unless the attack misses.
				if(damage <= 0)
				{
					damage = damage_max_count;
				}

				bool miss = false;
				//ブラインド状態：20％くらいの確率で自分の攻撃が外れる、敵味方と範囲はを問わない
				if(action_character.CheckCondition(ConditionKind.kATTACK_DAMAGE_INVALID)
				   && GameSystem.instance.battle_calculation_system.condition_calculation.BlindCheck()
				   )
				{
					miss = true;
					damage = 0;
				}

				//持続的要素を取得
				float each_target_count = 0; 
				// Counts the DamageDatas flagged secondary_attack, which become remaining_hit_num.
				foreach (var damage_data in DmageListCopy) {
					if(damage_data.secondary_attack == false)continue;
					each_target_count += 1;
				}
				//持続的要素ならダメージを１配分ずつに修正
				int last_hit_count = (int)each_target_count;
				
				// total_hit is 1, so GetDamage divides the whole damage by the random factor
				// alone, while remaining_hit_num uses the secondary count. No buff-influenced
				// conditions are stored for these targets.
				damage_list.Add(new Damage_list_param{total_hit = 1, total_damage = damage, remaining_damage = damage, 
					remaining_hit_num = last_hit_count, critical = critical, guard = guard, miss = miss, shield_damage = shield_decrease_value,
					target_character = target_character[target_count]});
			}

			// Reflect is added for every target of the attack, the main target and the secondary
			// ones alike.
			if(target_character[target_count].CheckCondition(ConditionKind.kREFLECT_DAMAGE))
			{
				float get_reflect_damage_ratio = action_character.GetManager.battle_main.battle_system_control.condition_manager_.
					GetSumConditionPower(target_character[target_count].GetConditionList, ConditionKind.kREFLECT_DAMAGE);
				reflect_damage += (int)( damage * (get_reflect_damage_ratio / 100f) );
			}
			
			SetKill(target_character[target_count], target_count);
		}
	}
	#endregion
	// 不利になる状態、良くなる状態、そのままの乱数でランダム攻撃
	private int SetRandomAttack(int min_hit, int max_hit)
	{
		// Random.Range with ints excludes max_hit, so hit is 1..max_hit after the increment and
		// the result is min_hit+1..min_hit+max_hit. For example, 1 and 3 give 2, 3 or 4.
		int hit = UnityEngine.Random.Range (0, max_hit);
		hit ++;

		hit = min_hit + hit;
		return hit;
	}

	// ランダム攻撃で選ばれた配列番号から選ばれた数
	public int GetRamdomAttckCount()
	{
		// Reads only the first entry, so the list must not be empty. Only the normal path stores a
		// non-zero value.
		return damage_list[0].randam_count;
	}
	// キャラから配列番号
	public int GetDamageListCharacterNum(CharacterControl target_character)
	{
		// Returns 0 when the target has no entry, the same value as for the first entry.
		int num = 0;
		for (int i = 0; i < damage_list.Count; i++)
		{
			if(damage_list[i].target_character == target_character)
			{
				num = i;
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// The reflect, drain and suicide getters return values from the most recent SetDamage call,
	/// which resets them at its start.
	/// </summary>
	public int GetReflectDamage()
	{
		return reflect_damage;
	}

	public int GetDrainHp()
	{
		return drain_hp;
	}

	public bool GetSuicideFlag()
	{
		return suicide_flag;
	}
}
