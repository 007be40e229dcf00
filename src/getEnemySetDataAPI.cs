/*
 * Fetches enemy sets for the ids in id_list and keeps the returned list for the caller.
 */
using System.Collections.Generic;
using WebClient.API.quest;

public class getEnemySetDataAPI : MenuAPIBase<getSetDataResponse, getSetDataAPI>
{
	string	id_list_ = string.Empty;
	/// <summary>
	/// Must be set before Request; its text is sent as is.
	/// </summary>
	public string id_list { get { return id_list_;}set {id_list_ = value;}}

	List< WebClient.Struct.EnemySetData > enemy_set_data_ = new List<WebClient.Struct.EnemySetData>();
	public List< WebClient.Struct.EnemySetData > enemy_set_data { get { return enemy_set_data_; } }

	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		// With an empty id list nothing is sent, and Initialize is not called either.
		if( id_list_ != string.Empty )
		{
			Initialize();

			API_.Request( session_id , id_list_ );
		}
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success( getSetDataResponse res )
	{
		//common処理
		base.Success( res );
		// A result of 0 only logs; set_list still replaces the previous list.
		if (res.result == 0)
		{
			UnityEngine.Debug.Log("データにエラーがありそうです");
		}
		//追加--------------
		enemy_set_data_ = res.set_list;
	}
}
