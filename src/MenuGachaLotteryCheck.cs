/*
 * Menu state that checks whether the selected gacha can be played and moves the state machine on.
 * Init finds MenuGachaMain and starts a coroutine that waits one frame, asks IsPlayGacha, and maps
 * each result to a state name, defaulting to "Success". A gem shortage also records the scene to
 * return to and selects the gem shop kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.API;
using GachaList;
using GameDataList;

public class MenuGachaLotteryCheck : MenuPrefabBase
{
	MenuGachaMain main_;

	public override void Init ()
	{
		Debug.Log( "MenuGachaLotteryCheck Init" );

		GameObject obj_main = GameObject.Find("MenuGachaMain");
		main_ = obj_main.GetComponent<MenuGachaMain>();
		StartCoroutine( listCoroutine() );

	}

	private IEnumerator listCoroutine()
	{
		yield return null;

		string l_next_state = "Success";

		MenuGachaMain.IsPlayGachaResult l_result = main_.IsPlayGacha();
		switch(l_result)
		{
		case MenuGachaMain.IsPlayGachaResult.GemShortage_:
			GameSystem.instance.data_system.menu_system.back_scene_ = "Menu_Gacha";
			GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Gem;
			l_next_state = "GemShortage";
			break;
			
		case MenuGachaMain.IsPlayGachaResult.FriendShortage_:
			l_next_state = "FriendShortage";
			break;

		case MenuGachaMain.IsPlayGachaResult.CostumeFull_:
			main_.memoria_full = GachaMemoriaFull.Costume_;
			l_next_state = "CostumeFull";
			break;

		case MenuGachaMain.IsPlayGachaResult.WeaponFull_:
			main_.memoria_full = GachaMemoriaFull.Weapon_;
			l_next_state = "WeaponFull";
			break;
		}

		NextState(l_next_state);

		yield return null;
	}

	/// <summary>
	/// Waits for the global fade to finish, then re-enables all buttons, empties the Character and
	/// Menu pools, runs each scene root's MenuStateController end callback, and switches to
	/// scene_name in that order.
	/// </summary>
	private IEnumerator EndFadeWait( string scene_name )
	{
		while( !Fade.instance.is_end )
		{
			yield return null;
		}

		GameSystem.instance.button_system.state = ButtonState.All;
		// 全てのプールを開放
		GameSystem.instance.pool_system.DespawnAll("Character");
		GameSystem.instance.pool_system.DespawnAll("Menu");
		
		// 終了時処理コールバック
		foreach(GameObject root in Utility.RootObjectsOfScene)
		{
			MenuStateController state_ctrl = root.GetComponent<MenuStateController>();
			if( state_ctrl != null && state_ctrl.end_scene_call_back_ != null )
			{
				state_ctrl.end_scene_call_back_();
			}
		}
		
		GameSystem.instance.scene_ctrl.setScene( scene_name );
	}
	

}
