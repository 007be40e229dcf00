// リスト取得処理
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuGachaGetListConnect : MenuPrefabBase
{
	MenuGachaMain main_;
	
	public override void Init()
	{
		// MenuGachaMain is found by object name; the coroutine below relies on main_ for the
		// loading animation.
		GameObject obj = GameObject.Find("MenuGachaMain");
		main_ = obj.GetComponent<MenuGachaMain>();
		
		main_.PlayLoadingAnim();

		StartCoroutine(listCoroutine());
	}
	
	IEnumerator listCoroutine()
	{
		I_APICommon listAPI_ = null;
		// Both requests are held as I_APICommon, so one polling loop serves either one.
		if (!GameSystem.instance.tutorial_system.is_newbie_tutorial)
		{		
			gatshaGetLotteryListAPI api = new gatshaGetLotteryListAPI();
			api.Request();
			
			listAPI_ = api;
		}
		else
		{
			tutorialGatshaListAPI api = new tutorialGatshaListAPI();
			api.Request();
			
			listAPI_ = api;
		}
		
		while(true)
		{
			// Polled once per frame until the request ends.
			if (listAPI_.is_end == true)
			{
				break;
			}
			yield return null;
		}
		
		if (listAPI_.is_error == true)
		{
			main_.StopLoadingAnim();
			NextState("Failed");
			yield break;
		}
		
		main_.StopLoadingAnim();

		if (!GameSystem.instance.tutorial_system.is_newbie_tutorial)
		{		
			// Buttons are switched off only outside the newbie tutorial.
			GameSystem.instance.button_system.state = ButtonState.Off;
		}
		
		NextState("Success");
		yield return null;
	}
}
