/*
 * Settings popup around the option plates. Opening it hooks the plate controller's save onto the
 * close callback, and closing through back or retire runs the matching outside callback. The
 * retire path first swaps this popup for a pooled confirmation popup. Confirming there retires;
 * declining reopens settings.
 */
using UnityEngine;
using System;

public class ConfigPopup : PopupBase
{
	public Action back_button_callback;
	public Action retire_button_callback;
	string tag_name;
	[SerializeField]
	GameObject	RetireButton;
	[SerializeField]
	ConfigPlateController controller_;
	[SerializeField]
	UIScrollView	scroll_view_;

	[SerializeField]
	Transform retire_popup_prefab_;
	Transform retire_popup_;	// Chaching

	void Start()
	{
	}

	/// <summary>
	/// Only turns the retire button on; passing false leaves its current active state unchanged.
	/// </summary>
	public void Init( bool retire_button_active = false )
	{
		if( retire_button_active == true )
		{
			RetireButton.SetActive( true );
		}
	}

	void PushBackButton()
	{
		if( back_button_callback != null )
		{
			// Registered on close_callback instead of being called here, so the outside handler
			// runs when PopupBase fires that callback.
			close_callback += BackButtonCallBack;
		}

		// 閉じる
		Close();
	}

	public override void Open()
	{
		// Hooks saving of the chosen settings onto this popup's close.
		close_callback += controller_.CloseCallBack;

		// 小さい上から通常サイズに戻ってくる時はこっち
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);

		// Passes ReadyScrollView as the callback so the scroll view recomputes its position and
		// scroll bar.
		Open(ReadyScrollView);
	}

	// WindowCallBackに渡す用
	void ReadyScrollView()
	{
		scroll_view_.UpdatePosition();	// スクロールビュー更新
		scroll_view_.OnScrollBar();		// スクロール情報更新
	}

	void PushRetireButton()
	{
		if( retire_button_callback != null )
		{
			RetireCloseCallBack();
		}
		
		// 閉じる
		Close();
	}

	// 戻るボタンのコールバック
	void BackButtonCallBack()
	{
		// INFO:クラッシュ回避策
		// PopupBaseが独自に持っている管理データのclose_call_backがこのオブジェクトが破壊された後にも残る。
		// 次にオブジェクトを開いた時にclose_call_backに古いデータが残ってしまう。
		// コールバックを実行した際にmenu_base_がnullになっているのでクラッシュするので万が一発生した時に防ぐため
		close_callback -= BackButtonCallBack;
		
		back_button_callback();
	}

	void RetireCloseCallBack()
	{
		// INFO:クラッシュ回避策
		// PopupBaseが独自に持っている管理データのclose_call_backがこのオブジェクトが破壊された後にも残る。
		// 次にオブジェクトを開いた時にclose_call_backに古いデータが残ってしまう。
		// コールバックを実行した際にmenu_base_がnullになっているのでクラッシュするので万が一発生した時に防ぐため
		close_callback_ -= RetireCloseCallBack;
		
		retire_button_callback();
	}

	void OpenRetirePopup()
	{
		Close(() => {
			// The pool tag depends on the scene and is kept in tag_name so DespawnRetirePopup
			// returns the popup to the same pool.
			if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Menu_Option") tag_name = "Menu";
			else tag_name = "QuestMenu";

			retire_popup_ = GameSystem.instance.pool_system.Spawn(tag_name, retire_popup_prefab_, Vector3.zero, Quaternion.identity, transform.parent);
			// Position and scale are reset after spawning so the popup sits centered at unit size
			// under this popup's parent.
			retire_popup_.localPosition = Vector3.zero;
			retire_popup_.localScale = Vector3.one;

			RetirePopup retire_ = retire_popup_.GetComponent<RetirePopup>();
			
			retire_.ok_call_back_ = () => {
				retire_.Close(() => {
					// On OK the retire callback runs and this popup closes, then the confirmation
					// popup goes back to the pool.
					PushRetireButton();
					DespawnRetirePopup();
				});
			};
			retire_.no_call_back_ = () => {
				retire_.Close(() => {
					// On No the settings popup reopens and the confirmation popup goes back to the
					// pool.
					Open();
					DespawnRetirePopup();
				});
			};
			
			retire_.Open();
		});
	}

	protected override void OnBackKey()
	{
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0003", false );
		PushBackButton();
	}

	void DespawnRetirePopup()
	{
		if( retire_popup_ != null )
		{
			GameSystem.instance.pool_system.Despawn(tag_name, retire_popup_, 0.0f);
			retire_popup_ = null;
		}
	}
}
