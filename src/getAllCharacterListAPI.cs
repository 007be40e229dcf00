/*
 * Fetches the character list, rebuilds the saved character records from it, then persists them.
 */
using WebClient.API.character;

public class getAllCharacterListAPI : MenuAPIBase<getCharacterListResponse, getCharacterListAPI>
{
    //-----------------------------------
    //リクエスト
    //-----------------------------------
    public void Request()
    {
        Initialize();

        // The second argument is always the string "0" here.
        API_.Request(session_id, "0");
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    override protected void Success(getCharacterListResponse res)
    {
        //common処理
        base.Success(res);

        //集めたキャラの記録
        UserParam user_param = GameSystem.instance.data_system.user_param;
        // Cleared first, so the saved list mirrors the reply instead of growing across calls.
        user_param.character_param.Clear();
        foreach (WebClient.Struct.CharacterListData data in  res.character_data)
        {
            UserCharacterParam character_param = new UserCharacterParam();
            character_param.character_id = data.master_id;
            // The server's intimacy is kept as feeling_point; only this and the id are set.
            character_param.feeling_point =data.intimacy;
            user_param.character_param.Add(character_param);
        }
        // Saves once, after the whole list is rebuilt.
        GameSystem.instance.data_system.SaveParam();
    }
}
