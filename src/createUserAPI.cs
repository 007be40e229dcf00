/*
 * Creates a user from the uuid property and a chosen name. On success it saves the returned name,
 * friend id, auth id and session id, starts the newbie tutorial and sets has_session.
 */
using WebClient.API.user;
using UnityEngine;

public class createUserAPI : MenuAPIBase<WebClient.API.user.createUserResponse, WebClient.API.user.createUserAPI>
{
	string uuid_ = string.Empty;
	public string uuid { get { return this.uuid_; } set { this.uuid_ = value; } }

	override protected void Success(WebClient.API.user.createUserResponse res)
	{
		base.Success(res);
		var data = GameSystem.instance.data_system;
		data.user_param.user_name = res.user_data.user_info.name;
		data.user_param.friend_id = res.user_data.user_info.friend_id;
		data.user_param.auth_id = res.auth_id;
		data.user_param.session_id = res.session_id;
		data.SaveParam();
		var tutorial = GameSystem.instance.tutorial_system;
		tutorial.newbie_tutorial_flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START;
		GameSystem.instance.has_session = true;
	}
	public void Request(string user_name)
	{
		string platform = SystemInfo.deviceModel;
		Initialize();
		// The uuid property is read here, so it must be set before Request; the device's operating
		// system and model are sent with it.
		this.API_.Request(this.uuid_, user_name, 1, SystemInfo.operatingSystem, platform);
	}
}
