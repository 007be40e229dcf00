/*
 * Opens the shop in one of three modes and reports the outcome. The first OpenShop call fetches
 * the shop list and the products of one fixed shop id, then calls OpenShop again with the data
 * cached. Full mode hands everything to a ShopWindowManager. Simple and Lua modes spawn one
 * sale-list window chosen by sale kind. Purchase and cancel results come back through BuyEnd and
 * BuyCancel. They finish a Lua state, or set back_type and clear the "Shop" pool, and OnDespawned
 * turns back_type into call_back_ or cancel_call_back_.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;

public class ShopInitializer : MenuPrefabBase
{
	public System.Action call_back_;

	public System.Action cancel_call_back_;

	public System.Action fade_call_back_;

	[SerializeField]
	private Transform full_shop_window_;

	[SerializeField]
	private Transform shop_window_;

	/// <summary>
	/// Every entry is the same shop_window_ prefab. The list exists so that (int)sale_kind_ can
	/// index it.
	/// </summary>
	private List<Transform> simple_shop_windw_list_ = new List<Transform>();

	private ShopSaleList simple_plate_;

	private ShopWindowManager manager_;

	private ShopKind select_kind_;

	private SaleKind sale_kind_;

	private bool get_all_shop_;

	/// <summary>
	/// -1 means no outcome yet. BuyEnd sets 0 and BuyCancel sets 1, and OnDespawned reads the
	/// value.
	/// </summary>
	private int back_type = -1;

	private List<ShopInfo> shop_info_ = new List<ShopInfo>();

	private List<ShopListData> shop_data_ = new List<ShopListData>();

	/// <summary>
	/// Both arguments are stored before the fetch check, so the recursive call from GetAllShopType
	/// reopens with the same kinds.
	/// </summary>
	public void OpenShop(ShopKind shop_, SaleKind sale_)
	{
		select_kind_ = shop_;
		sale_kind_ = sale_;
		if (get_all_shop_)
		{
			PoolSystem pool_system = GameSystem.instance.pool_system;
			Transform trans = null;
			pool_system.CreateTag("Shop");
			// One window slot is added per product except id 170600001, then one more, and a
			// product with id 170500001 is appended. For example, three products with one excluded
			// gives three slots and four products.
			for (int i = 0; i < shop_data_.Count; i++)
			{
				if (shop_data_[i].manage_shop_id != 170600001)
				{
					simple_shop_windw_list_.Add(shop_window_);
				}
			}
			simple_shop_windw_list_.Add(shop_window_);
			ShopListData shopListData = new ShopListData();
			shopListData.manage_shop_id = 170500001;
			shop_data_.Add(shopListData);
			switch (select_kind_)
			{
			case ShopKind.Full:
				// Full mode ignores the sale_ argument and uses the kind stored in the menu system
				// instead.
				sale_kind_ = GameSystem.instance.data_system.menu_system.select_shop_kind_;
				trans = pool_system.Spawn("Shop", full_shop_window_, Vector3.zero, Quaternion.identity, base.transform);
				trans.localPosition = Vector3.zero;
				trans.localScale = new Vector3(1f, 0f, 1f);
				manager_ = trans.GetComponent<ShopWindowManager>();
				manager_.SetShopData(select_kind_, sale_kind_, simple_shop_windw_list_, shop_data_, shop_info_);
				manager_.fade_call_back_ = EndGetData;
				manager_.call_back_ = BuyEnd;
				break;
			case ShopKind.Simple:
			case ShopKind.Lua:
				// sale_kind_ as an int must be less than the slot count, or the index throws.
				trans = pool_system.Spawn("Shop", simple_shop_windw_list_[(int)sale_kind_], Vector3.zero, Quaternion.identity, base.transform);
				trans.localPosition = Vector3.zero;
				trans.localScale = new Vector3(1f, 0f, 1f);
				simple_plate_ = trans.GetComponent<ShopSaleList>();
				simple_plate_.GetSaleData(select_kind_, sale_kind_);
				simple_plate_.call_back_ = BuyEnd;
				simple_plate_.cancel_call_back_ = BuyCancel;
				break;
			}
		}
		else
		{
			StartCoroutine(GetAllShopType());
		}
	}

	/// <summary>
	/// Each request is polled once per frame until is_end. The cached data is stored only after
	/// both requests finish, and only then is get_all_shop_ set.
	/// </summary>
	private IEnumerator GetAllShopType()
	{
		getShopListAPI get_shop_api = new getShopListAPI();
		get_shop_api.Request();
		while (true)
		{
			if (get_shop_api.is_end)
			{
				break;
			}
			yield return null;
		}
		shop_info_ = get_shop_api.shop_info;
		getProductListAPI get_prod_api = new getProductListAPI();
		get_prod_api.manage_shop_id = 170100001;
		get_prod_api.Request();
		while (true)
		{
			if (get_prod_api.is_end)
			{
				break;
			}
			yield return null;
		}
		shop_data_ = get_prod_api.shop_data;
		get_all_shop_ = true;
		OpenShop(select_kind_, sale_kind_);
	}

	public void EndGetData()
	{
		if (fade_call_back_ != null)
		{
			fade_call_back_();
		}
	}

	public void BuyEnd(int result)
	{
		// Lua finishes through NextState and skips the branches below.
		if (select_kind_ == ShopKind.Lua)
		{
			NextState("Success");
		}
		else if (select_kind_ == ShopKind.Simple)
		{
			// back_type is set before DespawnAll, so OnDespawned knows to run call_back_.
			simple_plate_.ResetShopData();
			back_type = 0;
			GameSystem.instance.pool_system.DespawnAll("Shop");
		}
		else
		{
			manager_.ResetShopData();
			GameSystem.instance.button_system.state = ButtonState.All;
		}
	}

	/// <summary>
	/// Full mode does nothing on cancel. Lua and Simple are checked separately, but the two modes
	/// exclude each other.
	/// </summary>
	public void BuyCancel()
	{
		if (select_kind_ == ShopKind.Lua)
		{
			NextState("Cancel");
		}
		if (select_kind_ == ShopKind.Simple)
		{
			back_type = 1;
			GameSystem.instance.pool_system.DespawnAll("Shop");
		}
	}

	private void OnDespawned()
	{
		if (back_type == 0)
		{
			if (call_back_ != null)
			{
				call_back_();
			}
		}
		else if (back_type == 1 && cancel_call_back_ != null)
		{
			cancel_call_back_();
		}
	}
}
