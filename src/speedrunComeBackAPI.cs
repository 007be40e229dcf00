/*
 * Sends the come-back request for the session. It adds the reply's point to the count of the user
 * item with kSpeedrunPointItemId, even when result is 0.
 */
using UnityEngine;
using WebClient.API.quest;
using tm;
using tm.Extensions;

public class speedrunComeBackAPI : MenuAPIBase<questSpeedrunComeBackResponse, questSpeedrunComeBackAPI>
{
    public speedrunComeBackAPI() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id);
    }

    protected override void Success(questSpeedrunComeBackResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            string message = string.Empty;
            message += "データにエラーがありそうです\n";
            message += res.result + "\n";

            Debug.Log(message.Red().Large());
        }
        
        // プレゼントポイント配布
        UserParam user_param = GameSystem.instance.data_system.user_param;
        user_param.get_item_data(CommonCostUI.CostKindUtility.kSpeedrunPointItemId).item_count += res.point;
    }
}
