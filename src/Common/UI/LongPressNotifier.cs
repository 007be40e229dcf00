using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Sends long_press_function_ to target_ (itself when unset) once the touch has been held for
	/// long_press_time_ seconds, and press_function_ on a plain tap (when set). Works only while
	/// the ButtonSystem state allows state_.
	/// </summary>
	public class LongPressNotifier : Button
	{
		[SerializeField, HideInInspector]
		public GameObject target_;

		//タップ時のメッセージ名(空なら送らない)
		[SerializeField]
		public string press_function_ = string.Empty;

		//長押し時のメッセージ名
		[SerializeField]
		public string long_press_function_ = string.Empty;

		[SerializeField]
		public float long_press_time_ = 0.5f;

		private float press_time_ = 0.0f;
		private bool notified_ = false;

		public override void OnPress(bool isPressed)
		{
			if (isPressed)
			{
				press_time_ = 0.0f;
				notified_ = false;
			}
			base.OnPress(isPressed);
		}

		public override void Update()
		{
			if (!is_pressed_ || notified_) return;
			if (!is_active)
			{
				is_pressed_ = false;
				return;
			}
			press_time_ += Time.deltaTime;
			if (press_time_ >= long_press_time_)
			{
				notified_ = true;
				Send(long_press_function_);
			}
		}

		public override bool push()
		{
			// The release that ends a long press is not a tap.
			if (notified_)
			{
				notified_ = false;
				return false;
			}
			bool result = base.push();
			if (result)
			{
				Send(press_function_);
			}
			return result;
		}

		public override void ResetPressed()
		{
			base.ResetPressed();
			press_time_ = 0.0f;
			notified_ = false;
		}

		private void Send(string function_name)
		{
			if (string.IsNullOrEmpty(function_name)) return;
			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return;
			button_manager.send_button_ = true;
			if (target_ == null) target_ = gameObject;
			target_.SendMessage(function_name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
