/*
 * Routes battle actions to the target and damage controllers, passing both the same target_list,
 * and exposes drop and bonus totals from the result controller. Init reads data_system, which
 * Start assigns, so Start has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 各システムの呼び出し管理
/// </summary>
public class BattleSystemManager : MonoBehaviour {

	/// <summary>
	/// バトルでのダメージ計算クラス
	/// </summary>
	[SerializeField]
	public DamageController damage_controller_;

	/// <summary>
	/// バトルでのターゲット設定クラス
	/// </summary>
	[SerializeField]
	public TargetController target_controller_;

	/// <summary>
	/// ターゲットリスト
	/// </summary>
	[SerializeField]
	[Header ("ターゲットリスト")]
	public List<CharacterControl> target_list = new List<CharacterControl>();

	/// <summary>
	/// 相手のタイムラインが差し込むやつ
	/// </summary>
	[SerializeField]
	public TimeLineController time_line_controller;

	/// <summary>
	/// 各種条件管理クラス
	/// </summary>
	[SerializeField]
	public ConditionManager condition_manager_;

	public DataSystem data_system;

	[SerializeField]
	public DialogController dialog_controller_;

	/// <summary>
	/// Stays at 999 until Init copies battle_limited_turn from the data parameters.
	/// </summary>
	public int limited_turn = 999;

	[SerializeField]
	public SkillCameraChanger skill_camera_controller;

	[SerializeField]
	public BattleResultController battle_result_controller;

	public void Start()
	{
		data_system = GameSystem.instance.data_system;
	}

	public void Init(BattleStateManager battle_state_manager)
	{
		time_line_controller.battle_state_manager = battle_state_manager;
		limited_turn = data_system.data_param.battle_limited_turn;
	}

	/// <summary>
	/// パッシブなどのターゲットセット
	/// </summary>
	/// <param name="taget">Taget.</param>
	public void SetTargetPassiveAction(CharacterControl taget)
	{
		target_controller_.SetTarget( taget , target_list);
	}

	/// <summary>
	/// 攻撃対象者のターゲットセット
	/// </summary>
	public void SetTarget(CharacterControl action_character)
	{
		target_controller_.SetTargetlist(action_character, target_list);
	}

	public void SetUnisonLastTarget(CharacterControl action_character)
	{
		target_controller_.SetUnisonLastAttackTargetlist(action_character,target_list);
	}


	/// <summary>
	/// ダメージ計算を行う
	/// </summary>
	public void SetDamage(CharacterControl action_character , bool dead = true)
	{
		damage_controller_.SetDamage(action_character, target_list, dead);
	}

    public void SetUnisonLastDamage(List<CharacterControl> action_character, int ratio, int hit_count)
    {
        damage_controller_.SetUnisonLastDamage(action_character, target_list, ratio, hit_count);
    }

    /// <summary>
    /// ドロップしたアイテムの取得
    /// </summary>
    /// <returns>The drop item number.</returns>
    /// <param name="drop_item_kind">Drop item kind.</param>
	public int GetDropItemNumber(int drop_item_kind)
	{
		// Number of dropped items of the given rarity.
		return battle_result_controller.GetItemRarityNum(drop_item_kind);
	}

	/// <summary>
	/// ドロップした強化石の数
	/// </summary>
	/// <returns>The item counter.</returns>
	public int GetDropPowerStone()
	{
		// Dropped stones plus roulette bonus stones. For example, 3 dropped and 2 from the
		// roulette gives 5.
		int result = battle_result_controller.total_drop_strength_stone + battle_result_controller.total_roulette_bonus_strength_stone;

		return result;
	}

	/// <summary>
	/// 獲得したスピードランのポイント
	/// </summary>
	/// <returns>The sp bonus.</returns>
	public int GetSpeedRunPoint()
	{
		// Only roulette bonus points are counted here.
		return  battle_result_controller.total_roulette_bonus_speedrun_point;
	}
}
