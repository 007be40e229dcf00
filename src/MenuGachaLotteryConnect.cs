// 抽選
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MenuGachaLotteryConnect : MenuPrefabBase
{
	GachaSystem gacha_system;

	MenuGachaMain main_;

	public override void Init()
	{
		Debug.Log("MenuGachaLotteryConnect Init");
		
		GameObject obj = GameObject.Find("MenuGachaMain");
		main_ = obj.GetComponent<MenuGachaMain>();
		
		// Must be set before the coroutine starts, because ListCoroutine reads the selection from
		// it.
		gacha_system = GameSystem.instance.data_system.gacha_system;
		main_.PlayLoadingAnim();
		
		StartCoroutine(ListCoroutine());
	}

	IEnumerator DummyCoroutine()
	{
		int index = gacha_system.select_button_id;
		int num = gacha_system.select_data.button_param_[index].get_item_num_;
		
		gacha_system.DummyGachaLotteryData(num);
		
		yield return null;
	}
	
	IEnumerator ListCoroutine()
	{

		// price_type and price_cost drive the local deduction after the draw; schedule_id and
		// price_id go into the request.
		int index = gacha_system.select_button_id;
		int schedule_id = gacha_system.select_data.lottery_id_;
		int num = gacha_system.select_data.button_param_[index].get_item_num_;
		int price_type = gacha_system.select_data.button_param_[index].price_type_;
		int price_cost = gacha_system.select_data.button_param_[index].price_cost_;
		int price_id = gacha_system.select_data.button_param_[index].price_id_;
		
		// 抽選回数は1回に固定
		num = 1;

		I_APICommon lotteryAPI_ = null;
		
		if (!GameSystem.instance.tutorial_system.is_newbie_tutorial)
		{		
			gatshaPullAPI api = new gatshaPullAPI();
			api.Request(schedule_id, num, price_id);
			
			lotteryAPI_ = api;
		}
		else
		{
			// The tutorial request takes no selection arguments.
			tutorialGatshaLotteryDecisionAPI api = new tutorialGatshaLotteryDecisionAPI();
			api.Request();
			
			lotteryAPI_ = api;
		}
		
		while(true)
		{
			if (lotteryAPI_.is_end == true)
			{
				break;
			}
			yield return null;
		}

		if (lotteryAPI_.is_error == true)
		{
			main_.StopLoadingAnim();
			NextState( "Failed" );
			yield break;
		}

		main_.StopLoadingAnim();

		// Balances change only after a successful response; a failure exits earlier through Failed
		// and leaves them untouched.
		var data_system = GameSystem.instance.data_system;

		var l_cost = price_cost ;
		
		// Paid gems are spent first, then free gems. For example, cost 300 with pay_gem 100 and
		// free_gem 500 gives l_reduce 100; pay_gem drops to -200 and is clamped to 0; l_cost falls
		// to 200; free_gem ends at 300.
		if (price_type == 1)	// 課金ジェム
		{
			int l_reduce = 0;

			if (l_cost > data_system.user_param.pay_gem)
			{
				l_reduce = data_system.user_param.pay_gem;
			}
			else
			{
				l_reduce = l_cost;
			}
			
			// 有償を消費する
			data_system.user_param.pay_gem -= l_cost;
			
			// 有償がマイナスにはならないようにする
			if (data_system.user_param.pay_gem < 0)
			{
				data_system.user_param.pay_gem = 0;
			}
			
			// 総ジェムから有償ジェムを引く
			l_cost -= l_reduce;
			
			// 総ジェムから有償ジェムを消費した残りを消費する
			data_system.user_param.free_gem -= l_cost;
			
			// 無償＋有償がマイナスにはならないようにする
			if (data_system.user_param.free_gem < 0)
			{
				data_system.user_param.free_gem = 0;
			}
			
			// アイテムリストに上書きする
			data_system.user_param.get_item_data(70100001).item_count = data_system.user_param.free_gem;
			data_system.user_param.get_item_data(70100002).item_count = data_system.user_param.pay_gem;			
			data_system.user_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count = (data_system.user_param.free_gem + data_system.user_param.pay_gem);			
		}
		else if (price_type == 6)
		{
			// 絆ポイント
			data_system.user_param.item_list.Find(s_ => s_.id == GachaSystem.ITEM_ID_FRIEND).item_count -= l_cost;
		}
		
		// Price types other than 1 and 6 change no balance here.
		NextState( "Success" );
		yield return null;
	}
}
