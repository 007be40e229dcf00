/*
 * Looks up another user by friend id, logging the id. The response goes to call_back_, which must
 * be set beforehand, before base success handling runs.
 */
using System;
using UnityEngine;

using tm;
using WebClient.API.user;

public class getUserInfoAPI : MenuAPIBase<getUserInfoResponse, WebClient.API.user.getUserInfoAPI>
{
	public Action<getUserInfoResponse> call_back_;

	public void Request(string friend_id)
	{
		Debug.Log("friend_id = " + friend_id);

		Initialize();
		API_.Request(session_id, friend_id);
	}
	
	// 成功したら処理を行う
	protected override void Success(getUserInfoResponse res)
	{
		call_back_(res);

		base.Success(res);
	}
}
