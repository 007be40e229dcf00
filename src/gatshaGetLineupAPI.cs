//-------------------------------------------------
//	ガチャ:ラインナップの情報のリストを取得するAPI
/// <summary>
/// ガチャ:ラインナップの情報のリストを取得するAPI
/// </summary>
//-------------------------------------------------
using WebClient.API.gatsha;

/// <summary>
/// Sends the lottery id with the session id and hands the lineup reply to the gacha system.
/// </summary>
public class gatshaGetLineupAPI : MenuAPIBase<getLineUpResponse, getLineUpAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request(int lottery_id)
	{
		// Base setup runs first on every call, before the request goes out.
		Initialize();

		API_.Request( session_id ,lottery_id );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(getLineUpResponse res)
	{
		//common処理
		base.Success( res );

        // Runs only after the base success handling; ConvGachaLineupData receives the whole
        // response.
        GameSystem.instance.data_system.gacha_system.ConvGachaLineupData(res);
	}
}
