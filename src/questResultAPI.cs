/*
 * Sends a finished quest's result to the server and copies the reply into the quest result data.
 * Success first clears and saves the in-battle backup flag, then logs when result is 0 but still
 * copies every field. The drop list is rebuilt from scratch. Content open status is replaced only
 * when the server sends a non-empty list. MissionAction and BattleNumber are plain holders of
 * per-battle counts.
 */
using System.Collections.Generic;
using UnityEngine;
using WebClient.API.quest;
using WebClient.Enum;
using WebClient.Struct;
using tm;
using tm.Extensions;
using System;

public class questResultAPI : MenuAPIBase<questResultResponse, WebClient.API.quest.questResultAPI>
{
    public questResultAPI() { }

    public void Request(string in_session_id, string in_mission_action, int in_resultStatus)
    {
        Initialize();
        API_.Request(in_session_id, in_mission_action, in_resultStatus);
    }

    protected override void Success(questResultResponse res)
    {
        base.Success(res);
        // The backup flag is cleared and saved before anything else, so it is reset even when
        // result is 0.
        GameSystem.instance.backup_system.battle_backup_system_.SetInTheBattleFlag(BACKUP_SCENE.NONE);
        GameSystem.instance.backup_system.battle_backup_system_.SaveParam();
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";

            Debug.Log(message.Red().Large());
        }

        QuestDataSystem quest_data_system = GameSystem.instance.data_system.quest_data_system;

        // クエスト結果画面に送る素材を初期化
        quest_data_system.result_data.drop.Clear();
        // Reset here because the loop below can only set it to true; one piece drop among many is
        // enough to make it true.
        quest_data_system.result_data.is_piece = false;

        // ドロップしたアイテム
        foreach (GetItemData item in res.drop)
        {
            QuestDataSystem.ItemData get_it = new QuestDataSystem.ItemData();
            get_it.drop_id = item.drop_id;
            get_it.drop_cnt = item.drop_cnt;
            get_it.is_new = item.is_new;
            get_it.rarity = item.rarity;

            // Example: with drops A and B where only B is flagged by GetPieceFlag, is_piece ends
            // up true.
            if (Utility.GetPieceFlag(item.drop_id) == true)
                quest_data_system.result_data.is_piece = true;

            quest_data_system.result_data.drop.Add(get_it);
        }

        // 取得した経験値
        quest_data_system.result_data.exp = res.exp;

        // ランクアップしたかどうか
        quest_data_system.result_data.rank_up = res.rank_up;

        // 得たゴールド
        quest_data_system.result_data.gold = res.gold;

        // 得た総経験値
        quest_data_system.result_data.total_exp = res.total_exp;

        // 得た素材
        quest_data_system.result_data.material = res.material;

        // ノーデスボーナス
        quest_data_system.result_data.nodeath_reward = res.nodeath_reward;

        // コンテンツ開放状況を更新
        UserParam user_param = GameSystem.instance.data_system.user_param;
        // An empty open_list keeps the existing content_open_status. A non-empty one replaces it
        // wholesale, so the list ends up equal to open_list, in the same order.
        if (res.open_list.Count != 0)
        {
            user_param.content_open_status.Clear();

            foreach (int flag in res.open_list)
            {
                user_param.content_open_status.Add(flag);
            }
        }
    }

    public class MissionAction
    {
        public int total_damage;
        public int total_over_kill_damage;
        public int max_damage;
        public int total_hit;
        public int max_hit;
        public int total_kizuna_drive_count;
        public int total_chain_count;
        public int action_turn;
        public int wait_time;
        public int player_dead;
        public int roulette_count;
        /// <summary>HHR付与抽選数</summary>
        public int roulette_power_up_stone;
        /// <summary>フレンドポイント付与抽選数</summary>
        public int roulette_friend_point;
        /// <summary>スピードラン配布抽選数</summary>
        public int roulette_speedrun_point;
        public int mission_result;

        public List<BattleNumber> enemy_kill_List = new List<BattleNumber>();
    }

    /// <summary>
    /// Serializable lets Unity's serializer handle instances of this class.
    /// </summary>
    [System.Serializable]
    public class BattleNumber
    {
        public List<int> killEnemyStatus = new List<int>();
    }
}
