/*
 * Exchanges an access token for an auth id without using a session id. On success the new auth id
 * is saved to persistent parameters.
 */
using UnityEngine;

using tm;
using WebClient.API.user;
using WebClient.Struct;

public class inheritAPI : MenuAPIBase<inheritResponse, WebClient.API.user.inheritAPI>
{
	// 合鍵認証処理
	public void Request(string in_access_token)
	{
		Initialize();
        API_.Request(in_access_token);
	}

	// 成功したら処理を行う
	protected override void Success(inheritResponse res)
	{
		base.Success(res);
		
        DataSystem data_system = GameSystem.instance.data_system;

        data_system.user_param.auth_id = res.auth_id;
		
        data_system.SaveParam();
    }
}
