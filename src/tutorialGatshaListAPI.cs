//-------------------------------------------------
//	チュートリアル:ガチャページをめくり始める前に情報を落とす
/// <summary>
/// チュートリアル:ガチャページをめくり始める前に情報を落とす
/// </summary>
//-------------------------------------------------
using UnityEngine;
using WebClient.API.tutorial;

/// <summary>
/// Tutorial version of the gacha list fetch. Its reply goes through ConvOldGachaData with the
/// base's recieved_time, the same path gatshaListAPI uses.
/// </summary>
public class tutorialGatshaListAPI : MenuAPIBase<gatshaListResponse, WebClient.API.tutorial.gatshaListAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		// Base setup runs before the send.
		Initialize();

		API_.Request( session_id);
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(gatshaListResponse res)
	{
		//common処理
		base.Success( res );
		//追加-------------------------
		Debug.Log("lottery Success");

        // Runs after the base success handling and the log line.
        GameSystem.instance.data_system.gacha_system.ConvOldGachaData(res, recieved_time);
	}
}
