/*
 * Sends a retire request with a result status for a speed run. On reply, it clears and saves the
 * in-battle and revenge backup flags before logging an error message when result is 0; it sets no
 * other data itself.
 */
using UnityEngine;
using WebClient.API.quest;
using WebClient.Enum;
using tm;
using tm.Extensions;

public class speedrunRetireAPI : MenuAPIBase<speedrunRetireResponse, WebClient.API.quest.speedrunRetireAPI>
{
    public speedrunRetireAPI()
    {
    }

    public void Request(string in_session_id, int result_status)
    {
        Initialize();
        API_.Request(session_id, result_status);
    }

    protected override void Success(speedrunRetireResponse res)
    {
        base.Success(res);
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
    }
}
