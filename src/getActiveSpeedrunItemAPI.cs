/*
 * Fetches the remaining speedrun campaign items. It keeps the returned list both in the shared
 * speedrun system and on this instance for the caller to read.
 */
using System.Collections.Generic;
using WebClient.API.quest;
using WebClient.Struct;

//-----------------------------------
/// <summary>
/// スピードラン：好きな道順だるまの　から残っているキャンペーンアイテム一覧を取得してくる
/// </summary>
//-----------------------------------
public class getActiveSpeedrunItemAPI : MenuAPIBase<getActiveSpeedrunItemResponse, WebClient.API.quest.getActiveSpeedrunItemAPI>
{

	/// <summary>
	/// Stays empty until a successful reply replaces it with res.items.
	/// </summary>
	private	List<SpeedrunActiveItem> active_item_ = new List<SpeedrunActiveItem>();
	public List<SpeedrunActiveItem> active_item { get { return active_item_; } }

	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		Initialize();

		API_.Request( session_id );
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(getActiveSpeedrunItemResponse res)
	{
		//common処理
		base.Success( res );
		// A result of 0 only logs a warning; the items below are still stored.
		if( res.result == 0 )
		{
			UnityEngine.Debug.Log("データにエラーがありそうです");
		}

		//追加--------------
		GameSystem.instance.data_system.speedrun_system.speedrun_active_item_ = res.items;
		// This is the same list object given to speedrun_system, so changes made through either
		// are seen by both.
		active_item_ = res.items;
	}
}
