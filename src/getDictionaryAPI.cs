/*
 * Fetches dictionary master data and hands it to the dictionary data system.
 */
using WebClient.API.master;

/// <summary>
/// ダイヤリー：図鑑主情報
/// </summary>
public class getDictionaryAPI : MenuAPIBase<getDictionaryResponse, WebClient.API.master.getDictionaryAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		Initialize();

		// No session id is sent.
		API_.Request();
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success( getDictionaryResponse res )
	{
		//common処理
		base.Success( res );

        var dictionary_data_system = GameSystem.instance.data_system.dictionary_data_system;
        dictionary_data_system.SetDictionary(res);
        // Saves only after SetDictionary has applied the new reply.
        dictionary_data_system.SaveDictionary();
    }
}
