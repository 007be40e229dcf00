/*
 * Asks the server which URLs to use for this app version and points the client at them. On success
 * it copies the game, resource and aterm URLs and the review flag into DataSystem. It also sets
 * WebConfig.SERVER_PATH to the game URL, so later requests go there. On communication failure it
 * shows a popup and retries once the popup has finished closing.
 */
using UnityEngine;



using WebClient;
using WebClient.API.system;

public class getGameVersionAPI : MenuAPIBase<getGameVersionResponse, WebClient.API.system.getGameVersionAPI>
{
	private string app_version_ = string.Empty;	// アプリバージョン

	public string app_version
	{
		get { return app_version_; }
		set { app_version_ = value; }
	}

	public void Request()
	{
		Initialize();
		API_.Request(app_version_);
	}

	/// 成功したら処理を行う
	protected override void Success(getGameVersionResponse res)
	{
		base.Success(res);
		DataSystem data_system = GameSystem.instance.data_system;
		data_system.game_url = res.game_url;
		data_system.resource_url = res.resource_url;
		data_system.aterm_url = res.aterm_url;
		data_system.is_review = res.is_review;

		WebConfig.SERVER_PATH = data_system.game_url;
	}

	/// 通信に失敗したら呼ぶ
	protected override void CommunicationFailedReaction()
	{
		PopupSystem popup_system = GameSystem.instance.popup_system;

		// もう1度センターに接続
		PopupParam popup_param = new PopupParam();
		popup_param.header_fixed_text_ = "通信に失敗しました";
		popup_param.popup_mode_ = PopupMode.Normal;
		// The message depends on whether the device reports no network at all or some other
		// failure.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			popup_param.popup_fixed_text_ = "ネットワークに接続できませんでした。\n"
					+ "通信設定を確認してください。\n"
					+ "OKを押すと通信をリトライします。";
		}
		else
		{
			popup_param.popup_fixed_text_ = "通信環境を確認してください。\n"
		                + "OKを押すと通信をリトライします。";
		}
		// ボタンを押したら閉じるだけ
		popup_param.ok_call_back_ = popup_system.Close;
		// ウィンドウが閉じ終わったらリトライ
		popup_param.end_animation_call_back_ = RetryAPI;
		popup_system.param_ = popup_param;
		popup_system.OpenWindow();
	}
}
