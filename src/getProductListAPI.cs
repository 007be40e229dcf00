/*
 * Fetches the products of the shop chosen by manage_shop_id, which must be set before Request. On
 * success the item and shop lists are replaced by the response lists before base success handling
 * runs, so code reacting to it already sees the new data.
 */
using UnityEngine;

using System.Collections.Generic;


using WebClient;
using WebClient.API.shop;
using WebClient.Struct;

public class getProductListAPI : MenuAPIBase<getProductListResponse, WebClient.API.shop.getProductListAPI>
{
	private int manage_shop_id_;
	private List<ShopItemData> item_data_ = new List<ShopItemData>();
	private List<ShopListData> shop_data_ = new List<ShopListData>();

	public List<ShopItemData> item_data
	{
		get { return item_data_; }
		set { item_data_ = value; }
	}

	public List<ShopListData> shop_data
	{
		get { return shop_data_; }
		set
		{
			// The setter copies elements into the existing list, while Success swaps in the
			// response's list object instead.
			shop_data_.Clear();
			foreach (ShopListData tmp_list in value)
			{
				shop_data_.Add(tmp_list);
			}
		}
	}

	public int manage_shop_id
	{
		get { return manage_shop_id_; }
		set { manage_shop_id_ = value; }
	}

	public void Request()
	{
		Initialize();
		API_.Request(session_id, manage_shop_id);
	}

	/// 成功したら処理を行う
	protected override void Success(getProductListResponse res)
	{
		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		item_data_ = res.shop_item_list;
		shop_data_ = res.shop_list;

		base.Success(res);
	}
}
