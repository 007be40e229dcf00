//------------------------------------------------
//	ガチャ:	ガチャ抽選APIプルガチャ確定API
/// <summary>
/// ガチャ:	ガチャ抽選APIプルガチャ確定API
/// </summary>
//------------------------------------------------
using WebClient.API.gatsha;

/// <summary>
/// Confirms a gacha pull and applies the returned result through ConvGachaLotteryData.
/// </summary>
public class gatshaPullAPI : MenuAPIBase<pullResponse, pullAPI>
{
	/// <summary>
	/// Callers pass lot_count before price_id, which differs from the order of the call below.
	/// </summary>
	public void Request(	int lottery_id, int lot_count ,  int price_id )
	{
		Initialize();

		// price_id is sent before lot_count, the reverse of this method's parameters, so changing
		// either order without the other mixes the two values up.
		API_.Request( session_id ,lottery_id , price_id, lot_count );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(pullResponse res)
	{
		//common処理
		base.Success( res );
		//追加-------------------------
		//ガチャ結果反映
		GameSystem.instance.data_system.gacha_system.ConvGachaLotteryData(res);
	}
}
