//-------------------------------------------------
//	お試しガチャ:抽選処理のみを行い、当たりキャラ、結果を返します
/// <summary>
/// お試しガチャ:抽選処理のみを行い、当たりキャラ、結果を返します
/// </summary>
//-------------------------------------------------
using UnityEngine;
using WebClient.API.tutorial;

/// <summary>
/// Runs the tutorial trial draw and applies its result through ConvOldGachaLotteryData. It then
/// moves the newbie tutorial flag one step on.
/// </summary>
public class tutorialGatshaLotteryDecisionAPI : MenuAPIBase<gatshaLotteryResponse, gatshaLotteryAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		Initialize();

		// Only the session id is sent; the tutorial draw takes no schedule id or count.
		API_.Request( session_id );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(gatshaLotteryResponse res)
	{
		//common処理
		base.Success( res );
		//追加-------------------------
		Debug.Log("lottery Success");

        GameSystem.instance.data_system.gacha_system.ConvOldGachaLotteryData(res);

		var tutorial = GameSystem.instance.tutorial_system;
		// Steps the enum by its numeric value, so a flag with value 3 becomes 4. This happens only
		// on success, after the draw result is applied.
		tutorial.newbie_tutorial_flag = (GameDefine.TUTORIAL_FLAG)( (int)tutorial.newbie_tutorial_flag + 1 );
	}
}
