/*
 * Buys a single package item through the inherited sale flow. SetPackageData stores the item, sets
 * SetWindow as the fade callback and loads Home package sale data. SetWindowData stores the item
 * and opens at once. SetWindow makes the item the only entry in item_data_ and calls BuyItem with
 * ReturnData as the result callback.
 */
using UnityEngine;
using WebClient.Struct;

/// <summary>
/// パッケージを購入するためのスクリプト
/// </summary>
public class HomePackage : SaleListBase {
	public System.Action<ShopItemData> call_back = null;

	private ShopItemData shop_data_ = null;

	/// <summary>
	/// パッケージの データをセットする
	/// </summary>
	/// <param name="data"></param>
	public void SetPackageData( ShopItemData data ) {

		shop_data_ = new ShopItemData();
		shop_data_ = data;

		fade_call_back_ = SetWindow;

		sale_kind_ = SaleKind.Package;
		shop_kind_ = ShopKind.Home;
		GetSaleData( ShopKind.Home, SaleKind.Package );
	}

	/// <summary>
	/// パッケージデータをセットして、ウィンドウを開く
	/// </summary>
	/// <param name="data"></param>
	public void SetWindowData( ShopItemData data ) {
		shop_data_ = new ShopItemData();
		shop_data_ = data;

		SetWindow();
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void SetWindow() {
		sale_kind_ = SaleKind.Package;
		shop_kind_ = ShopKind.Home;

		//アイテムの情報をセットする
		item_data_.Clear();
		item_data_.Add( shop_data_ );

		call_back_ = ReturnData;

		BuyItem( shop_data_ );
	}

	public void ReturnData( int success ) {
		// Buttons stay Off when call_back is set, so that callback owns restoring them; without
		// one they return to Normal.
		GameSystem.instance.button_system.state = ButtonState.Off;
		if( call_back != null ) {
			call_back( shop_data_ );
		} else {
			GameSystem.instance.button_system.state = ButtonState.Normal;
		}
	}
}
