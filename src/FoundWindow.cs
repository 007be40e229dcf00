/*
 * Popup for a found user. A plate shows the user's data, and each tap handler calls Close with a
 * callback: follow and detail pass the stored data to the callbacks given to Initialize, and
 * cancel passes the close callback. When the user is already followed, the follow button is grey
 * and its collider is disabled.
 */
using UnityEngine;

/// <summary>
/// フォロー確認ウインドウ
/// </summary>
public class FoundWindow : PopupBase {
	[SerializeField] FollowPlate plate_;			///< プレート
	[SerializeField] string plate_button1_text_key_;///< フォロー申請ボタンテキスト


	/// <summary>
	/// Kept from Initialize and forwarded by whichever tap handler runs.
	/// </summary>
	FollowAPI.FollowCommonData in_data_;			///< プレートに反映させるデータ
	System.Action<FollowAPI.FollowCommonData> tap_follow_callback_; 
	System.Action<FollowAPI.FollowCommonData> tap_detail_callback_;
	WindowCallBack on_closed_callback_;
	
	/// フォローの白ボタン
	[SerializeField]
	UISprite button_follow_sprite_;
	
	/// フォローの白ボタン
	[SerializeField]
	BoxCollider button_follow_collider_;
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="data">データ</param>
	/// <param name="is_already_followed">既にフォローしてるか</param>
	public void Initialize
	(
		FollowAPI.FollowCommonData data,
		bool is_already_followed,
		System.Action<FollowAPI.FollowCommonData> on_tap_yes,
		System.Action<FollowAPI.FollowCommonData> on_tap_detail,
		WindowCallBack on_close_callback
	){
		in_data_ = data;
		tap_follow_callback_ = on_tap_yes;
		tap_detail_callback_ = on_tap_detail;
		on_closed_callback_ = on_close_callback;
		
		//プレートのイニシャライズ
		plate_.InitializeInstance(null, TapDetal, null, null, plate_button1_text_key_, 
		                           string.Empty, string.Empty);
		
		//プレートに情報を反映
		plate_.UpdateInformation(in_data_, 0);
		//既にフォローしているか
		button_follow_sprite_.color = (is_already_followed == false) ? 
				Color.white : Color.gray;
		//フォローできるかどうか
		button_follow_collider_.enabled = (is_already_followed == false); 
	}
	
	/// <summary>
	/// キャンセルボタンを押した時
	/// </summary>
	void TapCancel()
	{
		Close(on_closed_callback_);
	}
	
	/// <summary>
	/// 申請ボタンを押した時
	/// </summary>
	void TapNext()
	{
		Close(()=>
		      {
			tap_follow_callback_.Invoke(in_data_);
		});
	}
	
	/// <summary>
	/// 詳細ボタンを押した時
	/// </summary>
	void TapDetal(int idx_no_mean)
	{
		// The plate's index argument is ignored; the stored in_data_ is what reaches the detail
		// callback.
		Close(()=>
		      {
			tap_detail_callback_.Invoke(in_data_);
		});
	}
	
	protected override void OnBackKey()
	{
		// The back key plays a sound effect and then closes the popup the same way cancel does.
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003",false);
		TapCancel();
	}
}
