/*
 * Menu state that requests the boost list with type 0 and polls each frame until the request
 * reports its end. It then moves to "Success" or "Failure" according to the request's error flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGetBoostListAPI : MenuPrefabBase
{
    getBoostListAPI getBoostListAPI = new getBoostListAPI();

    void Start()
    {
        // Set before the coroutine starts, since Request is sent on the coroutine's first step.
        getBoostListAPI.type = 0;  //0:招待 1:素材 2:ハッスル報酬

        StartCoroutine(GetOpenMissionCoroutine());
    }

    //--------------------------------------------------
    // ブーストリストを取得するリクエスト
    //--------------------------------------------------
    public void Request()
    {
        // API通信開始
        getBoostListAPI.Request();
    }
    //--------------------------------------------------

    //--------------------------------------------------
    // ブーストリストのリクエストを受け取る関数
    //--------------------------------------------------
    private IEnumerator GetOpenMissionCoroutine()
    {
        Request();

        // 結果がくるまで待つ
        while (true)
        {
            if (getBoostListAPI.is_end == true)
            {
                break;
            }

            yield return null;
        }

        // 正常に通信が行われた
        if (!getBoostListAPI.is_error)
        {
            NextState("Success");
        }
        // おかしくなった
        else
        {
            NextState("Failure");
        }

        // Reached after NextState has been called, so the coroutine ends one frame later.
        yield return null;
    }
    //--------------------------------------------------
}
