/*
 * Reports a finished speed run floor and fills the speed run result data from the reply and the
 * local battle result. It clears the in-battle and revenge backup flags and records the next
 * floor. It sums the run's points and adds them to run_point. For a NORMAL result, it also
 * rebuilds the per-floor item list and merges it into the run-wide list. is_success is false from
 * Request until Success reaches its end, so callers can tell whether the result data is complete.
 */
using UnityEngine;
using WebClient.API.quest;
using WebClient.Enum;
using WebClient.Struct;
using tm;
using tm.Extensions;

public class speedRunResultAPI : MenuAPIBase<speedRunResultResponse, WebClient.API.quest.speedRunResultAPI>
{
    public speedRunResultAPI()
    {
    }

    public void Request(string in_session_id, string in_mission_action, int result_status)
    {
        Initialize();
        // Reset before sending, so a true left from an earlier floor is not read while this
        // request is pending or when Success never runs.
        GameSystem.instance.data_system.speedrun_system.is_success = false;
        API_.Request(in_session_id, in_mission_action, result_status);
    }

    protected override void Success(speedRunResultResponse res)
    {
        base.Success(res);
        // The backup flags are cleared and saved before the result check, so they reset even when
        // result is 0.
        GameSystem.instance.backup_system.battle_backup_system_.SetInTheBattleFlag(BACKUP_SCENE.NONE);
        GameSystem.instance.backup_system.battle_backup_system_.SetIsSpeedrunRevenge(false);
        GameSystem.instance.backup_system.battle_backup_system_.SaveParam();

        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";

            Debug.Log(message.Red().Large());
        }

        var data_sys = GameSystem.instance.data_system;

        // 次の階層ID
        data_sys.quest_data_system.mission_id = res.next_floor;

        // 獲得経験値
        data_sys.speedrun_system.result_data.get_exp = res.exp;

        // 得た総経験値
        data_sys.speedrun_system.result_data.total_exp = res.total_exp;

        // ランクアップしたかどうか
        data_sys.speedrun_system.result_data.rank_up = res.rank_up;

        // 獲得ポイント
        data_sys.speedrun_system.result_data.get_point = res.point;

        // 階層結果の記録更新ボーナス
        data_sys.speedrun_system.result_data.speed_bonus = res.speed_bonus;
        data_sys.speedrun_system.result_data.chain_bonus = res.chain_bonus;
        data_sys.speedrun_system.result_data.damage_bonus = res.damage_bonus;

        // 画面に送る入力された項目
        data_sys.speedrun_system.result_data.total_player_turn_count = data_sys.battle_data_system.battle_result.total_player_turn_count;
        data_sys.speedrun_system.result_data.total_chain_count = data_sys.battle_data_system.battle_result.total_chain_count;
        data_sys.speedrun_system.result_data.total_player_attack_damage = data_sys.battle_data_system.battle_result.max_player_attack_damage;
        data_sys.speedrun_system.result_data.chain_strength_stone = data_sys.battle_data_system.battle_result.total_chain_strength_stone;
        data_sys.speedrun_system.result_data.chain_friend_point = data_sys.battle_data_system.battle_result.total_chain_friend_point;
        data_sys.speedrun_system.result_data.chain_speedrun_point = data_sys.battle_data_system.battle_result.total_chain_speedrun_point;

        // 獲得したポイントの算出
        data_sys.speedrun_system.result_data.all_speedrun_point = res.point;
        data_sys.speedrun_system.result_data.all_speedrun_point += data_sys.speedrun_system.result_data.speed_bonus;
        data_sys.speedrun_system.result_data.all_speedrun_point += data_sys.speedrun_system.result_data.chain_bonus;
        data_sys.speedrun_system.result_data.all_speedrun_point += data_sys.speedrun_system.result_data.damage_bonus;
        // chain_speedrun_point comes from the local battle result, not from the reply.
        data_sys.speedrun_system.result_data.all_speedrun_point += data_sys.speedrun_system.result_data.chain_speedrun_point;

        // 連鎖戦士ポイント加算
        data_sys.user_param.run_point += data_sys.speedrun_system.result_data.all_speedrun_point;

        // Other result types skip both item lists entirely, but their points still reach run_point
        // above.
        if (GameSystem.instance.data_system.speedrun_system.result_type_ == WebClient.Enum.SPEED_RUN_RESULT_TYPE.NORMAL)
        {
            // Cleared so that the per-floor list holds only this reply's items.
            data_sys.speedrun_system.get_item_data.Clear();

            GetItemData  info = new GetItemData();
            
            foreach (var _item in res.item_list)
            {
                info = new GetItemData();
                info.drop_id = _item.id;
                info.drop_cnt = _item.cnt;
                data_sys.speedrun_system.get_item_data.Add(info);
            }

            // A zero total adds no points entry, unlike the list built by returnSpeedrunAPI.
            if (data_sys.speedrun_system.result_data.all_speedrun_point != 0)
            {
                info = new GetItemData();
                info.drop_id = 71000002;
                info.drop_cnt = data_sys.speedrun_system.result_data.all_speedrun_point;
                data_sys.speedrun_system.get_item_data.Add(info);
            }

            // Entries with the same drop id are summed into the running list; new ids are added.
            // New ids are added as copies, so later additions do not change get_item_data.
            foreach (var _info in data_sys.speedrun_system.get_item_data)
            {
                // Example: if get_all_item_data holds id A with count 3 and this floor gives A 2
                // and B 1, then A becomes 5 and B is added with 1.
                var get_all = data_sys.speedrun_system.result_data.get_all_item_data.Find(_data => _data.drop_id == _info.drop_id);
                if (get_all == null) data_sys.speedrun_system.result_data.get_all_item_data.Add(new GetItemData { drop_id = _info.drop_id, drop_cnt = _info.drop_cnt });
                else data_sys.speedrun_system.result_data.get_all_item_data.Find(_data => _data.drop_id == _info.drop_id).drop_cnt += _info.drop_cnt;
            }
        }

        // Set only here, after every field above has been filled.
        data_sys.speedrun_system.is_success = true;
    }
}
