/*
 * Fetches speedrun areas and stores the list, the top banner name and the free flag in the
 * speedrun system. It also keeps the list on this instance.
 */
using System.Collections.Generic;
using WebClient.API.speedrun;
using WebClient.Struct;

//-----------------------------------
//必要なエリアの一覧を取得する
//-----------------------------------
public class getAreaAPI : MenuAPIBase<getAreaResponse, WebClient.API.speedrun.getAreaAPI>
{

	private List<AreaData> area_data_ = new List<AreaData>();
	/// <summary>
	/// Stays empty until a successful reply arrives.
	/// </summary>
	public List<AreaData> area_data { get { return area_data_; } }

	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		Initialize();

		API_.Request( session_id);
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(getAreaResponse res)
	{
		//common処理
		base.Success(res);
		// An empty list only logs; it is still stored below.
		if (res.area_list.Count == 0)
		{
			UnityEngine.Debug.Log("データにエラーがありそうです");
		}
        //追加
		var speedrun_data = GameSystem.instance.data_system.speedrun_system;
        speedrun_data.area_data_list = res.area_list;
        speedrun_data.speedrun_top_banner_name = res.banner;
        // The reply's free_flag goes into the field named flee_flag.
        speedrun_data.flee_flag = res.free_flag;
		// This is the same list object as speedrun_data.area_data_list.
		area_data_ = res.area_list;
	}
}
