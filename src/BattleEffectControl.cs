/*
 * Plays the visuals and sounds of battle skills and writes their HP changes: hit and attribute
 * effects, damage numbers, voices, buffs and debuffs, healing, revival and bond-gauge loss. Start
 * launches LoadEffectCoroutine, which fills effects_ first and sets load_end, then loads
 * character_effect_ and attributeEffects and sets load_all_end; the playback methods read these
 * assets, so they need loading to have finished. Each public entry point starts coroutines that
 * copy their input list, add up Time.deltaTime once per frame and fire each entry once its
 * DelayTime has passed. PlayDamageEffect runs two paths side by side: damage goes
 * DamageEffectCoroutine, StartDamageEffect, SetDamageEffect, SetDamage, while buffs go
 * BuffEffectsCoroutine into SetHealingHP, StartBuffSkillEffect, SetCondition, RemoveCondition or
 * StartRebirth.
 */
using ConditionParam = BattleParam.ConditionParam;
using BuffParameter = BattleParam.BuffParameter;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// バトルエフェクトのコントローラ。エフェクトをスポーン/デスポーンする機能を持つ。
/// </summary>
public class BattleEffectControl : EffectControlBase
{
    // 死亡演出のスロウモーション時間
    const float BossDeadSlowTime = 0.3f;

    /// <summary>エフェクトをロードし終えたかどうか</summary>
    public bool load_end{
        get{return load_end_;}
    }
    /// <summary>エフェクトを一式ロードし終えたかどうか</summary>
    public bool load_all_end{
        get{return load_all_end_;}
    }
    /// <summary>
    /// Only LoadEffectCoroutine sets this, once effects_ is assigned; load_all_end_ is set after
    /// character_effect_ and attributeEffects have loaded as well.
    /// </summary>
    bool load_end_;
	bool load_all_end_;
    /// <summary>
    /// Source of battle state for nearly every method: player and enemy lists, the acting
    /// character, the camera, the UI managers and the damage controller.
    /// </summary>
    [SerializeField]
    BattleStateManager manager_;

    [SerializeField]
    public ConditionSoundParam condition_sound_param_;

    /// <summary>
    /// Filled by LoadEffectCoroutine; SetDamageEffect asks it for an optional extra effect keyed by
    /// the hit's damage kind.
    /// </summary>
    CharacterEffectParams character_effect_;
	
    /// <summary>
    /// Random start delay of 0 to 0.15 seconds, used by StartDamageEffect to stagger hits on every
    /// target except the single current target.
    /// </summary>
    private float RandomFloat{
        get{
            return Random.Range(0, 0.15f);
        }
    }
    /// <summary>
    /// Horizontal jitter in pixels, from 1/15 to 1.1/15 of the screen width; on a screen 1500
    /// pixels wide that is 100 to 110. SetDamageEffect moves the character effect left by it.
    /// </summary>
    private float RandomScreenWidth{
        get{
            return Random.Range(Screen.width / 15f, 1.1f * Screen.width / 15f);
        }
    }
    /// <summary>
    /// Vertical jitter from 1/8 to 1.2/8 of the screen height; on a screen 800 pixels tall that is
    /// 100 to 120. SetDamageEffect moves the character effect up by it.
    /// </summary>
    private float RandomScreenHeight{
        get{
            return Random.Range(Screen.height / 8f, 1.2f * Screen.height / 8f);
        }
    }
	/// <summary>
	/// 属性ごとに用意したヒットエフェクトのコントローラ
	/// </summary>
	public AttributeAttackEffects attributeEffects;
	/// <summary>
	/// ダメージエフェクト、ガードエフェクト等が入っているオブジェクト
	/// </summary>
	public EffectsParam effects_;
	/// <summary>複数キャラの演出を再生する場合の演出開始タイミングをずらすディレイ時間</summary>
	float effect_delay_per_character_ = 0.25f;
	/// <summary>複数キャラの演出を再生する場合の演出開始タイミングをずらすディレイ時間</summary>
	public float effect_delay_per_character{
		// Besides revival, this step staggers targets in SetHealingHP, RemoveCondition and
		// GetDelayTime, so with the default 0.25 s the third character starts 0.5 s after the
		// first.
		get{return effect_delay_per_character_;}}
	/// <summary>
	/// 使用スキルの属性によって演出再生
	/// </summary>
	/// <param name="control">スキル使用者</param>
	/// <param name="effects">演出データ</param>
	public void PlayEffect(CharacterControl control, AttackEffect effects)
    {
		// Only the Effects list is passed in; EffectCoroutine copies it before removing entries,
		// so the caller's data is left as it was.
		StartCoroutine(EffectCoroutine(control, effects.Effects));
	}
	/// <summary>
	/// スキルによるダメージ演出を再生
	/// </summary>
	/// <param name="control">スキル使用者</param>
	/// <param name="param">スキルの演出情報</param>
	public void PlayDamageEffect(CharacterControl control, MotionParam param)
    {
		// Both coroutines start in the same frame and run on their own, so damage hits and buff
		// application overlap in time and neither waits for the other.
		StartCoroutine(DamageEffectCoroutine(control, param));
		StartCoroutine(BuffEffectsCoroutine(control, param));
	}

	public void PlayPassiveSkillEffect(CharacterControl control, PassiveActionSkillMotionParam param)
    {
		// Passive skills go through a separate path with no damage step and a fixed pause before
		// their conditions are applied.
		StartCoroutine(PassiveSkillBuffEffectsCoroutine(control, param));
	}

	public void PlaySoundEffect(List<SoundEffectData> effects)
    {
		// Sounds are scheduled by their own DelayTime, apart from any visual effect.
		StartCoroutine(SoundEffectCoroutine(effects));
	}
	
	protected override void Start()
	{
		base.Start();
        // Loading begins on the first frame this component runs; load_end and load_all_end report
        // its progress to callers.
        StartCoroutine(LoadEffectCoroutine());
	}

	/// <summary>
	/// シーン終了時にロードしたメモリを解放する
	/// </summary>
	public void Release()
	{
		// Only the asset references are dropped; load_end_ and load_all_end_ keep their values.
		character_effect_ = null;
		attributeEffects = null;
		effects_ = null;
	}

