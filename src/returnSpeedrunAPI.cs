/*
 * Fetches the state of a speed run and restores the resume floor and floor points into the speed
 * run system. It then appends the reply's items, plus one points entry, to the run's collected
 * item list.
 */
using UnityEngine;
using WebClient.API.quest;
using tm;
using WebClient.Struct;

public class returnSpeedrunAPI : MenuAPIBase<returnSpeedrunResponse, WebClient.API.quest.returnSpeedrunAPI>
{
    private returnSpeedrunResponse data_ = new returnSpeedrunResponse();

    public returnSpeedrunResponse data
    {
        set { data_ = value; }
        get { return data_; }
    }

    public returnSpeedrunAPI() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id);
    }

    protected override void Success(returnSpeedrunResponse res)
    {
        var speedrun_system = GameSystem.instance.data_system.speedrun_system;
        base.Success(res);
        if (res.result == 0) Debug.Log("データにエラーがありそうです");

        speedrun_system.floor_data.floorData = res.resume_floor;
        speedrun_system.floor_data.point = res.floor_point;

        data_ = res;
        GetItemData _add_item = new GetItemData();
        // Items are appended without clearing first, so entries already in get_all_item_data stay
        // and the same drop id can appear twice.
        foreach (ItemInfo _info in res.item_list)
        {
            _add_item = new GetItemData();
            _add_item.drop_id = _info.id;
            _add_item.drop_cnt = _info.cnt;
            speedrun_system.result_data.get_all_item_data.Add(_add_item);
        }

        // ポイントは別でプレゼントにいれる
        _add_item = new GetItemData();
        _add_item.drop_id = 71000002;
        // This entry is added even when res.point is 0.
        _add_item.drop_cnt = res.point;
        speedrun_system.result_data.get_all_item_data.Add(_add_item);
    }
}
