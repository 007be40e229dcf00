/*
 * Fetches the gacha list through getListAPI with only the session id. On success the reply and the
 * base's recieved_time go to ConvOldGachaData, rather than to the ConvGachaData that
 * gatshaGetLotteryListAPI uses.
 */
using WebClient.API.gatsha;

//-------------------------------------------------
//	ガチャ:ラインナップの情報のリストを取得するAPI
/// <summary>
/// ガチャ:ラインナップの情報のリストを取得するAPI
/// </summary>
//-------------------------------------------------
public class gatshaListAPI : MenuAPIBase<getListResponse, getListAPI>
{
    //-----------------------------------
    //リクエスト
    //-----------------------------------
    public void Request()
    {
        // Base setup precedes the request on each call.
        Initialize();

        API_.Request(session_id);
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    override protected void Success(getListResponse res)
    {
        //common処理
        base.Success(res);
        //追加-------------------------
        GameSystem.instance.data_system.gacha_system.ConvOldGachaData(res, recieved_time);
    }
}
