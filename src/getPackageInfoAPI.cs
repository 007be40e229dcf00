/*
 * Fetches one shop package by id. After success, item_data returns the response's ShopItemData;
 * before that it returns an empty ShopItemData.
 */
using UnityEngine;



using WebClient;
using WebClient.API.shop;
using WebClient.Struct;

public class getPackageInfoAPI : MenuAPIBase<getPackageInfoResponse, WebClient.API.shop.getPackageInfoAPI>
{
	private ShopItemData item_data_ = new ShopItemData();

	public ShopItemData item_data
	{
		get { return item_data_; }
	}

	public void Request(int package_id)
	{
		Initialize();
		API_.Request(session_id, package_id);
	}

	/// 成功したら処理を行う
	protected override void Success(getPackageInfoResponse res)
	{
		base.Success(res);

		this.item_data_ = res.shop_item_data;
	}
}