	/// <summary>
	/// エフェクトをあらかじめロードする。ロードが終わるとload_end_がtrueに変わる。
	/// </summary>
	/// <returns>The effect coroutine.</returns>
	private IEnumerator LoadEffectCoroutine()
	{
		// Folder under Resources; each asset name is appended to it to form the load path.
		string path = "ScriptableObjects/Battle/Effect/";
        
        {
            // EffectParamの読み込み
            ResourceRequest req = Resources.LoadAsync<EffectsParam>(path + "EffectsParam" );
            // Polls the async request once per frame; isDone is checked before yielding, so a
            // request that has already finished falls through without waiting a frame.
            while(true) {
                if(req.isDone) {
                    // The as cast leaves effects_ null if the loaded asset isn't an EffectsParam.
                    effects_ = req.asset as EffectsParam;
                    break;
                }
                yield return null;
            }
        }
        
        // エフェクトロード終了
        load_end_ = true;
        
        {
            // キャラクターエフェクトデータの読み込み
            ResourceRequest req = Resources.LoadAsync<CharacterEffectParams>(path + "CharacterEffectParams" );
            // Same polling pattern for the character effect table. It starts only after effects_
            // is in place, which lets load_end become true before the rest has loaded.
            while(true) {
                if(req.isDone) {
                    character_effect_ = req.asset as CharacterEffectParams;
                    break;
                }
                yield return null;
            }
        }
        
        {
            // 属性によるエフェクトデータをロード
            ResourceRequest req = Resources.LoadAsync<AttributeAttackEffects>(path + "AttributeAttackEffects");
            while(true) {
                if(req.isDone) {
                    attributeEffects = req.asset as AttributeAttackEffects;
                    // Initialize runs before load_all_end_ is set, so anything waiting on that
                    // flag finds the attribute effects already prepared.
                    attributeEffects.Initialize();
                    break;
                }
                yield return null;
            }
        }
        
        // エフェクト一式ロード終了
        load_all_end_ = true;
    }

    /// <summary>
    /// Spawns each attack effect once the accumulated time reaches its DelayTime. Entries are
    /// scanned from the end, so removing the current one doesn't shift indexes still to be visited,
    /// and the coroutine ends when every entry has fired. Example: delays 0, 0.2 and 0.2 fire the
    /// first entry in the first frame and the other two together in the first frame where the
    /// summed time reaches 0.2.
    /// </summary>
    private IEnumerator EffectCoroutine(CharacterControl control, List<AttackEffectData> effect)
	{
        
		float TimeLeft = 0;
		List<AttackEffectData> EffectCopy =
			new List<AttackEffectData>(effect);

		float ResidenceTime = 1f;

        while(EffectCopy.Count>0) {
            for(int i=EffectCopy.Count-1; i>=0; i--) {

                if(TimeLeft >= EffectCopy[i].DelayTime) {

                    Transform effect_tf = SpawnEffect(EffectCopy[i].EffectName, true);

					// The origin decides whether the effect is parented to a camera, a body or a
					// bone, or placed once in world space.
					SetEffectOrigin(control, EffectCopy[i], effect_tf);
                    
                    // スケールを一応揃えておく
                    effect_tf.localScale = Vector3.one;

					// Holds the entry's own residence time only for the DespawnEffect call; it is
					// reset to 1 afterward.
					ResidenceTime = EffectCopy[i].ResidenceTime;
                    DespawnEffect(effect_tf, ResidenceTime);
                    ResidenceTime = 1f;

                    EffectCopy.Remove(EffectCopy[i]);
				}
			}
			// Time advances after the scan, so each frame compares entries against the time as it
			// stood when the frame began.
			TimeLeft += Time.deltaTime;
			yield return null;
		} 
	}
	/// <summary>
	/// スキルによるダメージ演出を再生
	/// </summary>
	/// <param name="control">スキル使用者</param>
	/// <param name="param">スキルの演出情報</param>
	/// <returns></returns>
	private IEnumerator DamageEffectCoroutine(CharacterControl control, MotionParam param)
	{
        // The configured hits plus any extra random hits built by GetEffectDamageDataList.
        List<DamageData> damage_data_copy_List=GetEffectDamageDataList(control,param);
        //攻撃対象の数と乱数ヒットの数が同じとは限らない
        //あらかじめターゲットのリストをコピーして被らないようにする
        List<CharacterControl> target_list_copy =
            new List<CharacterControl>(manager_.battle_main.battle_system_control.target_list);
        

        // The camera hold is based on the latest DelayTime of all hits, extra random hits
        // included.
        SetMayaCameraMaxWaitTime(damage_data_copy_List);

        float TimeLeft = 0;
        bool end = false;
        while(damage_data_copy_List.Count>0) {
            for(int i=damage_data_copy_List.Count-1; i>=0; i--) {
        
                // Hits fire BossDeadSlowTime (0.3 s) early because SetDamageEffect always waits
                // that long before showing the damage, so what appears on screen lines up with
                // DelayTime. Example: a hit with DelayTime 0.5 fires once 0.2 s have passed.
                if(TimeLeft >= damage_data_copy_List[i].DelayTime - BossDeadSlowTime) {
                    // end marks the last remaining hit and stays true once set. It is passed down
                    // to GetDamage, the finish label and the battle log.
                    if(damage_data_copy_List.Count == 1) {
                        end = true;
                    }
				
                    //現在は攻撃対象が2体以上の時ランダムで攻撃対象を選択する
                    CharacterControl random_target = null;
                    // In random modes each hit takes a different character: the chosen one is
                    // removed from the copy. Example: with 3 hits and 2 targets, the copy is empty
                    // by the third hit, which then gets no target.
                    if(param.attackTarget == MotionTarget.DifferentRandom ||
                        param.attackTarget == MotionTarget.SecondaryEffect) {
                        if (target_list_copy.Count >= 1){
                            // Index i indexes the damage list, so it is wrapped to the copied
                            // target list; once that list is empty, a hit without a target is
                            // skipped in StartDamageEffect.
                            int target_index = i % target_list_copy.Count;
                            random_target = target_list_copy[target_index];
                            target_list_copy.Remove(target_list_copy[target_index]);
                        }
                    }
				
                    StartDamageEffect(param, control, random_target,
                        damage_data_copy_List[i], end);

                    // The entry is removed by value; the backwards loop keeps the indexes still to
                    // be visited valid.
                    damage_data_copy_List.Remove(damage_data_copy_List[i]);
                }
            }
            TimeLeft += Time.deltaTime;
            yield return null;
        }
	}
    /// <summary>
    /// 攻撃スキル回数に応じて必要なダメージ設定の作成
    /// </summary>
    /// <param name="control"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    List<DamageData> GetEffectDamageDataList(CharacterControl control,MotionParam param)
    {
        //絶対に存在する値を入れる
        List<DamageData> damage_data_list = new List<DamageData>(param.attackEffect.DamageDatas);
        // Extra hits are added only when Hit_count and Max_randam_hit_add are both at least 1;
        // otherwise a copy of the configured list is returned unchanged.
        if (param.Hit_count < 1 || param.Max_randam_hit_add < 1)
        {
            return damage_data_list;
        }
        //攻撃回数
        int num = manager_.battle_main.battle_system_control.damage_controller_.
            GetRamdomAttckCount();

        // Each extra hit clones the first configured DamageData, so DamageDatas needs at least one
        // entry whenever num is above 0. A num of 0 skips the loop, so the division below never
        // runs with zero.
        for (int i = 0; i < num; i++)
        {
            //攻撃回数分の情報を取得したら、コピー可能なものをコピー
            DamageData data = param.attackEffect.DamageDatas[0].Clone();
            //ランダムヒットのディレイタイムが0以下ならデフォルト値
            if (data.RandamDelayTime<=0)
            {
                // A spread of 0 or below falls back to 0.5 s.
                data.RandamDelayTime=0.5f;
            }
            // Example: DelayTime 1.0, RandamDelayTime 0.5 and num 4 give an interval of 0.125 and
            // delays 1.125, 1.25, 1.375 and 1.5, so the last extra hit lands at DelayTime plus
            // RandamDelayTime.
            float interval=data.RandamDelayTime/num;
            data.DelayTime+=(i+1)* interval;
            damage_data_list.Add(data);
        }
        return damage_data_list;
    }

