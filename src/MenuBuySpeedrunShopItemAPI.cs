/*
 * Menu state that buys the speedrun shop item currently selected, showing the loading indicator
 * while the request runs. On success it stores the response and error and registers this object on
 * the speedrun system before moving to "Success". A failure clears that registration and moves to
 * "Failure", and a timeout queues the same job again.
 */
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.quest;

public class MenuBuySpeedrunShopItemAPI : MenuPrefabBase
{
	public buySpeedrunShopItemResponse Response { get; private set; }
	public ErrorClass Error { get; private set; }

	/// <summary>
	/// OnEnable also runs before the first Start, so this flag keeps the request from being sent
	/// twice on first activation.
	/// </summary>
	bool is_start;

	protected void Start()
	{
		is_start = true;
		GameSystem.instance.loading.play();
		Begin();
	}

	protected void OnEnable()
	{
		if(is_start)
		{
			GameSystem.instance.loading.play();
			Begin();
		}
	}

	private void Begin()
	{
		// When the API manager reports IsConnect, all its tasks are killed and the state moves to
		// "Failure" without sending a request.
		if (GameSystem.instance.api_manager.IsConnect())
		{
			GameSystem.instance.api_manager.killAllTask();
			GameSystem.instance.loading.end();
			NextState("Failure");
			return;
		}

		string session_id = GameSystem.instance.data_system.user_param.session_id;
		int item_id = GameSystem.instance.data_system.speedrun_system.select_item_id;

		var api = new buySpeedrunShopItem(new buySpeedrunShopItemRequest(session_id, item_id), Success, Failure,
			TimeOut);
		GameSystem.instance.api_manager.AddOrder(api.GetJobParam);
		GameSystem.instance.api_manager.begin();
	}

	private void Success(buySpeedrunShopItemResponse res, ErrorClass error)
	{
		Response = res;
		Error = error;

		GameSystem.instance.data_system.speedrun_system.menuBuySpeedrunShopItemAPI = this;

		GameSystem.instance.loading.end();
		NextState("Success");
	}

	private void Failure(HttpJobParam api)
	{
		GameSystem.instance.data_system.speedrun_system.menuBuySpeedrunShopItemAPI = null;

		GameSystem.instance.loading.end();
		NextState("Failure");
	}

	private void TimeOut(HttpJobParam api)
	{
		GameSystem.instance.data_system.speedrun_system.menuBuySpeedrunShopItemAPI = null;

		GameSystem.instance.loading.end();
		GameSystem.instance.api_manager.AddOrder(api);
		GameSystem.instance.api_manager.begin();
	}
}
