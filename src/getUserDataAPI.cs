/*
 * Loads the player's user data and spreads it across UserParam and MenuSystem: profile values,
 * content open flags, item counts, stamina and arena point timers, launcher, banners, demos, gem
 * counts and login bonuses. The item list is rebuilt from every item in the dictionary, with
 * counts taken from the response. Items the user lacks appear with count 0, and response items
 * missing from the dictionary are dropped. The gem counts read this rebuilt list, so they must be
 * set after it. The friend id is saved to persistent parameters only when it changes.
 */
using System.Collections.Generic;
using UnityEngine;

using tm;
using WebClient.API.user;
using WebClient.Struct;

public class getUserDataAPI : MenuAPIBase<getUserDataResponse, WebClient.API.user.getUserDataAPI>
{
	public void Request()
	{
		Initialize();
		API_.Request(session_id);
	}

	/// 成功したら処理を行う
	protected override void Success(getUserDataResponse res)
	{
		base.Success(res);

		DictionaryDataSystem dic = GameSystem.instance.data_system.dictionary_data_system;
		UserParam user_param = GameSystem.instance.data_system.user_param;
		MenuSystem menu = GameSystem.instance.data_system.menu_system;
		
		user_param.user_name = res.user_data.user_info.name;		// ユーザーの名前を保存する
		user_param.level = res.user_data.user_info.level;				// レベルを保存する
		user_param.exp = res.user_data.user_info.exp;					// 経験値を保存する
		user_param.last_login = res.user_data.user_info.login_time;		// 合鍵のログイン時間を保存する
		user_param.max_weapon = res.user_data.weapon_max;				// 武器を最大いくつ持てるか
		user_param.max_costume = res.user_data.costume_max;				// コスチュームを最大いくつ持てるか

		// A fresh list is assigned, so earlier references to the old list keep the old values.
		user_param.content_open_status = new List<int>();
		foreach(int tmp in res.user_data.open_list)
		{
			user_param.content_open_status.Add(tmp);
		}

		// アイテムリストを初期化
		List<UserItemParam> item_list = new List<UserItemParam>();
		item_list.Clear();
		UserItemParam user_param_2;
		foreach (int item_id in dic.GetItemDictionaryIDList())
		{
			user_param_2 = new UserItemParam();
			user_param_2.id = item_id;
			user_param_2.item_count = 0;
			item_list.Add(user_param_2);
		}
		// ユーザのアイテム数を反映
		foreach (UserItem res_item in res.user_data.item_list)
		{
			// Each response item is matched by a linear scan; if the response repeats an id, the
			// last count wins.
			foreach (UserItemParam tmp_item in item_list)
			{
				if (tmp_item.id == res_item.master_id)
				{
					tmp_item.item_count = res_item.num;
				}
			}
		}
		user_param.item_list = item_list;
		
		// ユーザのスタミナ数を反映
		user_param.stamina = res.user_data.stamina_list[0].current;
		user_param.max_stamina = res.user_data.stamina_list[0].max;
		user_param.stamina_last_recover = res.user_data.stamina_list[0].last_recover;
		user_param.stamina_recover_time = res.user_data.stamina_list[0].revocer_interval;
		if (user_param.stamina_recover_time > 0)
		{
			// At or above the maximum no recovery is pending, and the timer shows one full
			// interval.
			if (user_param.max_stamina <= user_param.stamina)
			{
				user_param.stamina_time = user_param.stamina_recover_time;
			}
			else
			{
				int recover_time = user_param.stamina_recover_time;
				// Seconds left until the next point: with an interval of 300 and 420 seconds since
				// the last recovery, 180 (C#'s % keeps the dividend's sign: -120 + 300); none
				// passed, a whole interval.
				int lastRecovertime = user_param.last_login - user_param.stamina_last_recover;
				user_param.stamina_time = (recover_time - lastRecovertime) % recover_time;
				if (user_param.stamina_time <= 0) user_param.stamina_time += recover_time;
			}
		}
		else
		{
			// A zero interval would make the % below divide by zero, so the timer is set to 0 and
			// a warning is logged instead.
			user_param.stamina_time = 0;
			Debug.LogWarning("stamina_recover_time is zero");
		}

		// ユーザのアリーナポイント数を反映
		user_param.arena_point = res.user_data.stamina_list[1].current;
		user_param.max_arena_point = res.user_data.stamina_list[1].max;
		user_param.arena_last_recover = res.user_data.stamina_list[1].last_recover;
		user_param.arena_point_recover_time = res.user_data.stamina_list[1].revocer_interval;
		if (user_param.arena_point_recover_time > 0)
		{
			if (user_param.max_arena_point <= user_param.arena_point)
			{
				user_param.arena_point_time = user_param.arena_point_recover_time;
			}
			else
			{
				int recover_time = user_param.arena_point_recover_time;
				int lastRecovertime = user_param.last_login - user_param.arena_last_recover;
				// Same formula as stamina.
				user_param.arena_point_time = (recover_time - lastRecovertime) % recover_time;
				if (user_param.arena_point_time <= 0) user_param.arena_point_time += recover_time;
			}
		}
		else
		{
			user_param.arena_point_time = 0;
			Debug.LogWarning("arena_point_recover_time is zero");
		}

		menu.launcher_info = res.user_data.launcher;
		menu.banner_info = res.user_data.banner_list;
		menu.demo_list = res.user_data.demo_list;

		menu.user_data_recieved_time_ = recieved_time;

		// These two fixed item ids set the free and paid gem counts. If either id is absent from
		// the dictionary, that gem value keeps whatever it held before.
		foreach (UserItemParam item in user_param.item_list)
		{
			if (item.id == 70100001)
			{
				user_param.free_gem = item.item_count;
			}
			else if (item.id == 70100002)
			{
				user_param.pay_gem = item.item_count;
			}
		}

		SetLoginbonusData(res.user_data.loginbonus);

		DataSystem data_system = GameSystem.instance.data_system;
		if (data_system.user_param.friend_id != res.user_data.user_info.friend_id)
		{
			data_system.user_param.friend_id = res.user_data.user_info.friend_id;
			data_system.SaveParam();
		}
	}
	
	// ログインボーナスデータセット
	private void SetLoginbonusData(List<LoginbonusData> loginbonus)
	{
		// All three lists are cleared first, so reloading does not duplicate bonuses.
		GameSystem.instance.data_system.data_param.LoginbonusMonthlyData.Clear();
		GameSystem.instance.data_system.data_param.LoginbonusAchievementDataList.Clear();
		GameSystem.instance.data_system.data_param.LoginbonusSpecialDataList.Clear();

		for(int i =0; i<loginbonus.Count; ++i)
		{
			// The first four decimal digits choose the list: an id of 33010005 gives "3301" and
			// goes to the achievement list. Other prefixes are skipped, and ids shorter than four
			// digits throw.
			string code_str = loginbonus[i].loginbonus_id.ToString().Substring(0, 4);
			switch(code_str)
			{
			case "3300" :
                GameSystem.instance.data_system.data_param.LoginbonusMonthlyData.Add(loginbonus[i]);
				break;
			case "3301" :
				GameSystem.instance.data_system.data_param.LoginbonusAchievementDataList.Add(loginbonus[i]);
				break;
			case "3500" :
                GameSystem.instance.data_system.data_param.LoginbonusSpecialDataList.Add(loginbonus[i]);
                break;
			default:
                break;
			}
		}
	}
}