    /// <summary>
    /// マヤカメラの視点維持時間制御
    /// </summary>
    /// <param name="EffectCopy">ダメージ情報</param>
    void SetMayaCameraMaxWaitTime(List<DamageData> EffectCopy)
    {
        //ダメージ表示時間のMAX値を取得
        float maxtime=0;
        // maxtime starts at 0, so an empty list or only negative delays give 0. Example: delays
        // 0.5, 1.5 and 1.0 give 1.5, and attributeEffects.delay_time, the wait DelayEffect uses
        // before the attribute effect appears, is added to the hold.
        foreach (DamageData damage in EffectCopy)
        {
            maxtime =damage.DelayTime>maxtime ?damage.DelayTime: maxtime;
        }
        //最後のダメージ表示時間と属性攻撃のディレイ時間で視点維持時間を設定
        manager_.maya_camera.WaitStart(maxtime + attributeEffects.delay_time); 
    }

	/// <summary>
	/// ダメージや回復のコルーチンを開始
	/// </summary>
	/// <param name="param"></param>
	/// <param name="turn_character"></param>
	/// <param name="random_target"></param>
	/// <param name="damage_data"></param>
	/// <param name="end"></param>
	void StartDamageEffect(MotionParam param, CharacterControl turn_character,
		CharacterControl random_target, DamageData damage_data, bool end)
	{
		// Builds the list of characters this one hit lands on. In random modes it holds at most
		// the target chosen by the caller, and a null random_target leaves it empty, so that hit
		// produces nothing.
		List<CharacterControl> target_list_alone = new List<CharacterControl>();
		// use_direction only controls the random start delay below; the current-target modes clear
		// it so their hit starts at once.
		bool use_direction = true;
		switch(param.attackTarget) {
		case MotionTarget.Myself:
			target_list_alone.Add(turn_character);
			break;
		case MotionTarget.CurrentTarget:
		case MotionTarget.Target:
			target_list_alone.Add(turn_character.targetCtrl);
			// キャラクターの方向で演出方向を設定
			use_direction = false;
			break;
		case MotionTarget.DifferentRandom:
		case MotionTarget.SecondaryEffect:
			if (random_target != null){
                //現在は攻撃対象が2体以上の時ランダムで攻撃対象を選択する
				target_list_alone.Add(random_target);
			}
			break;
		case MotionTarget.CurrentSide:
		case MotionTarget.DifferentSide:
			// Side modes replace the list with the one GetForceList returns for this mode.
			target_list_alone = manager_.GetForceList(turn_character, param.attackTarget);
			break;
		case MotionTarget.All:
			target_list_alone.AddRange(manager_.player_list);
			target_list_alone.AddRange(manager_.enemy_list);
			break;
		default:
			break;
		}

		// Each target gets its own SetDamageEffect coroutine, and all of them share the same
		// DamageData and end flag.
		for(int i=0; target_list_alone.Count>i; i++) {
			// Every other mode waits a random 0 to 0.15 s per target, so hits on several
			// characters don't land in the same frame.
			float delay = RandomFloat;
            if (!use_direction)
            {
                delay = 0;
            }

            StartCoroutine(SetDamageEffect(turn_character, damage_data,
                target_list_alone[i], param, end, delay));
		}
	}

	/// <summary>
	/// Uses the same timing scheme as EffectCoroutine: each sound plays once the summed time
	/// reaches its DelayTime and is then removed from the copy.
	/// </summary>
	private IEnumerator SoundEffectCoroutine(List<SoundEffectData> sound_effect)
	{
		float TimeLeft = 0;

		List<SoundEffectData> sound_effect_copy =
			new List<SoundEffectData>(sound_effect);

		while(sound_effect_copy.Count > 0) {
			for(int i=sound_effect_copy.Count-1; i>=0; i--) {

				if(TimeLeft >= sound_effect_copy[i].DelayTime) {
					game_system.sound_ctrl.PlaySE(sound_effect_copy[i].SoundFileName, false);
					sound_effect_copy.Remove(sound_effect_copy[i]);
				}
			}
			TimeLeft += Time.deltaTime;
			yield return null;
		} 
	}

	/// <summary>
	/// Applies a passive skill's conditions after a fixed 0.3 s pause, to the characters
	/// PassiveActionSkillControl returns for the skill's start range.
	/// </summary>
	private IEnumerator PassiveSkillBuffEffectsCoroutine(CharacterControl control, PassiveActionSkillMotionParam param)
	{
		List<ConditionParam> condition_list = new List<ConditionParam>(param.UseCnditionParam);
		List<CharacterControl> target_list = control.PassiveActionSkillControl(param.StartRange);

		yield return new WaitForSeconds(0.3f);

		for (int i = 0; i < condition_list.Count; i++){
			// condition_list was copied before the wait; if UseCnditionParam now has fewer
			// entries, the loop stops at its end.
			if (param.UseCnditionParam.Count <= i){
				break;
			}

			// For the bomb-trigger condition, every target that already carries a bomb gets
			// SetBuffTurn with 0 for that bomb.
			if (param.UseCnditionParam[i].condition_id == ConditionKind.kBOMB_BOOT){
				for (int j = 0; j < target_list.Count; j++)
				{
					if (target_list[j].CheckCondition(ConditionKind.kBOMB)){
						manager_.battle_main.battle_system_control.condition_manager_.SetBuffTurn(target_list[j].GetConditionList, ConditionKind.kBOMB, 0);
					}
				}
			}

			// The index i selects the UseCnditionParam entry inside StartBuffSkillEffectPassive,
			// so it has to match that list.
			StartBuffSkillEffectPassive(control, param, condition_list[i].condition_id, target_list, i);
		}


		yield return null;
	}

