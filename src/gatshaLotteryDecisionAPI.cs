//-----------------------------------------
//	お試しガチャ:抽選処理のみを行い、当たりキャラ、結果を返します
/// <summary>
/// お試しガチャ:抽選処理のみを行い、当たりキャラ、結果を返します
/// </summary>
//-----------------------------------------
using UnityEngine;
using WebClient.API.gatsha;

/// <summary>
/// Sends a schedule id and a draw count, logs a line on success and passes the result to
/// ConvOldGachaLotteryData.
/// </summary>
public class gatshaLotteryDecisionAPI : MenuAPIBase<lotteryDecisionResponse, lotteryDecisionAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request( int gatsha_schedule_id, int lot_count )
	{
		// Base setup runs before every send.
		Initialize();

		// Arguments go out in the same order Request receives them: session, schedule id, then
		// draw count.
		API_.Request( session_id ,gatsha_schedule_id, lot_count );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(lotteryDecisionResponse res)
	{
		//common処理
		base.Success( res );
		//追加-------------------------
		Debug.Log("lottery Success");
        // Runs after the base success handling and the log line.
        GameSystem.instance.data_system.gacha_system.ConvOldGachaLotteryData(res);
    }
}
