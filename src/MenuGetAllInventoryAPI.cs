/*
 * Menu state that requests the full inventory and polls once per frame until the request ends. It
 * then moves to "Success" or "Failure" according to the request's error flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGetAllInventoryAPI : MenuPrefabBase
{
    getAllInventoryAPI getAllInventoryAPI_ = new getAllInventoryAPI();

    void Start()
    {
        StartCoroutine(GetAllInventoryCoroutine());
    }

    public void Request()
    {
        // API通信開始
        getAllInventoryAPI_.Request();
    }

    private IEnumerator GetAllInventoryCoroutine()
    {
        Request();

        // 結果がくるまで待つ
        while (true)
        {
            if (getAllInventoryAPI_.is_end == true)
            {
                break;
            }

            yield return null;
        }

        // One more frame passes after the request ends before the state changes.
        yield return null;

        // 正常に通信が行われた
        if (!getAllInventoryAPI_.is_error)
        {
            NextState("Success");
        }
        // おかしくなった
        else
        {
            NextState("Failure");
        }
    }
}