	/// <summary>
	/// Runs the support side of a motion: a camera hold and sound, a wait for the first buff's
	/// delay, then healing, immediate condition effects and condition application in that order.
	/// </summary>
	private IEnumerator BuffEffectsCoroutine(CharacterControl control, MotionParam param)
	{
		// A motion with no buff data does nothing here, even if it lists conditions or healing.
		if(param.attackEffect.BuffDatas.Count <= 0) {
			yield break;
		}
		List<ConditionParam> condition_list = new List<ConditionParam>(param.UseCnditionParam);
        // Unlike StartDamageEffect, the random modes here resolve through GetForceList, so buffs
        // reach the whole group rather than a single random pick.
        List<CharacterControl> target_list = GetCharacterList(control, param.attackTarget);

        game_system.sound_ctrl.PlaySE("se_bt_sub_common_0001", false);
        
        // Only the first BuffDatas entry's DelayTime is read: the camera holds for it plus 0.5 s,
        // and the coroutine waits for it.
        manager_.battle_main.maya_camera.WaitStart(param.attackEffect.BuffDatas[0].DelayTime + 0.5f);

        yield return new WaitForSeconds(param.attackEffect.BuffDatas[0].DelayTime);

		bool battle_log_label = true;
		int additional_ordinal_number = 0;
        // Healing runs only when Healing_Hp is at least 1 and the HP type is one of the two fixed
        // types. It then takes display slot 0, so additional_ordinal_number moves every condition
        // one slot later. An empty target list makes SetHealingHP return false, which suppresses
        // the log line.
        if (param.Healing_Hp >= 1)
		{
            if (param.attack_data.hp_effect_type_ == HP_EFFECT_TYPE.kFIXED_HITPOINT
                || param.attack_data.hp_effect_type_ == HP_EFFECT_TYPE.kFIXED_STATUS) {
				battle_log_label = SetHealingHP(control, target_list, param.attack_data.hp_effect_type_, param);
				additional_ordinal_number = 1;
            }
        }
        // This first pass handles effects that act at once, bond-gauge loss and bomb triggering,
        // before the second pass applies any condition.
        for (int i = 0; i < param.UseCnditionParam.Count; i++) {
			//キズナゲージ減少
			if (param.UseCnditionParam[i].condition_id == ConditionKind.kCHAIN_POINT_DOWN) {
				StartKisunaDamage(param.UseCnditionParam[i].condition_power);
			}
			// すでにボムが仕掛けてあるターゲットがいたら起爆させる(ダメージの設定は敵用だが起爆毎にダメージ量は変わる)
			if (param.UseCnditionParam[i].condition_id == ConditionKind.kBOMB_BOOT) {
				for (int j = 0; j < target_list.Count; j++)
				{
					if (target_list[j].CheckCondition(ConditionKind.kBOMB)){
						manager_.battle_main.battle_system_control.condition_manager_.SetBuffTurn(target_list[j].GetConditionList, ConditionKind.kBOMB, 0);
					}
				}
			}
		}
		// The second pass applies or removes each condition; each one's display slot is its index
		// plus the healing offset.
		for(int i = 0; i<condition_list.Count; i++) {

			if (param.UseCnditionParam.Count <= i) {
				break;
			}

			StartBuffSkillEffect(param, condition_list[i], 
				param.UseCnditionParam[i].use_purpose, target_list,
				i + additional_ordinal_number);
		}
		// The battle log is written only when healing didn't turn it off and no passive sequence
		// is running.
		if (battle_log_label && !manager_.passive_now){
			manager_.battle_main.ui_control.battle_log_manager.SetTarktLog(manager_);
		}
	}

	void StartBuffSkillEffectPassive(CharacterControl control, PassiveActionSkillMotionParam param,
	ConditionKind buff_kind, List<CharacterControl> target_list, int ordinal_number)
	{
        //ログに残すかどうか
        bool battle_log_label = true;
		int skill_cnt = param.UseCnditionParam.Count;
		// No conditions means nothing to apply; otherwise ordinal_number must be a valid index
		// into UseCnditionParam.
		if (skill_cnt <= 0)	return;

		//補助スキルの場合、補助効果であればバフを、補助無効効果であればデバフを付与させる
		if (param.UseCnditionParam[ordinal_number].use_purpose == UsePurposeType.Add)
		{
			// One BuffParameter is built with the skill user as Employer and handed to every
			// target's AddBuff. There is no per-target influence check as in SetCondition.
			int turn = param.UseCnditionParam[ordinal_number].condition_turn;
			int power = param.UseCnditionParam[ordinal_number].condition_power;

			BattleParam.BuffParameter param2 = new BattleParam.BuffParameter();
			param2.Condition_Mark = buff_kind;
			param2.BuffTurn = turn;
			param2.Condition_Power = power;
			param2.Employer = control;
			foreach (CharacterControl target in target_list)
			{
				target.AddBuff(param2, false);
			}
		}
		//基本補助効果
		if (param.UseCnditionParam[ordinal_number].use_purpose == UsePurposeType.Remove)
		{
			// Remove strips buff_kind from every target, with the sound, voices and staggering
			// done in RemoveCondition.
			RemoveCondition(target_list, buff_kind);
		}

        if (battle_log_label && !manager_.passive_now)
        {
            manager_.battle_main.ui_control.battle_log_manager.SetTarktLog(manager_);
        }
    }

	void StartBuffSkillEffect(MotionParam param, ConditionParam buff_param, 
		UsePurposeType purpose_type, List<CharacterControl> target_list,
		int ordinal_number)
	{
		// Add builds a BuffParameter credited to the acting character and hands it to SetCondition
		// together with the display slot. Remove either revives characters or strips the
		// condition.
		if(purpose_type == UsePurposeType.Add) {
			// ステータスを追加する

			BuffParameter param2 = new BuffParameter();
			param2.Condition_Mark = buff_param.condition_id;
			param2.BuffTurn = buff_param.condition_turn;
			param2.Condition_Power = buff_param.condition_power;
			param2.Employer = manager_.action_chara_;

			// 状態異常付与（状態異常の成否も設定、成否はWearBuffListで計算して指定）
			SetCondition(target_list, param2, buff_param.condition_rate, ordinal_number, false);

		} else if(purpose_type == UsePurposeType.Remove) {
			// Removing the dead condition means revival: the camera is held for 4 s while
			// StartRebirth runs.
			if(buff_param.condition_id == ConditionKind.kDEAD) {
                manager_.battle_main.maya_camera.WaitStart(4f);

                StartRebirth(target_list, param);
                
			} else {
				// ステータスを消す
				RemoveCondition(target_list, buff_param.condition_id);
			}
		}
	}
	void StartKisunaDamage(int power) {
		// The power is negated, so a power of 30 adds -30 chain points to the player's gauge.
		manager_.battle_main.ui_control.kizuna_gauge_controller.AddChainPoint(KizunaGaugeTarget.kPLAYER, power*-1);

	}

