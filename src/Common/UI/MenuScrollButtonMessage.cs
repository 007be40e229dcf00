/*
 * Routes taps on a menu button that sits inside a drag scroll view to configurable receivers via
 * Unity SendMessage. push chooses between the normal message (with an optional sound) and the
 * long-tap-end message, while SendLongTap fires repeatedly during a hold. Every send path checks
 * and then sets the shared send_button_ lock on the game's button manager, so at most one message
 * gets through until that flag is cleared. OnDrag and Update work together through isDrag:
 * dragging the scroll view disables the collider and cancels the press, and the collider returns
 * once dragging stops.
 */
using UnityEngine;

namespace Common.UI
{
	public class MenuScrollButtonMessage : ButtonLongTap, IButtonSound
	{
		//メッセージを送る対象
		[SerializeField]
		public GameObject target_;

		[SerializeField]
		public BoxCollider collider_;

		//押下時にコールするメッセージ名
		[SerializeField]
		public string functionName_ = "";

		//ドラッグ中
		private bool isDrag = false;

		[SerializeField]
		private GameObject target_longTap_;

		[SerializeField]
		private GameObject target_longTapEnd_;

		[SerializeField]
		private string functionName_longTap_ = "";

		[SerializeField]
		private string functionName_longTapEnd_ = "";

		[SerializeField]
		public MenuDragScrollView scroll_view_;

		[SerializeField]
		private string sound_on_push_ = "";

		public string sound_on_push{ get{return sound_on_push_;} }

		public override bool push()
		{
			bool result;
			// Only a press accepted by the base class sends anything. If a long tap is already
			// running, the release ends it instead of sending the normal message, so a hold never
			// also fires the tap.
			if(result = base.push())
			{
				if(!this.IsLongTapExecuting())
				{
					//Pushサウンド再生
					if(sound_on_push_ != "")GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_);
					Send();
				}
				else{
					this.SendLongTapEnd();
				}
						
			}
			return result;
		}

		/// <summary>
		/// ロングタップ中継続的に送られる
		/// </summary>
		public override void SendLongTap()
		{
			//メッセージ名が空の時、送信不可
			if(this.functionName_longTap_ == "") return;

			//ターゲットが指定されていないときは自分に送る
			if(this.target_longTap_ == null){
				// The fallback is written back into the field, so later calls keep sending to this
				// object.
				this.target_longTap_ = this.gameObject;
			}

			//もしもボタン送信ロックがかかっていたら送らない
			var buttonManager = GameSystem.instance.button_manager;

			if(buttonManager.send_button_ == true) return;

			// The lock is set before sending, so a receiver that triggers another button during
			// the same call finds it already taken.
			buttonManager.send_button_ = true;
			target_longTap_.SendMessage(functionName_longTap_);
		}

		//押してから離した時に送られる メニューではこれ使わない!!
		public override void SendLongTapEnd()
		{
			//タップフラグを下ろしておく
			this.longtap_flag_ = false;

			//メッセージ名が空の時、送信不可
			if(this.functionName_longTapEnd_ == "") return;

			//ターゲットが指定されていないときは自分に送る
			if(this.target_longTapEnd_ == null){
				this.target_longTapEnd_ = this.gameObject;
			}
			
			//もしもボタン送信ロックがかかっていたら送らない
			var buttonManager = GameSystem.instance.button_manager;

			if(buttonManager.send_button_ == true) return;

			buttonManager.send_button_ = true;
			target_longTapEnd_.SendMessage(functionName_longTapEnd_);		}

		public override void OnPress(bool isPressed)
		{
			base.OnPress(isPressed);
		}

		/// <summary>
		/// Drag時にスクロール判定
		/// </summary>
		public void OnDrag()
		{
			if(this.scroll_view_.scrollView != null && this.scroll_view_.scrollView.isDragging)
			{
				// Disabling the collider and sending a release to the base keeps the press from
				// becoming a tap or long tap once the finger is scrolling the list. scroll_view_
				// itself must be assigned, since only its scrollView is null-checked.
				this.collider_.enabled = false;
				this.isDrag = true;
				base.OnPress(false);
			}
		}

		public override void Update()
		{
			if(this.scroll_view_.scrollView != null && !this.scroll_view_.scrollView.isDragging
			   && this.isDrag)
			{
				// Runs only on the first frame after a drag ends, restoring the collider that
				// OnDrag turned off.
				this.collider_.enabled = true;
				this.isDrag = false;
			}
			base.Update();
		}

		private void Send()
		{
			//メッセージ名が空の時、送信不可
			if(string.IsNullOrEmpty(functionName_))
			{
				return;
			}

			//ターゲットが指定されていないときは自分に送る
			if(target_ == null)
				target_ = this.gameObject;

			//もしもボタン送信ロックがかかっていたら送らない
			var buttonManager = GameSystem.instance.button_manager;

			if(buttonManager.send_button_) 
				return;

			buttonManager.send_button_ = true;
			// Unlike the long-tap sends, this passes the button's GameObject as the argument and
			// tolerates a target without a matching method.
			target_.SendMessage(functionName_, this.gameObject, SendMessageOptions.DontRequireReceiver);

		}

	}

}
