/*
 * When spawned, schedules a return to the scene stored in the menu system, or to "Home" when none
 * is stored, and resets the stored back scene and shop kind. It then fades out, starts the loading
 * tips, clears the "Shop" and "Menu" pools and moves on to the scheduled scene.
 */
using UnityEngine;
using System.Collections;

public class ShopReturnScene : MenuPrefabBase
{
	private void OnSpawned()
	{
		GameSystem instance = GameSystem.instance;
		if (instance.data_system.menu_system.back_scene_ == string.Empty)
		{
			instance.data_system.menu_system.back_scene_ = "Home";
		}
		// The target is read before back_scene_ is cleared. Clearing it afterwards means the next
		// shop visit falls back to "Home" unless a new scene is set.
		instance.scene_ctrl.setNextScene(instance.data_system.menu_system.back_scene_);
		instance.data_system.menu_system.back_scene_ = string.Empty;
		instance.data_system.menu_system.select_shop_kind_ = SaleKind.Shop;
		StartCoroutine(WaitFade());
	}

	private IEnumerator WaitFade()
	{
		GameSystem system = GameSystem.instance;
		Fade fade = GameSystem.instance.fade;
		fade.fade_out(0);
		while (true)
		{
			if (fade.is_end)
			{
				break;
			}
			yield return null;
		}
		LoadingTipsCtrl loading_tips_ctrl = system.loading_tips_ctrl;
		loading_tips_ctrl.play(Color.black, 201, true);
		// The pools are cleared only after the loading tips report playing, so the despawn happens
		// behind the black cover.
		while (true)
		{
			if (loading_tips_ctrl.is_play)
			{
				break;
			}
			yield return null;
		}
		system.pool_system.DespawnAll("Shop");
		system.pool_system.DespawnAll("Menu");
		system.scene_ctrl.nextScene();
	}
}
