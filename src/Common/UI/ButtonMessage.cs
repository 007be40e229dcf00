using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Sprite button that sends functionName_ to target_ (itself when unset) when tapped, passing
	/// its own GameObject.
	/// </summary>
	public class ButtonMessage : ButtonSprite
	{
		//メッセージを送る対象
		[SerializeField, HideInInspector]
		public GameObject target_;

		//押下時にコールするメッセージ名
		[SerializeField]
		public string functionName_ = string.Empty;

		[SerializeField]
		protected string sound_on_push_ = string.Empty;

		public override bool push()
		{
			bool result = base.push();
			if (result)
			{
				Send();
			}
			return result;
		}

		protected virtual void Send()
		{
			//メッセージ名が空の時、送信不可
			if (string.IsNullOrEmpty(functionName_)) return;

			//もしもボタン送信ロックがかかっていたら送らない
			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return;
			button_manager.send_button_ = true;

			if (!string.IsNullOrEmpty(sound_on_push_))
			{
				GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_);
			}

			//ターゲットが指定されていないときは自分に送る
			if (target_ == null) target_ = gameObject;
			target_.SendMessage(functionName_, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
