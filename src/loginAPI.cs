/*
 * Logs in with auth_id and app_version, which callers set beforehand, plus the stored uuid and the
 * device's OS version and model. On success it stores the encryption key and session id and saves
 * parameters. It then sets the tutorial flag and mission return value and marks the game as having
 * a session.
 */
using UnityEngine;

using tm;
using WebClient.API.user;
using WebClient.Struct;

public class loginAPI : MenuAPIBase<loginResponse, WebClient.API.user.loginAPI>
{
	private string auth_id_ = string.Empty;
	private string app_version_ = string.Empty;

	public string auth_id
	{
		get { return auth_id_; }
		set { auth_id_ = value; }
	}
	public string app_version
	{
		get { return app_version_; }
		set { app_version_ = value; }
	}

	public void Request()
	{
		Initialize();
		
		GameSystem game_system = GameSystem.instance;
		DataSystem data_system = game_system.data_system;

		string uuid = string.Empty;
		int os_id = 0;
		string os_version = string.Empty;
		string device = string.Empty;

		uuid = data_system.user_param.uuid;
		os_version = SystemInfo.operatingSystem;
		// The OS id is fixed at 1 here, whatever platform runs the code.
		os_id = 1;
		device = SystemInfo.deviceModel;
		API_.Request(auth_id_, app_version_, uuid, os_id, os_version, device);
	}

	// 成功したら処理を行う
	protected override void Success(loginResponse res)
	{
		base.Success(res);

		GameSystem.instance.data_system.user_param.api_key = res.encryption_key;
		
		GameSystem game_system = GameSystem.instance;
		DataSystem data_system = game_system.data_system;
		data_system.user_param.session_id = res.session_id;
		data_system.SaveParam();
		
		// is_tutorial is cast straight to the enum, so the server's integer values must match
		// GameDefine.TUTORIAL_FLAG.
		game_system.tutorial_system.newbie_tutorial_flag = (GameDefine.TUTORIAL_FLAG)res.is_tutorial;

		game_system.has_session = true;

		game_system.data_system.data_param.return_mission_ = res.is_mission;
	}
}
