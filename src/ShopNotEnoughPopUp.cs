/*
 * A popup shown when the player lacks the currency for a sale kind. SetWindow picks the heading
 * and body text by kind and opens the popup. Yes closes it and runs a coroutine with buttons
 * disabled. For Speedrun, that coroutine fetches opened quests to store the highest unlocked
 * difficulty. It then reports the kind through call_back_. From the Home scene it fades out,
 * clears several pools and switches to the shop scene with the Gem kind; elsewhere it just
 * despawns.
 */
using UnityEngine;
using System.Collections;
using System;
using WebClient.Struct;

public class ShopNotEnoughPopUp : PopupBase
{
	public System.Action<SaleKind> call_back_;

	[SerializeField]
	private UILabel heading_text_;

	[SerializeField]
	private UILabel window_text_;

	private SaleKind sale_kind_ = SaleKind.Shop;

	protected override void OnBackKey()
	{
		base.OnBackKey();
		Close(EndClose);
	}

	/// <summary>
	/// The back key only restores buttons and does not despawn the popup.
	/// </summary>
	private void EndClose()
	{
		GameSystem.instance.button_system.state = ButtonState.All;
	}

	public void SetWindow(SaleKind kind_)
	{
		TextManager text_manager = GameSystem.instance.text_manager;
		// Shop, Package and any other kind fall to default, which uses the gem heading key for
		// both labels.
		switch (kind_)
		{
		case SaleKind.Arena:
			heading_text_.text = text_manager.GetTextData("shop", "arena_shortage").text;
			window_text_.text = text_manager.GetTextData("shop", "arena_shortage_text").text;
			break;
		case SaleKind.Gem:
			heading_text_.text = text_manager.GetTextData("shop", "gem_shortage").text;
			window_text_.text = text_manager.GetTextData("shop", "gem_shortage_text").text;
			break;
		case SaleKind.Speedrun:
			heading_text_.text = text_manager.GetTextData("shop", "speedrun_shortage").text;
			window_text_.text = text_manager.GetTextData("shop", "speedrun_shortage_text").text;
			break;
		default:
			heading_text_.text = text_manager.GetTextData("shop", "gem_shortage").text;
			window_text_.text = text_manager.GetTextData("shop", "gem_shortage").text;
			break;
		}
		sale_kind_ = kind_;
		Open();
	}

	private void PushYesButton()
	{
		Close(PushOK);
	}

	private void PushOK()
	{
		StartCoroutine(WaitPushOK());
	}

	/// <summary>
	/// Buttons are turned off for the whole sequence. Only DespawnWindow turns them back on, so on
	/// the Home path they stay off through the scene change.
	/// </summary>
	private IEnumerator WaitPushOK()
	{
		GameSystem.instance.button_system.state = ButtonState.Off;
		if (sale_kind_ == SaleKind.Speedrun)
		{
			getOpenedQuestAPI api = new getOpenedQuestAPI();
			api.Request();
			while (true)
			{
				if (api.is_end)
				{
					break;
				}
				yield return null;
			}
			// The format zero-pads the middle number to four digits. For example, 133, 5 and "01"
			// give "133000501", which parses to 133000501, and the HELL id gives 133000601.
			int HARD_MISSON_ID = int.Parse(string.Format("{0}{1:0000}{2}", 133, 5, "01"));
			int HELL_MISSON_ID = int.Parse(string.Format("{0}{1:0000}{2}", 133, 6, "01"));
			// Starts at 1 and only rises. With both ids released the result is 6, and with neither
			// it stays 1.
			int difficulty_max = 1;
			foreach (ReleaseStatus mission_status in api.mission_status)
			{
				if (mission_status.released_id == HARD_MISSON_ID)
				{
					difficulty_max = Mathf.Max(difficulty_max, 5);
				}
				else if (mission_status.released_id == HELL_MISSON_ID)
				{
					difficulty_max = Mathf.Max(difficulty_max, 6);
				}
			}
			GameSystem.instance.data_system.quest_data_system.mission_id = 0;
			GameSystem.instance.data_system.speedrun_system.difficulty_max = difficulty_max;
		}
		if (call_back_ != null)
		{
			call_back_(sale_kind_);
		}
		if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Home")
		{
			// The fade-out is started here, and HomeFade waits for it before despawning and
			// changing the scene.
			Fade.instance.fade_out(0);
			StartCoroutine(HomeFade());
		}
		else
		{
			DespawnWindow();
		}
	}

	private void DespawnWindow()
	{
		GameSystem.instance.button_system.state = ButtonState.All;
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
	}

	private IEnumerator HomeFade()
	{
		while (!Fade.instance.is_end)
		{
			yield return null;
		}
		GameSystem.instance.pool_system.DespawnAll("Character");
		GameSystem.instance.pool_system.DespawnAll("Menu");
		GameSystem.instance.pool_system.DespawnAll("Home");
		GameSystem.instance.pool_system.DespawnAll("Shop");
		GameSystem.instance.pool_system.DespawnAll("Adventure");
		// Set before the scene change, so ShopInitializer's Full branch reads Gem as its sale
		// kind.
		GameSystem.instance.data_system.menu_system.select_shop_kind_ = SaleKind.Gem;
		GameSystem.instance.scene_ctrl.setScene("Menu_Shop", null, true);
	}
}
