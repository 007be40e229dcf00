/*
 * Requests the shop list with request type 1 and keeps the response's shop info. The field is
 * replaced before base success handling runs.
 */
using UnityEngine;

using System.Collections.Generic;


using WebClient;
using WebClient.API.shop;
using WebClient.Struct;

public class getShopListAPI : MenuAPIBase<getShopListResponse, WebClient.API.shop.getShopListAPI>
{
	private List<ShopInfo> shop_info_ = new List<ShopInfo>();
	public List<ShopInfo> shop_info
	{
		get { return shop_info_; }
		set
		{
			// Assignment copies the elements into the current list rather than keeping the
			// caller's list object.
			shop_info_.Clear();
			foreach (ShopInfo tmp in value)
			{
				shop_info_.Add(tmp);
			}
		}
	}

	public void Request()
	{
		Initialize();
		int request_type = 0;
		request_type = 1;
		API_.Request(session_id, request_type);
	}

	/// 成功したら処理を行う
	protected override void Success(getShopListResponse res)
	{
		shop_info_ = res.shop_info;
		
		base.Success(res);
	}
}
