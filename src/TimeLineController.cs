/*
 * Keeps the battle's action order as a list of OrderControl entries sorted by ascending wait time,
 * so index 0 is the next character to act. Characters are registered through InitOrder and given
 * starting waits by InitStartOrder. After acting they are re-timed by the wait-time setters, which
 * write through battle_state_manager's action_chara_. OrderListSort must run after any wait change
 * so the head stays the minimum, and it also rebuilds the runs of same-kind neighbours.
 * WaitTimeProgress advances time until the head reaches zero, and the neighbour runs feed the
 * passive interrupt check, which records its participants on the battle state manager.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Tutorial;
using static BackupSystem;

public class TimeLineController : MonoBehaviour
{
    /// <summary>
    /// Pairs a character with a speed and a wait time behind plain get/set properties, with no
    /// logic of its own.
    /// </summary>
    public class CharacterSpeedControl
    {
        public CharacterControl instance_;
        private int speed; ///  speed   
        private int wait_time_;

        public int SPEED
        {
            get { return speed; }
            set { speed = value; }
        }

        public int WAITTIME
        {
            get { return wait_time_; }
            set { wait_time_ = value; }
        }
    }

    /// <summary>
    /// Upper and lower bounds, in percent, of the random factor from GetRandSpeed; both are reread
    /// from the data dictionary on every InitOrder call.
    /// </summary>
    public float rand_max_num;
    public float rand_min_num;
    /// <summary>
    /// Terms of the skill wait formula used when a skill's wait time is below the character's
    /// speed: factor = (a + b × wait / speed) / 100.
    /// </summary>
    public int speed_correction_a;
    public int speed_correction_b;
    /// <summary>
    /// Numerator of the starting wait: speed_default_num / speed, scaled by the random percentage.
    /// </summary>
    public float speed_default_num = 50000.0f;
    /// <summary>
    /// Sorted by ascending wait_time after each OrderListSort; the head acts next, and the chain
    /// counts stored on each entry depend on this order.
    /// </summary>
    [SerializeField]
    public List<OrderControl> order_control_list = new List<OrderControl>();

    /// <summary>
    /// Consecutive actions by the player side and by the enemy side; AddChainCount resets one
    /// counter whenever the other side acts.
    /// </summary>
    public int chain_count_;
    public int enemy_chain_count_;

    /// <summary>
    /// Records which backup restore happened; InitStartOrder keeps restored wait times for all
    /// entries on kALL_LOAD and for enemies only on kENMEY_LOAD.
    /// </summary>
    private BackupSystem.BACKUP_SYSTEM_LOAD backup_load_flags_;
    public BackupSystem.BACKUP_SYSTEM_LOAD backup_load_flags
    {
        get { return backup_load_flags_; }
        set { backup_load_flags_ = value; }
    }

    /// <summary>
    /// Has to be assigned before most methods run, since they reach the acting character, the chain
    /// list and the UI gauge through it without a null check.
    /// </summary>
    private BattleStateManager battle_state_manager_;
    public BattleStateManager battle_state_manager
    {
        get { return battle_state_manager_; }
        set { battle_state_manager_ = value; }
    }

    /// <summary>
    /// Called once per character: creates its entry with zero wait, links entry and character both
    /// ways and appends it unsorted, leaving ordering to InitStartOrder.
    /// </summary>
    public void InitOrder(CharacterControl character_control)
    {
        DictionaryDataSystem dds = GameSystem.instance.data_system.dictionary_data_system;
        rand_max_num = dds.GetMagicNumberDictionary(31).magic_namber_num;
        rand_min_num = dds.GetMagicNumberDictionary(32).magic_namber_num;
        speed_correction_a = dds.GetMagicNumberDictionary(61).magic_namber_num;
        speed_correction_b = dds.GetMagicNumberDictionary(62).magic_namber_num;

        OrderControl order = new OrderControl();
        order.wait_time = 0;
        order.character_control = character_control;
        character_control.order_control = order;
        order_control_list.Add(order);
    }

	/// <summary>
    /// 個別待機時間算出
    /// </summary>
    public float GetRandSpeed()
    {
        float rand_ = 100.0f;
        // Random.Range with float bounds can return either bound; the initial 100 is overwritten
        // before use.
        rand_ = UnityEngine.Random.Range(rand_min_num, rand_max_num);

        return rand_;
    }

    /// <summary>
    /// 割込スキル発生条件
    /// </summary>
    private bool PassiveSkillEnable(CharacterControl target)
    {
        //割込スキルの[type=0]をここで強制禁止.
        if (GameSystem.instance.tutorial_system.prevent_friendship_skill) return false;


        //発生タイミング時に持っているか
        if (target.PassiveAction == null)
        {
            return false;
        }
        //発生タイミング時に人間かどうか
        if (!target.CheckHumanModel)
        {
            return false;
        }

        //発生タイミング時にスタン以外の状態異常か
        if (target.CheckCondition(ConditionKind.kSTUN))
        {
            return false;
        }

        //発生タイミング時に呪　以外の状態異常か
        if (target.CheckCondition(ConditionKind.kCURSE))
        {
            return false;
        }

        //発生タイミング時に魅　以外の状態異常か
        if (target.CheckCondition(ConditionKind.kCHARM))
        {
            return false;
        }

        //発生タイミング時に混乱　以外の状態異常か
        if (target.CheckCondition(ConditionKind.kCONFUSION))
        {
            return false;
        }

        //絆ゲージのフィーバーに入っているかどうか
        bool is_player_fever = battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER);
        bool is_enemy_fever = battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kENEMY);
        if (is_player_fever || is_enemy_fever)
        {
            //絆スキルを使用する権利があるキャラがいた場合も移行しない
            if (battle_state_manager_.actionKizunaOrder.Count >= 1)
            {
                return false;
            }
        }

        // Passing every check here only allows the interrupt; the chance roll happens later in
        // StartPassiveSkill.
        return true;
    }

    //Passスキルが発動したエフェクトの処理
    private void SetPassiveSkillList(CharacterControl target, PassiveActionSkillMotionParam data)
    {
        // Reads the order list through the battle system's time_line_controller rather than this
        // instance's field. Participants go into chain_action_list_, which StartPassiveSkill has
        // just cleared, so its count equals the number added and is what gets compared with
        // RangePower.
        List<OrderControl> order_control_list = battle_state_manager_.battle_main.battle_system_control.time_line_controller.order_control_list;
        switch (data.StartRange)
        {
            //後ろ
            case TARGET_SIDE.LEFT_SIDE:
                {
                    // LEFT_SIDE walks the entries after the target; behind_chain_count is the
                    // length of the same-kind run right after it, so for target index 2, behind 3
                    // and RangePower 2 the entries at 3 and 4 are added. The range check follows
                    // the add, so at least one entry is added even when RangePower is 0 or less.
                    if (0 < target.order_control.behind_chain_count)
                    {
                        for (int behind_count = 0; behind_count < target.order_control.behind_chain_count; behind_count++)
                        {
                            battle_state_manager_.chain_action_list_.Add(order_control_list[order_control_list.IndexOf(target.order_control) + behind_count + 1].character_control);

                            //射程がチェイン数を上回っていたら終了
                            if (battle_state_manager_.chain_action_list_.Count >= data.RangePower)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            //前
            case TARGET_SIDE.RIGHT_SIDE:
                {
                    if (0 < target.order_control.front_chain_count)
                    {
                        for (int front_count = 0; front_count < target.order_control.front_chain_count; front_count++)
                        {
                            // RIGHT_SIDE walks backward from index − 1 over the same-kind run in
                            // front; an index below zero falls back to the current action
                            // character.
                            int list_no = order_control_list.IndexOf(target.order_control) - front_count - 1;
                            if (list_no >= 0)
                            {
                                battle_state_manager_.chain_action_list_.Add(order_control_list[list_no].character_control);
                            }
                            else
                            {
                                battle_state_manager_.chain_action_list_.Add(battle_state_manager.action_chara_);
                            }
                            //射程がチェイン数を上回っていたら終了
                            if (battle_state_manager_.chain_action_list_.Count >= data.RangePower)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            case TARGET_SIDE.LEFT_AND_RIGHT_SIDE:
                {
                    // Both sides share one limit: behind entries come first, and reaching
                    // RangePower there returns from the method so no front entry is added;
                    // otherwise front entries fill the rest.
                    if (0 < target.order_control.front_chain_count + target.order_control.behind_chain_count)
                    {
                        for (int behind_count = 0; behind_count < target.order_control.behind_chain_count; behind_count++)
                        {
                            battle_state_manager_.chain_action_list_.Add(order_control_list[order_control_list.IndexOf(target.order_control) + behind_count + 1].character_control);

                            //射程がチェイン数を上回っていたら終了
                            if (battle_state_manager_.chain_action_list_.Count >= data.RangePower)
                            {
                                return;
                            }
                        }

                        for (int front_count = 0; front_count < target.order_control.front_chain_count; front_count++)
                        {
                            int list_no = order_control_list.IndexOf(target.order_control) - front_count - 1;
                            if (list_no >= 0)
                            {
                                battle_state_manager_.chain_action_list_.Add(order_control_list[list_no].character_control);
                            }
                            else
                            {
                                battle_state_manager_.chain_action_list_.Add(battle_state_manager.action_chara_);
                            }
                            //射程がチェイン数を上回っていたら終了
                            if (battle_state_manager_.chain_action_list_.Count >= data.RangePower)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
        }
    }

    public void AddChainCount(CharacterControl target)
    {
        // A pending kizuna action order clears both counters and awards nothing.
        if (battle_state_manager_.actionKizunaOrder.Count >= 1)
        {
            chain_count_ = 0;
            enemy_chain_count_ = 0;
            return;
        }
        if (target.CheckPlayer())
        {
            enemy_chain_count_ = 0;
            if (0 <= chain_count_)
            {
                // Points start from the second consecutive player action: with P, P, P the first
                // adds nothing, the second and third each add one chain point and one to the
                // result total, and chain_count_ ends at 3.
                if (1 <= chain_count_)
                {
                    int chain_bonus = 1;
                    TutorialSystem ts = GameSystem.instance.tutorial_system;
                    // In the forced-charge newbie tutorial a chained action grants the gauge's
                    // maximum chain points instead of one.
                    if (ts.is_newbie_tutorial && ts.is_returning_from_tutorial_mission && ts.force_charge_chain)
                    {
                        chain_bonus = battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.Max_Chain_point;
                    }

                    target.GetManager.battle_main.battle_system_control.battle_result_controller.total_chain_count++;
                    battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.AddChainPoint(KizunaGaugeTarget.kPLAYER, chain_bonus);
                }
            }
            chain_count_++;
        }
        else
        {
            chain_count_ = 0;
            if (0 <= enemy_chain_count_)
            {
                if (1 <= enemy_chain_count_)
                {
                    // Enemy chains feed the enemy gauge only in arena battles and for human-model
                    // characters, one point per chained action; otherwise only the counter moves.
                    if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA
                        && target.CheckHumanModel)
                    {
                        battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.AddChainPoint(KizunaGaugeTarget.kENEMY, 1);
                    }
                }
            }
            enemy_chain_count_++;
        }
    }

    public void StartPassiveSkill(CharacterControl target)
    {
        // Reservation state and chain list are reset before any check, so an early return leaves
        // nothing pending from an earlier call.
        battle_state_manager_.is_passive_reserve_ = false;
        battle_state_manager_.passive_main_chara_ = null;
        battle_state_manager_.chain_action_list_.Clear();
        if (!PassiveSkillEnable(target))
        {
            return;
        }
        //割込スキルの情報を取得
        PassiveActionSkillMotionParam data = target.PassiveAction;
        // An additional-attack interrupt needs a living current target and a last action aimed at
        // a single or random target; any other target setting cancels it.
        if (data.ActionType == PassiveActionType.Add_attack)
        {
            MotionTarget mt = battle_state_manager_.last_target_;
            if (mt == MotionTarget.DifferentRandom || mt == MotionTarget.Target || mt == MotionTarget.SecondaryEffect)
            {
                if (target.targetCtrl == null)
                {
                    return;
                }

                if (target.targetCtrl.CharaParam.hp_ <= 0)
                {
                    return;
                }
            }
            else
            {
                //攻撃対象なし
                return;
            }
        }

        int rand = UnityEngine.Random.Range(0, 100);
        TutorialSystem ts = GameSystem.instance.tutorial_system;
        // rand is 0 to 99, so Incidence 30 triggers on 30 of the 100 values; 100 or more always
        // triggers and 0 or less never does.
        bool is_lot = target.PassiveAction.Incidence > rand;
        if (GameSystem.instance.debug_input_system.GetDebugFlag("[19]AllWaysPassive"))
        {
            is_lot = true;
        }
        // The tutorial override comes after the debug flag, so it wins; friend_skill_lot values
        // other than 0 or 1 keep the roll's outcome.
        if (ts.is_newbie_tutorial && ts.is_returning_from_tutorial_mission)
        {
            if (ts.friend_skill_lot == 0)
            {
                is_lot = false;
                ts.LOG_WARN("FRIEND SKILL FORCE DISABLED");
            }
            else if (ts.friend_skill_lot == 1)
            {
                is_lot = true;
                ts.LOG_WARN("FRIEND SKILL FORCE TRIGGERED");
            }
        }
        if (is_lot)
        {
            SetPassiveSkillList(target, data);
            // A reservation is made only when at least one chain participant was found; a
            // successful roll with no neighbours reserves nothing.
            if (0 < battle_state_manager_.chain_action_list_.Count)
            {
                battle_state_manager_.is_passive_reserve_ = true;
                battle_state_manager_.passive_main_chara_ = target;
            }
        }
    }

    /// <summary>
    /// 行動順初期化
    /// </summary>
	public void InitStartOrder()
    {
        List<BattleParam.BackupWaitTimeParam> backup_data = GameSystem.instance.data_system.battle_data_system.backup_wait_time_parameter;
        BattleDataSystem battle_data = GameSystem.instance.data_system.battle_data_system;

        // Per-side counters index the tutorial tables in list order, so the nth player entry takes
        // the nth player value from the row for the current total battle count.
        int pl_count = 0;
        int en_count = 0;
        TutorialSystem ts = GameSystem.instance.tutorial_system;

        foreach (OrderControl oc in order_control_list)
        {
            if (ts.is_returning_from_tutorial_mission)
            {
                int battle_no = battle_data.battle_result.total_battle_count;

                if (oc.character_control.SimpleKind() == CharacterSimpleKind.kPlayer)
                {
                    List<List<int>> wts = GameSystem.instance.tutorial_system.TUTORIAL_PLAYER_WTS;
                    oc.wait_time = wts[battle_no][pl_count];
                    pl_count++;
                }
                else
                {
                    List<List<int>> wts = GameSystem.instance.tutorial_system.TUTORIAL_ENEMY_WTS;
                    oc.wait_time = wts[battle_no][en_count];
                    en_count++;
                }
            }
            else
            {
                //エネミーのみ復帰
                bool enemy_restored = backup_load_flags == BACKUP_SYSTEM_LOAD.kENMEY_LOAD
                    && oc.character_control.SimpleKind() == CharacterSimpleKind.kEnemy;
                // Restored wait times are kept for every entry on a full load and for enemies on
                // an enemy-only load; all other entries get a new value.
                if (backup_load_flags != BACKUP_SYSTEM_LOAD.kALL_LOAD && !enemy_restored)
                {
                    if (battle_data.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA
                        && 0 < backup_data.Count
                        && !GameSystem.instance.tutorial_system.is_returning_from_tutorial_mission
                        && oc.character_control.SimpleKind() == CharacterSimpleKind.kPlayer)
                    {
                        // Arena players with saved data take the saved wait matched by
                        // player_number; a character with no match ends at 0, because each
                        // non-matching backup entry writes 0 before the loop moves on.
                        foreach (BattleParam.BackupWaitTimeParam backup in backup_data)
                        {
                            if (oc.character_control.player_number == backup.character_number)
                            {
                                oc.wait_time = backup.wait_time;
                                break;
                            }
                            oc.wait_time = 0;
                        }
                    }
                    else
                    {
                        // Starting wait = speed_default_num / speed × random percent / 100, e.g.
                        // 50000 / 100 × 105 / 100 = 525, truncated to int.
                        oc.wait_time = (int)(speed_default_num / oc.character_control.CharaParam.speed_ * ((float)GetRandSpeed() / 100.0f));
                    }
                }
                // The charge turn is reset on every non-tutorial path, including entries whose
                // wait time was restored.
                oc.chage_turn = 0;
            }
        }
        // Sorting here also computes the initial chain counts.
        OrderListSort();
    }

    //スキル処理に伴う待機時間設定
    public void SetSkillWaitTime()
    {
        //行動キャラの待機時間
        float a_attack_speed = battle_state_manager_.action_chara_.SelectSkill.SkillWaitTime;

        //行動キャラの素早さ
        float tmp_a_speed = battle_state_manager_.action_chara_.CharaParam.speed_;

        int result_skill_wait_time = 0;
        // When the skill wait is at least the speed, only the condition correction scales it;
        // otherwise the speed formula applies, e.g. wait 80, speed 100, a 50, b 50 give (50 + 50 ×
        // 0.8) / 100 = 0.9, so 80 × 0.9 × 1.0 = 72.
        if (a_attack_speed >= tmp_a_speed)
        {
            result_skill_wait_time = (int)(a_attack_speed * GetConditionCorrection(battle_state_manager_.action_chara_));
        }
        else
        {
            //待機時間 = (速度補正値a + 速度補正値b * (スキル待機時間 / 素早さ)) / 100
            float calc_wait_time = (speed_correction_a + speed_correction_b
                * (a_attack_speed / tmp_a_speed)) / 100.0f;
            result_skill_wait_time = (int)(a_attack_speed * (calc_wait_time) * GetConditionCorrection(battle_state_manager_.action_chara_));
        }

        // Clamped to 0..9999 and stored on the acting character without re-sorting, so
        // OrderListSort has to follow for the order to reflect it.
        result_skill_wait_time = Mathf.Clamp(result_skill_wait_time, 0, 9999);
        battle_state_manager.action_chara_.order_control.wait_time = result_skill_wait_time;
    }

    public float GetConditionCorrection(CharacterControl character)
    {
        float result_rank = 0;
        List<BattleParam.BuffParameter> self_effect_list = character.GetConditionList;

        //素早さアップなのかダウンなのか
        float result_speed_down = battle_state_manager_.battle_main.battle_system_control.condition_manager_.GetSumConditionPower(self_effect_list, ConditionKind.kSPEED_DOWN);
        float result_speed_up = battle_state_manager_.battle_main.battle_system_control.condition_manager_.GetSumConditionPower(self_effect_list, ConditionKind.kSPEED_UP);

        //追加待機時間
        float add_wait_time = character.CharaParam.ability_basic_param.wait_time_;
        // Factor = (100 + speed-down − speed-up − ability wait_time_) / 100, so speed-down 20
        // gives 1.2 and a longer wait while speed-up 30 gives 0.7; the factor itself is not
        // bounded.
        result_rank = (float)((100 + result_speed_down - result_speed_up - add_wait_time) / 100f);
        return result_rank;
    }

    //個別で待機時間を取得
    public int GetSkillWaitTime(CharacterControl target, int skill_wait_time)
    {
        //待機時間を求めるのは今の素早さから
        float target_speed = target.CharaParam.speed_;
        int result_skill_wait_time = 0;
        //通常行動
        if (skill_wait_time >= target_speed)
        {
            result_skill_wait_time = (int)(skill_wait_time * GetConditionCorrection(target));
        }
        else
        {
            float calc_ = (speed_correction_a + speed_correction_b * (skill_wait_time / target_speed)) / 100f;
            result_skill_wait_time = (int)(skill_wait_time * calc_ * GetConditionCorrection(target));
        }

        result_skill_wait_time = Mathf.Clamp(result_skill_wait_time, 0, 9999);
        return result_skill_wait_time;
    }

    /// <summary>
    /// キャラの待機時間が変化した際に使用する値
    /// </summary>
    public void SetWaitTimeShift(CharacterControl target, int wait_time_add)
    {
        // Adds a signed delta and clamps to 0..9999, e.g. 9990 + 50 gives 9999 and 10 − 30 gives
        // 0.
        int result_wait_time = target.order_control.wait_time + wait_time_add;
        target.order_control.wait_time = Mathf.Clamp(result_wait_time, 0, 9999);
    }

    /// <summary>
    /// キャラの待機時間が変化した際に使用する値(条件のみ)
    /// </summary>
    public void SetWaitTimeCondition(CharacterControl target, int condition_power)
    {
        // Replaces the wait with the condition power scaled by the target's correction, with no
        // clamp.
        target.order_control.wait_time = (int)(condition_power * GetConditionCorrection(target));
    }

    /// <summary>
    /// チャージスキル用を使用するとき
    /// </summary>
    public void SetWaitTimeChage()
    {
        // Uses the charge skill's wait time as is, with no speed formula or condition correction.
        battle_state_manager_.action_chara_.order_control.wait_time = battle_state_manager_.action_chara_.SelectChageSkill.SkillWaitTime;
    }

    /// バトル開始前に呼ばれる生存しているキャラを行動順に入れる
    public void AddCharacter(OrderControl action_chara)
    {
        // A null entry is ignored, and nothing is added while the player's kizuna drive is active;
        // otherwise the entry is appended and the list re-sorted.
        if (action_chara != null)
        {
            //絆打ちをしたときはキャラが最初から場に出ない
            bool player_kizuna_drive = battle_state_manager_.battle_main.ui_control.kizuna_gauge_controller.KizunaDrive(KizunaGaugeTarget.kPLAYER);
            if (player_kizuna_drive) return;

            order_control_list.Add(action_chara);
            OrderListSort();
        }
    }

    /// 復活したキャラを行動順に追加
    public void RevivalCharacter(OrderControl target_character)
    {
        // Appends without a null, duplicate or kizuna-drive check, then re-sorts so the revived
        // entry lands by its current wait time.
        order_control_list.Add(target_character);
        OrderListSort();
    }

    //攻撃したキャラの素早さを入れる
    public void SetSpeedWaitTime()
    {
        // The acting character's SPEED value becomes its wait time directly.
        int wait_time = battle_state_manager_.action_chara_.SPEED;
        //行動キャラの待機時間
        battle_state_manager.action_chara_.order_control.wait_time = wait_time;
    }

    //スキルチャージターンを使用する時に使用する選択したスキルのチャージターンを入れる
    public void SetSkillChageTime()
    {
        int skill_chage_time = battle_state_manager_.action_chara_.SelectSkill.SkillChageTime;
        // The charge turn count is overwritten, not added to.
        battle_state_manager.action_chara_.order_control.chage_turn = skill_chage_time;
    }

    //スキルチャージターンの減算
    public void DecrementSkillChageTime()
    {
        // Has no lower bound, so repeated calls take chage_turn below zero.
        battle_state_manager.action_chara_.order_control.chage_turn = battle_state_manager.action_chara_.order_control.chage_turn - 1;
    }

    public void SetStunWaitTime(CharacterControl target, ConditionKind condition_kind)
    {
        // The condition power is summed from target's list and scaled by target's correction,
        // while the result is stored on battle_state_manager's action_chara_.
        float value = target.GetManager.battle_main.battle_system_control.condition_manager_.GetSumConditionPower(target.GetConditionList, condition_kind);

        //行動キャラの待機時間
        float correction = GetConditionCorrection(target);
        int attackSpeed = (int)(value * correction);
        battle_state_manager.action_chara_.order_control.wait_time = attackSpeed;
    }

    /// <summary>
    /// 待機時間の進行
    /// </summary>
    public void WaitTimeProgress()
    {
        if (order_control_list == null)
        {
            return;
        }

        // 一時変数作成
        int count = 0;
        // Ticks one unit at a time until the head reaches zero, lowering every positive wait by
        // one per tick and never below zero; with a sorted list this subtracts the head's wait
        // from all, e.g. [30, 45, 120] becomes [0, 15, 90] with count 30.
        while (order_control_list[0].wait_time >= 1)
        {
            for (int num = 0; num < order_control_list.Count; num++)
            {
                if (order_control_list[num].wait_time > 0)
                {
                    order_control_list[num].wait_time -= 1;
                    // 先頭のキャラクターなら
                    if (num == 0)
                    {
                        count += 1;
                    }
                }
            }
        }

        // The number of ticks taken is added to the battle result's total wait time.
        battle_state_manager_.battle_main.battle_system_control.battle_result_controller.total_wait_time += count;
    }

    /// <summary>
    /// 行動順を並び替え
    /// </summary>
    public void OrderListSort()
    {
        // 行動順を並び替え
        for (int now_num = 1; now_num < order_control_list.Count; now_num++)
        {
            // Insertion sort: an entry moves left only while strictly smaller, so entries with
            // equal wait keep their current order.
            int current_value = order_control_list[now_num].wait_time;
            if (current_value < order_control_list[now_num - 1].wait_time)
            {
                int last_num = now_num;
                do
                {
                    // Insert places a second reference at last_num − 1 and shifts the original to
                    // last_num + 1, which RemoveAt then drops, e.g. [50, 20] becomes [20, 50, 20]
                    // and then [20, 50].
                    order_control_list.Insert(last_num - 1, order_control_list[last_num]);
                    order_control_list.RemoveAt(last_num + 1);//Insertすると個数が増えるので削除処理
                    last_num--;
                } while (last_num > 0 && current_value < order_control_list[last_num - 1].wait_time);
            }
        }

        // Chain counts depend on position, so they are rebuilt after every sort.
        ChainUpdate();
    }

    private void ChainUpdate()
    {
        //行動順のキャラクター属性 
        CharacterSimpleKind c_type = CharacterSimpleKind.kNone;
        //連鎖種属性数（種族１、２、１、１、３　こんな感じ）
        int chain_count = 0;

        // Walks from the back; chain_count is how many same-kind entries directly follow i and
        // becomes its behind_chain_count, while each of those followers gains one
        // front_chain_count, e.g. kinds [P, P, E, P, P, P] give behind [1, 0, 0, 2, 1, 0] and
        // front [0, 1, 0, 0, 1, 2].
        for (int i = order_control_list.Count - 1; i >= 0; i--)
        {
            CharacterSimpleKind current_type = order_control_list[i].character_control.SimpleKind();
            // Both counts are zeroed on every pass, so values from the previous order never carry
            // over.
            order_control_list[i].behind_chain_count = 0;
            order_control_list[i].front_chain_count = 0;

            if (current_type == c_type)
            {
                chain_count++;
                order_control_list[i].behind_chain_count = chain_count;

                for (int j = 1; j < chain_count + 1; j++)
                {
                    if (order_control_list.Count > i + j)
                    {
                        order_control_list[i + j].front_chain_count++;
                    }
                }
            }
            else
            {
                chain_count = 0;
            }

            c_type = current_type;
        }
    }
}
