/*
 * Sends a recovery item purchase for the item id set through sale_item_id, with a fixed 1 as the
 * third request argument. A result of 0 is only logged.
 */
using UnityEngine;
using WebClient.API.shop;
using tm;

public class recoverItemAPI : MenuAPIBase<recoverItemResponse, WebClient.API.shop.recoverItemAPI>
{
    /// <summary>
    /// Stays 0 unless sale_item_id is set before Request.
    /// </summary>
    int sale_item_id_ = 0;

    public int sale_item_id
    {
        set { sale_item_id_ = value; }
        get { return sale_item_id_; }
    }

    public recoverItemAPI() { }

    public void Request()
    {
        Initialize();
        API_.Request(session_id, sale_item_id_, 1);
    }

    protected override void Success(recoverItemResponse res)
    {
        base.Success(res);
        if (res.result == 0)     // 報酬付与などのミスがあったらリトライ
        {
            Debug.Log("データにエラーがありそうです");
        }
    }
}
