/*
 * A popup for one package product. SetPackageData fills in the name and sale period, spawns the
 * package icon, adds one content row per extra item and sets the price display, then opens the
 * window. Spawned icons and rows are tracked so that back-key close, success and failure can
 * detach or hide them before this window is despawned. buy_call_back_ receives the stored item
 * data on purchase and again on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using WebClient.Struct;

public class ShopPackageWindow : PopupBase
{
	public System.Action<ShopItemData> buy_call_back_;

	public System.Action cancel_call_back_;

	[SerializeField]
	private Transform common_icon_;

	[SerializeField]
	private UILabel package_name_label_;

	[SerializeField]
	private UILabel package_limit_label_;

	[SerializeField]
	private Transform package_sprite_parent_;

	[SerializeField]
	private Transform contents_prefab_;

	[SerializeField]
	private Transform package_list_parent_;

	[SerializeField]
	private UILabel pay_count_label_;

	[SerializeField]
	private GameObject pay_gem_object_;

	[SerializeField]
	private UISprite pay_icon_;

	[SerializeField]
	private UIScrollView scroll_;

	[SerializeField]
	private UIGrid grid_;

	[SerializeField]
	private Transform package_icon_out_prefab_;

	[SerializeField]
	private Transform item_icon_out_prefab_;

	/// <summary>
	/// Holds the content rows spawned by SetPackageData. Only CloseWindow clears the list; success
	/// and failure just hide the rows.
	/// </summary>
	private List<Transform> trans_list = new List<Transform>();

	private ShopItemData item_data_;

	private Transform package_icon;

	private MenuCommonIcon package_icon_sprite;

	protected override void OnBackKey()
	{
		base.OnBackKey();
		Close(CloseWindow);
	}

	/// <summary>
	/// item_id and count are parallel lists. Index 0 is the package itself, and indexes 1 onward
	/// become content rows, so count needs at least as many entries as item_id.
	/// </summary>
	public void SetPackageData(ShopItemData data)
	{
		item_data_ = data;
		Transform trans = null;
		PoolSystem pool_system = GameSystem.instance.pool_system;
		TextManager text_manager = GameSystem.instance.text_manager;
		string from = Utility.ConvertUnixTimeToDate(data.start_time);
		string to = Utility.ConvertUnixTimeToDate(data.end_time);
		string text = text_manager.GetTextData("package_period").text;
		package_name_label_.text = Utility.GetName(data.item_id[0]);
		package_limit_label_.text = string.Format(text, from, to, data.limit_max_pay_count);
		Transform trans2 = null;
		trans2 = pool_system.Spawn("Shop", common_icon_, Vector3.zero, Quaternion.identity, package_sprite_parent_);
		trans2.localPosition = Vector3.zero;
		trans2.localScale = Vector3.one;
		package_icon = trans2;
		package_icon_sprite = trans2.GetComponent<MenuCommonIcon>();
		package_icon_sprite.SetIcon(item_data_.item_id[0]);
		for (int i = 1; i < data.item_id.Count; i++)
		{
			trans = pool_system.Spawn("Shop", contents_prefab_, Vector3.zero, Quaternion.identity, package_list_parent_);
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			trans_list.Add(trans);
			trans.GetComponent<ShopPackageItem>().SetData(data.item_id[i], data.count[i]);
		}
		pay_count_label_.text = data.pay_count.ToString();
		// The gem object is hidden first and shown only when pay_item_id is 0, in which case the
		// sprite name is cleared. Any nonzero pay item shows the fixed gem sprite.
		pay_gem_object_.SetActive(false);
		if (data.pay_item_id == 0)
		{
			pay_icon_.spriteName = string.Empty;
			pay_gem_object_.SetActive(true);
		}
		else
		{
			pay_icon_.spriteName = "common_item_icon_jem";
		}
		grid_.Reposition();
		StartCoroutine(OpenWindow());
	}

	/// <summary>
	/// The scroll and grid are reset every frame while the window is opening, then once more a
	/// frame after is_open becomes true, so the layout reflects the final open state.
	/// </summary>
	public virtual IEnumerator OpenWindow()
	{
		Open();
		while (true)
		{
			scroll_.ResetPosition();
			grid_.Reposition();
			if (is_open)
			{
				break;
			}
			yield return null;
		}
		yield return null;
		scroll_.ResetPosition();
		grid_.Reposition();
	}

	/// <summary>
	/// Runs after the back-key close. The icon and rows are moved under the out parents before each
	/// despawn, rows in reverse index order, and the list is cleared before the window itself is
	/// despawned.
	/// </summary>
	private void CloseWindow()
	{
		GameSystem instance = GameSystem.instance;
		if (cancel_call_back_ != null)
		{
			cancel_call_back_();
		}
		package_icon.SetParent(package_icon_out_prefab_);
		instance.pool_system.Despawn("Shop", package_icon);
		for (int num = trans_list.Count; num > 0; num--)
		{
			trans_list[num - 1].SetParent(item_icon_out_prefab_);
			instance.pool_system.Despawn("Shop", trans_list[num - 1]);
		}
		trans_list.Clear();
		instance.pool_system.Despawn("Shop", base.transform);
	}

	public void BuySuccess()
	{
		StartCoroutine(SuccessAnimation());
	}

	/// <summary>
	/// Waits each frame until the close finishes. The rows are then moved under this window and
	/// hidden rather than despawned, and buy_call_back_ is invoked unguarded.
	/// </summary>
	private IEnumerator SuccessAnimation()
	{
		Close();
		while (true)
		{
			if (!is_open)
			{
				break;
			}
			yield return null;
		}
		foreach (Transform trans in trans_list)
		{
			trans.SetParent(base.transform);
			trans.gameObject.SetActive(false);
		}
		package_icon.SetParent(package_icon_out_prefab_);
		GameSystem.instance.pool_system.Despawn("Shop", package_icon);
		GameSystem.instance.button_system.state = ButtonState.Window;
		buy_call_back_(item_data_);
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
	}

	/// <summary>
	/// Yielding the nested enumerator runs the whole failure close before the window is despawned.
	/// </summary>
	public IEnumerator BuyFailure()
	{
		yield return FailureAnimation();
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
		yield return null;
	}

	public IEnumerator FailureAnimation()
	{
		Close();
		while (true)
		{
			if (!is_open)
			{
				break;
			}
			yield return null;
		}
		foreach (Transform trans in trans_list)
		{
			trans.SetParent(base.transform);
			trans.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Buttons are disabled only when a callback exists, so a missing callback leaves the input
	/// state untouched.
	/// </summary>
	public void BuyPackage()
	{
		if (buy_call_back_ != null)
		{
			GameSystem.instance.button_system.state = ButtonState.Off;
			buy_call_back_(item_data_);
		}
	}
}
