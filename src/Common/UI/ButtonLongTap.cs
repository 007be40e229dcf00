using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Button that tells a tap from a long tap. Held for long_tap_time_ seconds, it starts a long
	/// tap and calls SendLongTap() every frame while held; the release that ends a long tap still
	/// arrives as push(), where IsLongTapExecuting() tells the two apart.
	/// </summary>
	public class ButtonLongTap : Button
	{
		//ロングタップと判定するまでの秒数
		[SerializeField]
		protected float long_tap_time_ = 0.5f;

		//ロングタップ中
		protected bool longtap_flag_ = false;

		//押してからの経過時間
		protected float press_time_ = 0.0f;

		public bool IsLongTapExecuting()
		{
			return longtap_flag_;
		}

		public override void OnPress(bool isPressed)
		{
			if (isPressed)
			{
				// A new touch starts fresh, even if an earlier long tap never got its release.
				longtap_flag_ = false;
				press_time_ = 0.0f;
			}
			base.OnPress(isPressed);
		}

		public override void Update()
		{
			if (!is_pressed_) return;
			if (!is_active)
			{
				is_pressed_ = false;
				return;
			}
			press_time_ += Time.deltaTime;
			if (press_time_ >= long_tap_time_)
			{
				longtap_flag_ = true;
				SendLongTap();
			}
		}

		public override void ResetPressed()
		{
			base.ResetPressed();
			longtap_flag_ = false;
			press_time_ = 0.0f;
		}

		/// <summary>
		/// Sent every frame while a long tap lasts.
		/// </summary>
		public virtual void SendLongTap()
		{
		}

		/// <summary>
		/// Sent on the release that ends a long tap.
		/// </summary>
		public virtual void SendLongTapEnd()
		{
			longtap_flag_ = false;
		}
	}
}
