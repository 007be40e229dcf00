/*
 * Sends a quest result for a retired mission, using the user's session id, an empty string and 0.
 * It then waits for the request to finish and moves to the next state. The request is sent in
 * Start before the coroutine begins polling its is_end flag each frame.
 */
using UnityEngine;
using System.Collections;

public class HomeRetireBackMission : MenuPrefabBase {

    questResultAPI result_api_ = new questResultAPI();

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeRetireBackMission() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {
        string session_id = GameSystem.instance.data_system.user_param.session_id;
        // The session id is read at send time from the shared user parameters.
        result_api_.Request(session_id,string.Empty,0);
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
            if (result_api_.is_end)
            {
                break;
            }
            yield return null;
        }

        // Moves on once is_end is set; the response data is not read here.
        NextState();
    }
}
