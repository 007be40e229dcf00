/*
 * Shows one package icon. SetPackageData stores the package info and callback, starts a countdown
 * from the info's limit time and the time user data was received, and loads the icon sprite from
 * an asset bundle. A tap sets buttons to Popup and passes the package id to the callback.
 */
using UnityEngine;
using WebClient.Struct;

public class HomePackageIcon : MonoBehaviour {
	/// <summary>
	/// パッケージを購入する用のスクリプトのコールバック
	/// </summary>
	public System.Action<int> call_back_;

	/// <summary>
	/// パッケージのデータ
	/// </summary>
	public PackageInfo info_;

	/// <summary>
	/// カウントダウンする
	/// </summary>
	[SerializeField]
	private MenuCountDown count_down_;

	/// <summary>
	/// アイコン画像を管理するスクリプト
	/// </summary>
	[SerializeField]
	private AssetBundleSprite sprite_;

	/// <summary>
	/// タップを感知するコライダー
	/// </summary>
	[SerializeField]
	private BoxCollider box_collider_;

	[SerializeField]
	private MenuMoveAnimation animation_;

	public BoxCollider box_collider { get { return box_collider_; } }
	public MenuMoveAnimation anim { get { return animation_; } }

	/// <summary>
	/// アイコンにパッケージデータをセットする。
	/// </summary>
	/// <param name="info"></param>
	/// <param name="call_back"></param>
	public void SetPackageData( PackageInfo info, System.Action<int> call_back ) {
		MenuSystem menu = GameSystem.instance.data_system.menu_system;
		call_back_ = call_back;

		info_ = info;

		count_down_.SetStartCountDown( info_.limit_time, menu.user_data_recieved_time_ );

		// The icon id is zero-padded to nine digits, so icon_id 42 loads package_icon_000000042.
		sprite_.LoadTexture( "AssetBundle/Icon/", "packageicon", string.Format( "package_icon_{0:D9}", info.icon_id ), false );
	}

	/// <summary>
	/// アイコンタッチ時の処理
	/// </summary>
	public void PushIcon() {
		GameSystem.instance.button_system.state = ButtonState.Popup;
		if( call_back_ != null ) {
			call_back_( info_.package_id );
		}
	}
}
