/*
 * Retires an interrupted speedrun. A retire request is sent with the session id and 0. Once it
 * ends, the battle backup is reset to no scene and no revenge and saved, and the state advances.
 * Start sends the request and the WaitEndAPI coroutine polls it each frame.
 */
using UnityEngine;
using System.Collections;

public class HomeRetireBackSpeedrun : MenuPrefabBase {

    speedrunRetireAPI retire_api_ = new speedrunRetireAPI();

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeRetireBackSpeedrun() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {
        retire_api_.Request(GameSystem.instance.data_system.user_param.session_id, 0);
        StartCoroutine(WaitEndAPI());
	}

    //==========================================================================
	// API終了待ち
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
    IEnumerator WaitEndAPI()
    {
        //API終了待ち
        while (true)
        {
            if (retire_api_.is_end)
            {
                break;
            }
            yield return null;
        }

        // Both flags are changed before SaveParam, so the saved backup holds NONE and no revenge.
        // These are the two values HomeGetReturnSpeedrunData reads to pick where to resume.
        GameSystem.instance.backup_system.battle_backup_system_.SetInTheBattleFlag(BACKUP_SCENE.NONE);
        GameSystem.instance.backup_system.battle_backup_system_.SetIsSpeedrunRevenge(false);

        GameSystem.instance.backup_system.battle_backup_system_.SaveParam();
        
        // The next state is entered only after the backup has been saved.
        NextState();
    }
}
