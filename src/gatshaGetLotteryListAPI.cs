//-----------------------------------------------------
//	ガチャ:	ガチャ情報一覧を取得する
/// <summary>
/// ガチャ:	ガチャ情報一覧を取得する
/// </summary>
//-----------------------------------------------------
using WebClient.API.gatsha;

/// <summary>
/// Fetches the gacha list with only the session id and passes the reply, plus the time it was
/// received, to the gacha system's ConvGachaData.
/// </summary>
public class gatshaGetLotteryListAPI : MenuAPIBase<getLotteryListResponse, getLotteryListAPI>
{
	public void Request()
	{
		// Base setup comes before the send on every call.
		Initialize();

		// The session id is the only parameter.
		API_.Request( session_id );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(getLotteryListResponse res)
	{
		//common処理
		base.Success( res );
		//追加-------------------------
        GameSystem.instance.data_system.gacha_system.ConvGachaData(res, recieved_time);
	}
}
