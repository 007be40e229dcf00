//-------------------------------------------------
//	ガチャ:ラインナップの情報のリストを取得するAPI
/// <summary>
/// ガチャ:ラインナップの情報のリストを取得するAPI
/// </summary>
//-------------------------------------------------
using WebClient.API.gatsha;

/// <summary>
/// Sends the same request shape as gatshaGetLineupAPI but uses lineupAPI and lineupResponse. Its
/// reply goes to ConvOldGachaLineupData instead of ConvGachaLineupData.
/// </summary>
public class gatshaLineupAPI : MenuAPIBase<lineupResponse, lineupAPI>
{
    //-----------------------------------
    //リクエスト
    //-----------------------------------
    public void Request(int lottery_id)
    {
        // Base setup runs first on each call.
        Initialize();

        API_.Request(session_id, lottery_id);
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    override protected void Success(lineupResponse res)
    {
        //common処理
        base.Success(res);
        
        // The conversion runs only after the base success handling has seen the response.
        GameSystem.instance.data_system.gacha_system.ConvOldGachaLineupData(res);
    }
}