    void StartRebirth(List<CharacterControl> target_list, MotionParam param)
    {
		// With an empty list there is nothing to revive; otherwise target_list[0] decides which
		// side the side modes act on.
		if (target_list.Count <= 0)
		{
			return;
		}
		game_system.sound_ctrl.PlaySE("se_bt_sub_resuscitation_0001", false);
        //表示対象のキャラクターコントローラのリストを作成する
        List<CharacterControl> control_list = new List<CharacterControl>();
        // Target modes revive only the first target. Side modes revive every dead character on
        // that target's side, All revives both dead lists, and any other mode revives nobody.
        switch (param.attackTarget) {
		case MotionTarget.Target:
		case MotionTarget.CurrentTarget:
			control_list.Add(target_list[0]);
			break;
		case MotionTarget.CurrentSide:
        case MotionTarget.DifferentSide:

            //呼び出しコマンドで判断できないので元が味方か敵かを確認する
            if ((int)target_list[0].KIND <= (int)CharacterKind.kFriend)
            {
                // A KIND at or below kFriend counts as the player side, the same test
                // DisplayFinishLabel uses.
                control_list.AddRange(manager_.dead_player_list);
            }
            else
            {
                control_list.AddRange(manager_.dead_enemy_list);
            }
            break;
		case MotionTarget.All:
			control_list.AddRange(manager_.dead_player_list);
			control_list.AddRange(manager_.dead_enemy_list);
			break;
		}

        //最終座標までに被らないようにディレイを設ける
        int count = 0;
        foreach(CharacterControl control in control_list) {
            // Each revived character starts one step later; with the default 0.25 s the third
            // starts at 0.5 s.
            float delay_time = effect_delay_per_character * count;
            count++;

            if(control.CheckHumanModel){
                string character_id = control.CharaParam.CharacterModelID.ToString("D4");
                game_system.data_system.battle_data_system.
                    voice_manager.Play(BattleVoiceManager.SOUNDTYPE.RECOVERY, character_id);
			}

            //蘇生力を算出
            int heal_power = 0;
            // Fixed-hitpoint revival uses the first condition's power, and fixed-status revival
            // uses the acting character with the first SkillParam and Healing_Hp. Any other type
            // revives with 0, and both branches need the first list entry to exist.
            if (param.attack_data.hp_effect_type_== HP_EFFECT_TYPE.kFIXED_HITPOINT) {
                heal_power = game_system.battle_calculation_system.recovery_caluclation.
                    GetRecoveryHP(control, param.UseCnditionParam[0].condition_power);
            }
            else if (param.attack_data.hp_effect_type_ == HP_EFFECT_TYPE.kFIXED_STATUS){
                heal_power = game_system.battle_calculation_system.recovery_caluclation.
                GetRecoveryHP(control.GetManager.action_chara_, control, 
                    param.SkillParam[0],param.Healing_Hp);
            }
            StartCoroutine(control.StartRebirthCoroutine(
                heal_power, delay_time));
        }
    }

    /// <summary>
    /// Resolves the characters a buff motion affects: random and side modes all go to GetForceList,
    /// and a mode not listed gives an empty list.
    /// </summary>
    List<CharacterControl> GetCharacterList(CharacterControl control, MotionTarget target)
    {
		Debug.Log("control" + control.name + "  target = " + target);
        List<CharacterControl> list = new List<CharacterControl>();
        
        //攻撃対象を整理
        switch (target) {
            case MotionTarget.Myself:
                list.Add(control);
                break;
                case MotionTarget.Target:
                case MotionTarget.CurrentTarget:
                list.Add(control.targetCtrl);
                break;
                case MotionTarget.CurrentSide:
                case MotionTarget.DifferentRandom:
                case MotionTarget.SecondaryEffect:
                case MotionTarget.DifferentSide:
                list = manager_.GetForceList(control, target);
                break;
                case MotionTarget.All:
                list.AddRange(manager_.player_list);
                list.AddRange(manager_.enemy_list);
                break;
            default:
                break;
        }

        return list;
    }

	/// <summary>
	/// Starts one healing coroutine per target, each 0.25 s after the one before unless there is
	/// only one target, and returns whether any target was handled.
	/// </summary>
	bool SetHealingHP(CharacterControl action_character, List<CharacterControl> target_list,
						HP_EFFECT_TYPE hp_change_type, MotionParam motion_data)
	{
		bool healing_label = false;

		for (int i = 0; i < target_list.Count; i++)
		{
			float plus_time = effect_delay_per_character * i;
			if (target_list.Count == 1)
			{
				plus_time = 0;
			}
			// 演出が終了した後に、キャラクターのHPを変化させる
			if (!target_list[i].CheckCondition(ConditionKind.kHEALING_INVALID) 
				&& target_list[i].CheckHumanModel 
				&& target_list[i].GetManager.action_chara_.CharacterModelID != target_list[i].CharacterModelID)
			{
				string unit_id = target_list[i].CharaParam.CharacterModelID.ToString("D4");
				game_system.data_system.battle_data_system.
					voice_manager.Play(BattleVoiceManager.SOUNDTYPE.RECOVERY, unit_id);
			}
			int heal_hp = 0;
			if (hp_change_type == HP_EFFECT_TYPE.kFIXED_HITPOINT){
				heal_hp = game_system.battle_calculation_system.recovery_caluclation.GetRecoveryHP(
					target_list[i], motion_data.Healing_Hp);
			}
			else if (hp_change_type == HP_EFFECT_TYPE.kFIXED_STATUS){
				heal_hp = game_system.battle_calculation_system.recovery_caluclation.GetRecoveryHP(
					action_character, target_list[i],
					motion_data.SkillParam[0], motion_data.Healing_Hp);
			}
			// Heal-blocked targets still get a computed heal_hp; no_dead is set for them and
			// passed on to HealingCoroutines.
			bool no_dead = false;
			if (target_list[i].CheckCondition(ConditionKind.kHEALING_INVALID))
			{
				no_dead = true;
			}

			StartCoroutine(target_list[i].HealingCoroutines(heal_hp, false, no_dead, plus_time));
			// The flag is set for every target, so only an empty list returns false.
			healing_label = true;
		}

		return healing_label;
	}

	/// <summary>
	/// 割り込みスキル時に、バフ・デバフをすべて消す
	/// </summary>
	/// <param name="target_list">対象キャラクター</param>
	/// <param name="condition_mark">消す状態</param>
	void RemoveCondition(List<CharacterControl> target_list, ConditionKind condition_mark)
	{
		string se_type = "se_bt_sub_buffreset_0001";
		// A negative ConditionKind value selects the second reset sound. The sound plays once for
		// the whole list, not once per target.
		if(((int)condition_mark) < 0) {
			se_type = "se_bt_sub_debuff_reset0001";
		}

		game_system.sound_ctrl.PlaySE(se_type, false);
		//キャラごとにダメージ演出を処理
		for(int turn = 0; turn<target_list.Count; turn++){
			// Targets are staggered by effect_delay_per_character, except that a single target
			// starts at once.
			float plus_time = effect_delay_per_character * turn;
			if (target_list.Count == 1){
				plus_time = 0;
			}

			// The voice plays only for human-model targets other than the acting character.
			if(target_list[turn].CheckHumanModel && 
				target_list[turn].GetManager.action_chara_.CharacterModelID != target_list[turn].CharacterModelID) {
                string id = target_list[turn].CharaParam.CharacterModelID.ToString("D4");
				game_system.data_system.battle_data_system.
					voice_manager.Play(BattleVoiceManager.SOUNDTYPE.RECOVERY, id);

            }

			StartCoroutine(
				target_list[turn].StartRemoveTargetbuffCoroutine(condition_mark, plus_time));
		}
	}

