/*
 * Fetches the shop product list through api_manager's job queue with callbacks instead of polling.
 * Success stores the response and error and registers this component on speedrun_system; Failure
 * clears that registration; TimeOut clears it and queues the same job again.
 */
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.shop;

public class MenuGetProductListAPI : MenuPrefabBase
{
	/// <summary>
	/// Set in Start. OnEnable runs before Start on first activation, so this flag keeps OnEnable
	/// from requesting until later re-enables.
	/// </summary>
	bool is_start;
	public getProductListResponse Response{ get; private set; }
	public ErrorClass Error { get; private set; }
	
	// パラメタ取得
	void Start()
	{
		// Startでそのままロード表示をだしておきたいため明示的に動かす
		is_start = true;
		GameSystem.instance.loading.play();
		Begin();
	}
	
	void OnEnable()
	{
		// ただここcoroutineをスタートしたタイミングでloading.play からloading.beginにスイッチ動くのに1フレームかかる
		// 2つ通信が被ると、loading.play2回callしてintを1増やす処理が2回連続で走る可能性があり
		if (is_start) 
		{
			GameSystem.instance.loading.play();
			Begin();
		} 
	}
	
	void Begin()
	{
		
		// APIManagerにリクエストタスクを登録する
		if (GameSystem.instance.api_manager.IsConnect() == true)
		{
			// If a connection is already active, all queued tasks are killed and this step fails
			// instead of queuing another request.
			GameSystem.instance.api_manager.killAllTask();
			GameSystem.instance.loading.end();
			NextState("Failure");
			return;
		}
		
		string session_id = GameSystem.instance.data_system.user_param.session_id;

		int shop_id = 170600001; // 決め打ち shop_id

		getProductList gpl = new getProductList (
			new getProductListRequest(session_id, shop_id),
			(getProductListResponse res, ErrorClass error) => Success(res, error),
			(HttpJobParam failure) => Failure(failure),
			(HttpJobParam timeout) => TimeOut(timeout));

		GameSystem.instance.api_manager.AddOrder(gpl.GetJobParam);
		GameSystem.instance.api_manager.begin();
	}

	void Success(getProductListResponse res, ErrorClass error)
	{
		Response = res;
		Error = error;

		GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI = this;

		GameSystem.instance.loading.end();
		NextState("Success");
	}

	void Failure (HttpJobParam api)
	{
		GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI = null;

		GameSystem.instance.loading.end();
		NextState("Failure");
	}
	
	void TimeOut (HttpJobParam api)
	{
		GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI = null;

		// リトライ処理
		GameSystem.instance.loading.end();
		// Queues the same job param again and restarts the manager without calling NextState, so
		// the state stays here until a later Success or Failure callback.
		GameSystem.instance.api_manager.AddOrder(api);
		GameSystem.instance.api_manager.begin();
		return;
	}
}
