/*
 * A confirmation popup for buying one shop product. SetShopKind and SetProductData fill it in: the
 * name, flavor text, a payment sentence, a layout variant, an icon and an optional
 * storage-extension preview. The OK button closes the popup and passes the stored item_data to
 * call_back_. BuySuccess passes the same item_data to call_back_ again and then despawns the
 * popup. Cancelling runs cancel_call_back_ and despawns. Pooled objects live under the "Shop" tag,
 * and the spawned icon is put back under this transform when the popup is despawned.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using WebClient.Struct;

public class ShopCheckWindow : PopupBase
{
	/// <summary>
	/// Both calls to this callback are unguarded: once from BuyItem after OK and once from
	/// BuyNextWindow. It must be assigned before either runs, and a flow that reaches both gets
	/// item_data twice.
	/// </summary>
	public System.Action<WebClient.Struct.ShopItemData> call_back_;

	public System.Action cancel_call_back_;

	[SerializeField]
	private Transform menu_window_base_prefab_;

	[SerializeField]
	private UILabel price_label_;

	[SerializeField]
	private UILabel flavor_label_;

	[SerializeField]
	private UILabel confirmation_label_;

	[SerializeField]
	private Transform icon_parent_;

	[SerializeField]
	private Transform icon_prefab_;

	[SerializeField]
	private List<GameObject> ver_prefab_list_;

	[SerializeField]
	private GameObject banner_;

	[SerializeField]
	private GameObject gem_icon_obj_;

	[SerializeField]
	private UISprite gem_sprite_;

	[SerializeField]
	private GameObject extention_object_;

	[SerializeField]
	private ExternalizedUILabel extention_before_;

	[SerializeField]
	private ExternalizedUILabel extention_after_;

	[SerializeField]
	private LocalizeUILabel extention_label_;

	/// <summary>
	/// Start casts these to int, so only whole pixels reach SetSize; z is ignored.
	/// </summary>
	[SerializeField]
	private Vector3 window_size_ = new Vector3(850f, 610f);

	private Transform icon_trans_;

	private MenuCommonIcon icon_;

	private SaleKind sale_kind_ = SaleKind.Shop;

	/// <summary>
	/// SetProductData replaces this, so the callbacks get this empty instance only if no product
	/// was set.
	/// </summary>
	private ShopItemData item_data = new ShopItemData();

	/// <summary>
	/// Builds the framed background once per component instance, parented to this popup and reset
	/// to local origin and unit scale, because the pool spawns at a world position.
	/// </summary>
	private void Start()
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		Transform trans = null;
		trans = pool_system.Spawn("Shop", menu_window_base_prefab_, Vector3.zero, Quaternion.identity, base.transform);
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.GetComponent<MenuWindowBase>().SetSize((int)window_size_.x, (int)window_size_.y);
	}

	protected override void OnSpawned()
	{
		Open();
	}

	/// <summary>
	/// The item icon is spawned under icon_parent_. Here it is cleared to id 0, moved back under
	/// this transform and hidden, so it no longer sits in the popup's layout. The icon_ reference
	/// itself is kept.
	/// </summary>
	protected override void OnDespawned()
	{
		if (icon_trans_ != null)
		{
			icon_.SetIcon(0);
			icon_trans_.SetParent(base.transform);
			icon_trans_.gameObject.SetActive(false);
		}
	}

	protected override void OnBackKey()
	{
		base.OnBackKey();
		Close(BuyCancel);
	}

	public void SetShopKind(SaleKind sale_kind)
	{
		sale_kind_ = sale_kind;
	}

	/// <summary>
	/// Call SetShopKind first, because SetVer reads sale_kind_. item_id and count must hold at
	/// least one entry, since index 0 is read unconditionally.
	/// </summary>
	public void SetProductData(ShopItemData data)
	{
		GameSystem instance = GameSystem.instance;
		TextManager text_manager = GameSystem.instance.text_manager;
		string text = string.Empty;
		int wording_digit = 0;
		item_data = data;
		// Takes the fourth character of the manage shop id. For example, 170500001 gives
		// "170500001", then "5", then 5, which picks the accounting wording. An id with fewer than
		// four digits makes Substring throw.
		wording_digit = int.Parse(item_data.manage_shop_id.ToString().Substring(3, 1));
		price_label_.text = Utility.GetName(item_data.item_id[0]);
		flavor_label_.text = Utility.GetFlavor(item_data.item_id[0]);
		// The accounting text gets only the pay count. The normal text gets the pay item's name
		// and then the count, so the two format strings expect different placeholders.
		if (wording_digit == 2 || wording_digit == 5)
		{
			text = text_manager.GetTextData("shop", "check_accounting_buy").text;
			confirmation_label_.text = string.Format(text, data.pay_count);
		}
		else
		{
			text = text_manager.GetTextData("shop", "check_normal_buy").text;
			string pay_item_name = Utility.GetName(data.pay_item_id);
			confirmation_label_.text = string.Format(text, pay_item_name, data.pay_count);
		}
		SetVer();
		// The gem picture replaces the pooled icon only when this id is the sole item. With more
		// items the normal icon path runs even if the first id matches.
		if (data.item_id[0] == 70100002 && data.item_id.Count == 1)
		{
			string spriteName = string.Empty;
			if (icon_ != null)
			{
				icon_.gameObject.SetActive(false);
			}
			gem_icon_obj_.SetActive(true);
			int gem_count = data.count[0];
			// The count picks one of six sprites through inclusive upper bounds of 10, 60, 150,
			// 340 and 800. For example, 100 gems gives shop_icon_jem_03, and 801 or more gives
			// shop_icon_jem_06.
			if (gem_count <= 10)
			{
				spriteName = "shop_icon_jem_01";
			}
			else if (gem_count <= 60)
			{
				spriteName = "shop_icon_jem_02";
			}
			else if (gem_count <= 150)
			{
				spriteName = "shop_icon_jem_03";
			}
			else if (gem_count <= 340)
			{
				spriteName = "shop_icon_jem_04";
			}
			else if (gem_count <= 800)
			{
				spriteName = "shop_icon_jem_05";
			}
			else
			{
				spriteName = "shop_icon_jem_06";
			}
			UISpriteData sprite = gem_sprite_.atlas.GetSprite(spriteName);
			// The widget is resized to the sprite only when it is taller, so it can shrink to the
			// sprite's native size but never grows.
			if (gem_sprite_.height > sprite.height)
			{
				gem_sprite_.width = sprite.width;
				gem_sprite_.height = sprite.height;
			}
			gem_sprite_.spriteName = spriteName;
		}
		else
		{
			gem_icon_obj_.SetActive(false);
			SetIcon(data.item_id[0]);
		}
		// For the two matched ids, the preview shows the user's current maximum and that maximum
		// plus count[0]. For example, a max of 200 and a count of 50 shows 200 → 250. Any other
		// item hides the preview.
		if (data.item_id[0] == 71603001)
		{
			SetExtention(true, instance.data_system.user_param.max_weapon, instance.data_system.user_param.max_weapon + data.count[0], "weapon_warehouse ");
		}
		else if (data.item_id[0] == 71604001)
		{
			SetExtention(true, instance.data_system.user_param.max_costume, instance.data_system.user_param.max_costume + data.count[0], "costume_warehouse ");
		}
		else
		{
			SetExtention(false);
		}
	}

	/// <summary>
	/// When inactive, only the object is hidden and the labels keep whatever they held before. The
	/// key goes to the localized label, not straight to the text.
	/// </summary>
	public void SetExtention(bool active, int before = 0, int after = 0, string key = "")
	{
		if (active)
		{
			extention_object_.SetActive(active);
			extention_before_.text = before.ToString();
			extention_after_.text = after.ToString();
			extention_label_.Key = key;
		}
		else
		{
			extention_object_.SetActive(active);
		}
	}

	/// <summary>
	/// Spawns a new pooled icon on each call and overwrites icon_trans_ and icon_. OnDespawned only
	/// restores the icon referenced last.
	/// </summary>
	private void SetIcon(int id)
	{
		icon_trans_ = GameSystem.instance.pool_system.Spawn("Shop", icon_prefab_, Vector3.zero, Quaternion.identity, icon_parent_);
		icon_trans_.localPosition = Vector3.zero;
		icon_trans_.localScale = Vector3.one;
		icon_ = icon_trans_.GetComponent<MenuCommonIcon>();
		icon_.SetIcon(id);
	}

	/// <summary>
	/// Hides every variant and then turns index 0 back on, so the list must be non-empty. Every
	/// sale kind ends with index 0 active, and Package also shows banner_.
	/// </summary>
	private void SetVer()
	{
		using (List<GameObject>.Enumerator enumerator = ver_prefab_list_.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current = enumerator.Current;
				current.SetActive(false);
			}
		}
		switch (sale_kind_)
		{
		case SaleKind.Shop:
			ver_prefab_list_[0].SetActive(true);
			break;
		case SaleKind.Gem:
			ver_prefab_list_[0].SetActive(true);
			break;
		case SaleKind.Arena:
			ver_prefab_list_[0].SetActive(true);
			break;
		case SaleKind.Speedrun:
			ver_prefab_list_[0].SetActive(true);
			break;
		case SaleKind.Package:
			ver_prefab_list_[0].SetActive(true);
			banner_.SetActive(true);
			break;
		default:
			ver_prefab_list_[0].SetActive(true);
			break;
		}
	}

	/// <summary>
	/// cancel_call_back_ is invoked without a null check, so it must be set before the popup can be
	/// cancelled.
	/// </summary>
	private void BuyCancel()
	{
		cancel_call_back_();
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
	}

	/// <summary>
	/// Returns an enumerator, so nothing is despawned until a caller runs it, for example through
	/// StartCoroutine.
	/// </summary>
	public IEnumerator BuyFailure()
	{
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
		yield return null;
	}

	private void BuyItem()
	{
		call_back_(item_data);
	}

	public void BuySuccess()
	{
		StartCoroutine(BuyNextWindow());
	}

	/// <summary>
	/// The button state is set to Popup before the despawn, so the callback's follow-up UI gets
	/// popup-level input.
	/// </summary>
	private IEnumerator BuyNextWindow()
	{
		call_back_(item_data);
		GameSystem.instance.button_system.state = ButtonState.Popup;
		GameSystem.instance.pool_system.Despawn("Shop", base.transform);
		yield return null;
	}

	/// <summary>
	/// Close takes the action to run afterwards, so call_back_ fires only once the close goes
	/// through.
	/// </summary>
	private void PushOKButton()
	{
		Close(BuyItem);
	}

	/// <summary>
	/// This handler and the two below only play the same sound effect and change no state.
	/// </summary>
	private void PushCompositionButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
	}

	private void PushBanner()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
	}

	private void PushExtensionButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
	}
}