	/// <summary>
	/// 状態異常の付与
	/// </summary>
	/// <param name="original_target_list">Original target list.</param>
	/// <param name="buff_param">付与する状態</param>
	/// <param name="probability">付与確率</param>
	/// <param name="ordinal_number">表示順</param>
	/// <param name="effect_wear_flag">付与演出を行うか</param>
	void SetCondition(List<CharacterControl> original_target_list,
        BuffParameter buff_param, int probability, int ordinal_number, bool effect_wear_flag)
	{
		// The loop runs over a copy of the incoming list.
		List<CharacterControl> target_list = new List<CharacterControl>(original_target_list);
        for(int i=0; target_list.Count>i; i++) {
			CharacterControl target_ctrl = target_list[i];
			// The dead condition kills the target outright, with no delay, no influence check and
			// no name sprite.
			if (buff_param.Condition_Mark == ConditionKind.kDEAD) {
				target_ctrl.Dead();
				continue;
			}
			// The delay combines this target's position in the list with the condition's display
			// slot; see GetDelayTime.
			float delay = GetDelayTime(target_list.Count, i, ordinal_number);

			// CheckInfluencedCondition decides for each target whether the condition takes hold; a
			// target that isn't affected shows the guard effect and sound after the same delay.
			bool condition_label = manager_.battle_main.battle_system_control.condition_manager_.
				CheckInfluencedCondition(target_ctrl, buff_param.Condition_Mark);
			// setting_check stays kNONE when the condition doesn't take hold, so the name sprite
			// is told nothing was applied.
			ConditionKind setting_check = ConditionKind.kNONE;

			if (condition_label)
			{
				target_ctrl.AddBuff(buff_param, effect_wear_flag, delay);
				setting_check = buff_param.Condition_Mark;
			}
			else
			{
				StartCoroutine(target_ctrl.StartDisplayEffectCoroutines(
					effects_.guard, "se_bt_sub_debuff_guard_0001",effect_base_position.center,1.0f, delay));
			}

			// 攻撃後のHP増減演出が終了した後にバフ・デバフデータを付与する
			if (manager_.battle_main.ui_control.buff_name_sprite_manager != null)
			{
				BuffDebuffDetection condition_detection = manager_.battle_main.battle_system_control.
					condition_manager_.ConditionDetction[target_ctrl];
				
				manager_.battle_main.ui_control.buff_name_sprite_manager.SetTextSprite(
					target_ctrl, setting_check, UsePurposeType.Add, 
					condition_detection, ordinal_number, delay);
			}
		}
	}

	private float GetDelayTime(int target_number, int menber_order_number, int ordinal_number)
	{
		// Adds a per-target stagger, zero for a single target, to a per-slot offset, so each
		// condition shows in its own time slot. Example: with 3 targets, member 2 and slot 1 give
		// 0.5 + 0.25 = 0.75 s; with one target, slot 2 gives 0.5 s.
		float delay_time = effect_delay_per_character * menber_order_number;
		if (target_number == 1){
			delay_time = 0;
		}
		float delay = effect_delay_per_character * ordinal_number;
		delay_time += delay;
		return delay_time;
	}

