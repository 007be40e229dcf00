/*
 * The shop scene's main component. On start it disables buttons, fades in the menu BGM, waits half
 * a second and opens the full shop through ShopInitializer. The initializer's fade callback
 * triggers the fade-in, which waits for the loading tips and the screen fade before re-enabling
 * buttons. On end it resets the menu system's shop kind and back scene and clears the "Shop" and
 * "Menu" pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopMain : MenuMainBase
{
	[SerializeField]
	private ShopInitializer shop_initializer_;

	[HideInInspector]
	public CostAmount cost_amount_;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void EndCallBack()
	{
		GameSystem instance = GameSystem.instance;
		base.EndCallBack();
		instance.data_system.menu_system.select_shop_kind_ = SaleKind.Shop;
		instance.data_system.menu_system.back_scene_ = string.Empty;
		instance.pool_system.DespawnAll("Shop");
		instance.pool_system.DespawnAll("Menu");
	}

	protected override void Start()
	{
		base.Start();
		GameSystem.instance.button_system.state = ButtonState.Off;
		GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_menu_0001", true, 15f);
		StartCoroutine(SetShop());
	}

	private IEnumerator SetShop()
	{
		yield return new WaitForSeconds(0.5f);
		// The callbacks are assigned after this call. On a fresh initializer, OpenShop only starts
		// the data fetch, so they are in place before any window can report back.
		shop_initializer_.OpenShop(ShopKind.Full, SaleKind.Shop);
		shop_initializer_.fade_call_back_ = StartFadeIn;
		shop_initializer_.call_back_ = EndBuy;
	}

	public void EndBuy()
	{
		GameSystem.instance.button_system.state = ButtonState.All;
	}

	public void StartFadeIn()
	{
		StartCoroutine(FadeIn());
	}

	/// <summary>
	/// Each wait polls once per frame. The screen fade is skipped if a fade is already running, and
	/// buttons are enabled only after both waits.
	/// </summary>
	private IEnumerator FadeIn()
	{
		if (GameSystem.instance.loading_tips_ctrl.is_play)
		{
			GameSystem.instance.loading_tips_ctrl.stop();
			while (true)
			{
				if (GameSystem.instance.loading_tips_ctrl.is_end)
				{
					break;
				}
				yield return null;
			}
		}
		if (!GameSystem.instance.fade.is_fade)
		{
			GameSystem.instance.fade.fade_in(0);
			while (true)
			{
				if (GameSystem.instance.fade.is_end)
				{
					break;
				}
				yield return null;
			}
		}
		GameSystem.instance.button_system.state = ButtonState.All;
		yield return null;
	}
}
