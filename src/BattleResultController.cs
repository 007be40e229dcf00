/*
 * Collects statistics for a single battle. SetDamageResult adds up player damage and hits against
 * enemies, and other code raises the remaining public counters directly. BattleEndResultSet adds
 * these counters into the run-wide battle result held by GameSystem's data system, appends the
 * dropped items, and records one knock-down entry per enemy. It reads the counters from the
 * controller reached through the given BattleStateManager, not from this instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResultController : MonoBehaviour {

	/// <summary>
	/// 総ダメージ合計
	/// </summary>
	[Header ("現バトル中総ダメージ結果")]
	[SerializeField]
	public int total_player_attack_damage;

	/// <summary>
	/// 単発最高ダメージ
	/// </summary>
	public int max_player_attack_damage;

	/// <summary>
	/// オーバーキルダメージ
	/// </summary>
	public int total_overkill_damage;

	/// <summary>
	/// 総ヒット数
	/// </summary>
	public int total_player_attack_hit;

	/// <summary>
	/// 最大ヒット数
	/// </summary>
	public int max_player_attack_hit;

	/// <summary>
	/// キズナドライブ使用回数
	/// </summary>
	public int kizunadrive_count;

	/// <summary>
	/// 合計チェイン数
	/// </summary>
	public int total_chain_count;

	/// <summary>
	/// 行動回数
	/// </summary>
	public int total_player_action_count;

	/// <summary>
	/// 待機回数
	/// </summary>
	public int total_wait_time;

	/// <summary>
	/// 死亡した味方
	/// </summary>
	public int total_dead_player_count;

	/// <summary>
	/// ルーレット回数
	/// </summary>
	public int total_roulette_count;

	/// <summary>
	/// ルーレットボーナス強化石
	/// </summary>
	public int total_roulette_bonus_strength_stone;

	/// <summary>
	/// ルーレットボーナスフレポ
	/// </summary>
	public int total_roulette_bonus_friend_point;

	/// <summary>
	/// ルーレットボーナスSRポ
	/// </summary>
	public int total_roulette_bonus_speedrun_point;

	/// <summary>
	/// ドロップ強化石
	/// </summary>
	public int total_drop_strength_stone;

	/// <summary>
	/// Items dropped in this battle. GetItemRarityNum counts them by rarity, and BattleEndResultSet
	/// copies them into the run result.
	/// </summary>
	public List<BattleParam.DropItem> get_item = new List<BattleParam.DropItem>();
	
	/// <summary>
	/// Ignores any action by an enemy and counts only damage entries whose target is an enemy. For
	/// example, entries of 120 and 300 give a total of 420 and a maximum of 300.
	/// </summary>
	public void SetDamageResult(CharacterControl action_character , List<DamageController.Damage_list_param> damage_list )
	{
		if(action_character.SimpleKind() == CharacterSimpleKind.kEnemy)
			return;
		
		foreach(var damage in damage_list)
		{
			if(damage.target_character.SimpleKind() == CharacterSimpleKind.kEnemy)
			{
				total_player_attack_damage += damage.total_damage;

                if(max_player_attack_damage <= damage.total_damage )
					max_player_attack_damage = damage.total_damage;

				total_overkill_damage += damage.total_overkill_damage;
				total_player_attack_hit += damage.total_hit;

				if(max_player_attack_hit <= damage.total_hit)
					max_player_attack_hit = damage.total_hit;
			}
		}
	}

    /// <summary>
    /// Every field, including the two maximums, is added to the run totals. For example, per-battle
    /// maximums of 300 and 500 add up to 800. total_battle_count goes up by one per call.
    /// </summary>
    public void BattleEndResultSet(BattleStateManager context)
    {
        BattleResultController result = context.battle_main.battle_system_control.battle_result_controller;

        var battle_result = GameSystem.instance.data_system.battle_data_system.battle_result;

        battle_result.total_drop_strength_stone += result.total_drop_strength_stone;
        battle_result.total_player_attack_damage += result.total_player_attack_damage;
        battle_result.max_player_attack_damage += result.max_player_attack_damage;
        battle_result.total_player_attack_overkill_damage += result.total_overkill_damage;
        battle_result.total_player_attack_hit_count += result.total_player_attack_hit;
        battle_result.max_player_attack_hit_count += result.max_player_attack_hit;
        battle_result.total_kizuna_drive_count += result.kizunadrive_count;
        battle_result.total_chain_count += result.total_chain_count;
        battle_result.total_player_turn_count += result.total_player_action_count;
        battle_result.total_wait_time += result.total_wait_time;
        battle_result.total_dead_player_count += result.total_dead_player_count;
        battle_result.total_roulette_start += result.total_roulette_count;
        battle_result.total_chain_strength_stone += result.total_roulette_bonus_strength_stone;
        battle_result.total_chain_friend_point += result.total_roulette_bonus_friend_point;
        battle_result.total_chain_speedrun_point += result.total_roulette_bonus_speedrun_point;
        battle_result.total_battle_count += 1;

        // The items are copied first and then appended to the run result in their original order.
        List<BattleParam.DropItem> drop_item_list = new List<BattleParam.DropItem>();
        var item_count = context.battle_main.battle_system_control.battle_result_controller.get_item.Count;
        for (int j = 0; j < item_count; ++j)
        {
            drop_item_list.Add(context.battle_main.battle_system_control.battle_result_controller.get_item[j]);
        }

        for (int j = 0; j < item_count; ++j)
        {
            GameSystem.instance.data_system.battle_data_system.battle_result.drop_item_list.Add(drop_item_list[j]);
        }
        

        //討伐記録
        questResultAPI.BattleNumber battle_number = new questResultAPI.BattleNumber();
        
        // Living and dead enemies are merged and then sorted by player_number, so the status list
        // follows player_number whether or not an enemy died.
        List<CharacterControl> enemy_list = new List<CharacterControl>();
        for (int j = 0; j < context.enemy_list.Count; ++j)
        {
            enemy_list.Add(context.enemy_list[j]);
        }
        for (int j = 0; j < context.dead_enemy_list.Count; ++j)
        {
            enemy_list.Add(context.dead_enemy_list[j]);
        }
        enemy_list.Sort(delegate(CharacterControl a, CharacterControl b) { return a.player_number - b.player_number; });
        for (int j = 0; j < enemy_list.Count; ++j)
        {
            // Knock-down codes, checked in this order: kizuna drive kill 2, suicide 3, other death
            // 1, alive 0. For example, an enemy flagged both kizuna_drive_dead and is_dead gets 2.
            int dead_type;
            if (enemy_list[j].CharaParam.kizuna_drive_dead)
            {
                dead_type = 2;
            }
            else if (enemy_list[j].CharaParam.suicide_dead)
            {
                dead_type = 3;
            }
            else if (enemy_list[j].CharaParam.is_dead)
            {
                dead_type = 1;
            }
            else
            {
                dead_type = 0;
            }
            battle_number.killEnemyStatus.Add(dead_type);
        }
        battle_result.enemy_knock_down_list.Add(battle_number);
    }

    /// <summary>
	/// チェイン数の合計
	/// </summary>
	public void AddChainResult()
	{
		total_chain_count++;
	}

	/// <summary>
	/// ドロップしたアイテムのレアリティの取得
	/// </summary>
	/// <returns>The rarity number.</returns>
	/// <param name="type">Rarity.</param>
	public int GetItemRarityNum(int type)
	{
		// Counts the dropped items whose first reality value equals type. Each item needs at least
		// one reality entry.
		int rarity_count = 0;
		for(int i = 0 ; i < get_item.Count; ++i)
        {
			if(type == get_item[i].reality[0])
				rarity_count += 1;
		}

		return rarity_count;
	}
}