	/// <summary>
	/// Lands one hit on one target: it waits, asks the damage controller for damage, the last-hit
	/// flag and guard, shows the hit through SetDamage, spawns the character effect, and on the
	/// final hit adds labels, the log line and the death check.
	/// </summary>
	private IEnumerator SetDamageEffect(CharacterControl control, DamageData data,
        CharacterControl target_ctrl, MotionParam param, bool end, float delay = 0)
	{
		//死んだ後に攻撃しないようにする
		if(control.CharaParam.dead) {
			yield break;
		}
		
		AttackResult hit_result = AttackResult.Hit;
        if(delay > 0) {
            yield return new WaitForSeconds(delay);
        }

        int damage = 0;
        // Damage, the last-hit flag and guard come from the damage controller, keyed by target;
        // end is passed to GetDamage.
        damage = control.GetManager.battle_main.battle_system_control.damage_controller_.
            GetDamage(target_ctrl, data.damage_ratio,end);
        bool last_attack = control.GetManager.battle_main.battle_system_control.damage_controller_.GetLastAttack(target_ctrl);

		//回避判定
        if (control.GetManager.battle_main.battle_system_control.damage_controller_.
            GetGuard(target_ctrl)) {
            hit_result = AttackResult.Guard;
        }
        manager_.target_damage_ = damage;

        bool shakking = data.Shake;
        // 敵の最終撃を遅延させる
        if(last_attack &&
			target_ctrl.CharaParam.hp_ <= damage &&
			target_ctrl.KIND == CharacterKind.kBoss &&
            manager_.boss_enemy_list.Count == 1 &&
			manager_.battle_main.battle_system_control.damage_controller_.GetDeadFlag(target_ctrl) &&
			!target_ctrl.CharaParam.not_dead_flag_unison &&
			!game_system.debug_input_system.GetDebugFlag ("[04]NOT_ENEMY_DEAD")) {

            shakking = false;

            Time.timeScale = 0.5f;
        }

        // This wait is the offset that DamageEffectCoroutine subtracts from each DelayTime.
        yield return new WaitForSeconds(BossDeadSlowTime);

		Attribute attack_attribute = Attribute.Non;
		// The Attacker type uses the attacker's own attack attribute; any other type is converted
		// from the motion's attribute type.
		if(param.attributeType == AttributeType.Attacker) {
			attack_attribute = control.CharaParam.attribute_attack_;
		}
		else {
			attack_attribute = DamageCalculation.ToAttribute(param.attributeType);
		}
        // SetDamage also takes the damage off the target's HP, so this is the point where HP
        // changes.
        Transform effect_tf = SetDamage(target_ctrl, damage,
			data.RandomPosition, hit_result, attack_attribute, shakking);

        //戦闘にて、回避命中率判定をする
        if( control.KIND == CharacterKind.kPlayer || control.KIND == CharacterKind.kFriend) {
            manager_.battle_main.ui_control.hit_count_manager.AddHitCount();
        }
        
		// The optional effect for this damage kind is placed at the hit effect, then moved left
		// and up by the random pixel offsets in screen space and mapped back to the world. The
		// offsets have zero z, so the screen depth is kept.
		Transform c_tf = character_effect_.GetCharacterEffect(data.damegeKind);
		if(c_tf) {

			Transform chara_tf = SpawnEffect(c_tf, true);
			
			chara_tf.parent = target_ctrl.ctrlTransform;
			chara_tf.position = effect_tf.position;

            Vector3 screen_position = manager_.maya_camera.mayacamera.WorldToScreenPoint(chara_tf.position) + 
                                            Vector3.left * RandomScreenWidth + Vector3.up * RandomScreenHeight;
            
            chara_tf.position = manager_.maya_camera.mayacamera.ScreenToWorldPoint(screen_position);
			chara_tf.localEulerAngles = Vector3.zero;
			
			SetEffectParent(chara_tf);
			
            DespawnEffect(chara_tf, 1);
		}


        // The final hit shows the finish labels and writes the log unless the player's fever is
        // active.
        if(end) {
            DisplayFinishLabel(manager_.battle_main.battle_system_control.damage_controller_,
                effect_tf, target_ctrl, param);
            if (!manager_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER)) {
				manager_.battle_main.ui_control.battle_log_manager.SetTarktLog(manager_);
			}
        }
		// Death is checked only on the target's last hit.
		if(last_attack) {
			target_ctrl.CheckDead(true);
		}
    }
    private void DisplayFinishLabel(DamageController damage_controller,
        Transform effect_tf, CharacterControl target_ctrl, MotionParam param)
    {
        // Player-side targets, KIND at or below kFriend, get no labels.
        if((int)target_ctrl.KIND <= (int)CharacterKind.kFriend) {
            return;
        }

        // 会心LABEL
        if(manager_.battle_main.battle_system_control.damage_controller_.GetCritical(target_ctrl) &&
           manager_.battle_main.battle_system_control.damage_controller_.GetTotalDamage(target_ctrl) >= 1) {
            // The critical label needs a critical hit and total damage of at least 1, and the
            // sprite manager must exist.
            if(manager_.battle_main.ui_control.damage_sprite_manager != null)
                manager_.battle_main.ui_control.damage_sprite_manager.DisplayCriticalLabel(effect_tf);
        }

        // COMBO表示
        if(manager_.battle_main.ui_control.hit_sprite_manager != null) {

            // The combo sprite shows the hit count the damage controller reports for this target.
            int continuity_hit = damage_controller.GetTargetHitNum(target_ctrl);
            manager_.battle_main.ui_control.hit_sprite_manager.SetHitSprite(effect_tf, continuity_hit);
        }

    }

	/// <summary>
	/// ダメージ数値、属性エフェクト設定
	/// </summary>
	/// <param name="target_ctrl">Target control.</param>
	/// <param name="damage">Damage.</param>
	/// <param name="loacal_position">Local position.</param>
	/// <param name="hit_result">Hit result.</param>
	/// <param name="attribute_attack">Attack attribute.</param>
	/// <param name="shakking">Shake.</param>
	public Transform SetDamage(CharacterControl target_ctrl, int damage, Vector3 loacal_position,
		AttackResult hit_result, Attribute attribute_attack, bool shakking)
	{
        // 与えるダメージを元に属性アドバンテージを再計算する
        AttributeAdvantage advantage = manager_.attribute_determination.GetAdvantage(attribute_attack, target_ctrl);
        // Zero damage plays no damage motion and no voice; the number is still shown.
        if (damage >= 1)
        {
            target_ctrl.BattleMotion.PlayDamaged(hit_result, shakking);
        }

        Transform set_effect;
        // A guarded hit uses the guard effect and sound. Other hits pick the good, bad or normal
        // hit effect by advantage and turn it toward the battle camera.
        if (hit_result == AttackResult.Guard) {
			Transform guard_effect = effects_.guard.transform;
			game_system.sound_ctrl.PlaySE("se_bt_0002", false);

			set_effect = SpawnEffect(guard_effect, true);
		}
		else {
			Transform attack_effect;

			switch(advantage) {
			case AttributeAdvantage.Advantageous:
                    attack_effect = attributeEffects.HitEffects.GoodEffect.transform;
				break;
			case AttributeAdvantage.Disadvantage:
                attack_effect = attributeEffects.HitEffects.BadEffect.transform;
				break;
			default:
                attack_effect = attributeEffects.HitEffects.NormalEffect.transform;
				break;
			}
			
			set_effect = SpawnEffect(attack_effect, true);
			var eff = set_effect.GetComponent<BillboardEffect>();
			eff.target = manager_.maya_camera.mayacamera.transform;
		}

		// The effect is placed in the target's control space at the hit's RandomPosition offset.
		set_effect.parent = target_ctrl.ctrlTransform;
		set_effect.localPosition = Vector3.zero;
		set_effect.localPosition = loacal_position;

		SetEffectParent(set_effect);

		// A hit with an attribute queues the attribute effect, whose sound plays in DelayEffect; a
		// hit without one plays a plain sound right away.
		if(attribute_attack != Attribute.Non) {
			StartCoroutine(DelayEffect(attribute_attack, set_effect, advantage));
		} else {
			game_system.sound_ctrl.PlaySE("se_bt_0012", false);
		}

		// Only one voice plays, chosen in order: dead, then pinch, then guard, then damage.
		if(target_ctrl.CheckHumanModel 
			&& damage >= 1)
		{
			string unit_id = target_ctrl.CharaParam.CharacterModelID.ToString("D4");
			if (target_ctrl.GetManager.battle_main.battle_system_control.damage_controller_.GetDeadFlag(target_ctrl))
			{
				game_system.data_system.battle_data_system.
					voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DEAD, unit_id);
			}
			else if (target_ctrl.GetManager.PinchHpCheck(target_ctrl))
			{
				game_system.data_system.battle_data_system.
					voice_manager.Play(BattleVoiceManager.SOUNDTYPE.PINCH, unit_id);
			}
			else if (target_ctrl.GetManager.battle_main.battle_system_control.damage_controller_.GetGuard(target_ctrl))
			{
			game_system.data_system.battle_data_system.
				voice_manager.Play(BattleVoiceManager.SOUNDTYPE.GUARD, unit_id);
			}
			else
			{
				game_system.data_system.battle_data_system.
				voice_manager.Play(BattleVoiceManager.SOUNDTYPE.DAMAGE, unit_id);
			}
		}
		// The damage number flashes when the target carries a shield.
		bool numeral_flash = target_ctrl.CheckCondition(ConditionKind.kSHIELD);
		manager_.battle_main.ui_control.damage_sprite_manager.SetDamage(set_effect, damage, advantage, false, numeral_flash);

		DespawnEffect(set_effect, 0.6f);

		//ガッツスキルが付与されていれば、ターン1一回だけ耐えられる(HPを1残す)
		int rest_hp = target_ctrl.CharaParam.hp_ - damage;
        // Guts applies only when the target has kGUTS and this hit would bring HP to 0 or below,
        // and only while GutsFlags is kPlaying or kPlayed. HP is then held at 1 and the flag set
        // to kPlayed. Example: 30 HP and 50 damage leaves 1 HP; in other flag states HP drops to
        // -20.
        if (target_ctrl.CheckCondition(ConditionKind.kGUTS) && rest_hp <= 0)
        {
            if(target_ctrl.GutsFlags == GutsFlagsKind.kPlaying || target_ctrl.GutsFlags == GutsFlagsKind.kPlayed) {
                target_ctrl.CharaParam.hp_ = 1;
                target_ctrl.GutsFlags = GutsFlagsKind.kPlayed;
            } else {
                target_ctrl.CharaParam.hp_ -= damage;
            }
        }
        else
        {
            target_ctrl.CharaParam.hp_ -= damage;
		}

		return set_effect;

	}
	/// <summary>
	/// Waits attributeEffects.delay_time, then spawns the attribute effect at the hit effect's
	/// world position and rotation, turned toward the camera, and plays the attribute's sound.
	/// Nothing happens if manager_ is missing or the attribute has no effect set.
	/// </summary>
	private IEnumerator DelayEffect(Attribute attribute_attack_, Transform parent_tf, AttributeAdvantage advantage)
	{        
        if(manager_) {
            yield return new WaitForSeconds(attributeEffects.delay_time);
        
            Transform trs = GetAttributeEffect(attribute_attack_, advantage);
			if (trs== null){
				yield break;
			}
			Transform set_eff = SpawnEffect(trs, true);
            var eff = set_eff.GetComponent<BillboardEffect>();
            eff.target = manager_.maya_camera.mayacamera.transform;
        
            set_eff.localPosition = parent_tf.position;
            set_eff.localEulerAngles = parent_tf.eulerAngles;

            AdvantageSoundPlay(attribute_attack_, advantage);

            DespawnEffect(set_eff, 0.6f);
        }
    }
    private void AdvantageSoundPlay(Attribute attribute, AttributeAdvantage advantage)
    {
        string action_sound = string.Empty;

        // Each of the five attributes has its own sound; any other attribute leaves the name
        // empty.
        switch (attribute) {
        case Attribute.Fire:
                action_sound = "se_bt_0007";
            break;
        case Attribute.Water:
                action_sound = "se_bt_0008";
            break;
        case Attribute.Wind:
                action_sound = "se_bt_0009";
            break;
        case Attribute.Shine:
                action_sound = "se_bt_0010";
            break;
        case Attribute.Dark:
                action_sound = "se_bt_0011";
            break;
        default:
            break;
        }

        game_system.sound_ctrl.PlaySE(action_sound, false);
    }
    Transform GetAttributeEffect(Attribute attribute_attack, AttributeAdvantage advantage)
	{
        // Picks the attribute's effect set, then the Bad effect for disadvantage, the Good effect
        // for advantage and the Normal effect otherwise. It returns null when manager_ is missing
        // or the attribute has no set.
        if (manager_) {
				
            AttributeEffect attribute;

			switch(attribute_attack) {
			case Attribute.Fire:
				attribute = attributeEffects.FireEffects;
				break;
			case Attribute.Water:
				attribute = attributeEffects.WaterEffects;
				break;
			case Attribute.Wind:
				attribute = attributeEffects.WindEffects;
				break;
			case Attribute.Shine:
				attribute = attributeEffects.ShineEffects;
				break;
			case Attribute.Dark:
				attribute = attributeEffects.DarkEffects;
				break;
			default:
				return null;
			}
            
			if(advantage == AttributeAdvantage.Disadvantage) {
				return attribute.BadEffect.transform;
			} else if(advantage == AttributeAdvantage.Advantageous) {
				return attribute.GoodEffect.transform;
			}

			return attribute.NormalEffect.transform;
		}
		
		return null;
	}

	/// <summary>
	/// データに合ったオリジンに親子付けを行う。情報が足りない時は仮で処理を決め付ける。
	/// </summary>
	void SetEffectOrigin(CharacterControl control, AttackEffectData data, Transform effect_tf)
	{
		// With isOriginChild the effect is parented to the origin and placed in its local space,
		// so it follows that origin. Otherwise it is placed once in world space, with the origin's
		// Euler angles plus Angle and Position mapped through the origin's transform.
		switch(data.Origin) {
        case EffectOrigin.BattleCamera:
            if(data.isOriginChild) {
                effect_tf.SetParent(manager_.maya_camera.mayacamera.transform);
                effect_tf.localPosition = data.Position;
                effect_tf.localEulerAngles = data.Angle;
            } else {
                effect_tf.eulerAngles = manager_.maya_camera.mayacamera.transform.eulerAngles + data.Angle;
                effect_tf.position = manager_.maya_camera.mayacamera.transform.TransformPoint(data.Position);
            }
            break;
		case EffectOrigin.Myself:
			if(data.isOriginChild) {
                effect_tf.SetParent(control.BattleMotion.bodyRootTransform);
				effect_tf.localPosition = data.Position;
				effect_tf.localEulerAngles = data.Angle;
			} else {
                effect_tf.eulerAngles = control.BattleMotion.bodyRootTransform.eulerAngles + data.Angle;
                effect_tf.position = control.BattleMotion.bodyRootTransform.TransformPoint(data.Position);
			}
			break;
		case EffectOrigin.Target:
			if(data.isOriginChild) {
                // The Target origin uses the attacker's targetCtrl, not a list target.
                effect_tf.SetParent(control.targetCtrl.BattleMotion.bodyRootTransform);
				effect_tf.localPosition = data.Position;
				effect_tf.localEulerAngles = data.Angle;
			}
			else {
                effect_tf.eulerAngles = control.targetCtrl.BattleMotion.bodyRootTransform.eulerAngles + data.Angle;
                effect_tf.position = control.targetCtrl.BattleMotion.bodyRootTransform.TransformPoint(data.Position);
			}
			break;
		case EffectOrigin.World:
			// World origin parents the effect to the control transform but offsets Position from
			// the model's world position and sets the local rotation directly.
			effect_tf.SetParent(control.ctrlTransform);
            effect_tf.position = data.Position + control.BattleMotion.modelTransform.position;
			effect_tf.localEulerAngles = data.Angle;
			break;
		default:
            // Any other origin names a child transform of the model, looked up by the enum value's
            // name.
            Transform ori_tf = Utility.GetChildTrans(control.BattleMotion.modelTransform, data.Origin.ToString());
			if(data.isOriginChild) {
				effect_tf.SetParent(ori_tf);
				effect_tf.localPosition = data.Position;
				effect_tf.localEulerAngles = data.Angle;
			} else {
				effect_tf.eulerAngles = ori_tf.eulerAngles + data.Angle;
				effect_tf.position = ori_tf.TransformPoint(data.Position);
			}
			break;
		}
		// Scale is reset after any reparenting, so the effect doesn't take on the new parent's
		// scale.
		effect_tf.localScale = Vector3.one;
	}
}
