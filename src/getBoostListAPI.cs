/*
 * Fetches boost data of the chosen type and stores it in the mission system.
 */
using WebClient.API.boost;
using WebClient.Struct;

public class getBoostListAPI : MenuAPIBase<getListResponse, getListAPI>
{
    //-----------------------------------
    //リクエスト
    //-----------------------------------
    private int type_ = 0;

    public int type
    {
        get { return type_; }
        set { type_ = value; }
    }

    public void Request()
    {
        Initialize();

        API_.Request(session_id, type_);
    }
    //-----------------------------------
    // 返答を受けた
    //-----------------------------------
    override protected void Success(getListResponse res)
    {
        //common処理
        base.Success(res);
        // A result of 0 only logs; res.data is stored anyway.
        if (res.result == 0)
        {
            UnityEngine.Debug.Log("データにエラーがありそうです");
        }
        //追加--------------
        GameSystem.instance.data_system.mission_system.boost_data = res.data;
    }
}
