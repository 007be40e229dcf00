using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// The common button: when tapped it sends function_name to its target (itself when unset),
	/// passing function_state, so a receiver may take a bool (false: shown greyed, the tap is
	/// reported as not possible) or nothing. With state Off it is greyed and does not work at all.
	/// </summary>
	public class ButtonObj : Button
	{
		//機能しているか(falseでもタップは送られ、引数で知らされる)
		[SerializeField]
		protected bool function_state_ = true;

		//メッセージを送る対象
		[SerializeField, HideInInspector]
		protected GameObject target_;

		//押下時にコールするメッセージ名
		[SerializeField]
		protected string function_name_ = string.Empty;

		//押下時のSE
		[SerializeField]
		protected string sound_on_push_ = string.Empty;

		//無効時に色を変えるウィジェット
		[SerializeField]
		protected UIWidget color_widget_;

		[SerializeField]
		protected Color on_color_ = Color.white;

		[SerializeField]
		protected Color off_color_ = new Color(0.5f, 0.5f, 0.5f, 1.0f);

		public GameObject target
		{
			get { return target_; }
			set { target_ = value; }
		}

		public string function_name
		{
			get { return function_name_; }
			set { function_name_ = value; }
		}

		/// <summary>
		/// A button whose prefab names no method sends in_function_name to in_target; one that names
		/// one keeps it.
		/// </summary>
		public void SetDefaultMessage(GameObject in_target, string in_function_name)
		{
			if (!string.IsNullOrEmpty(function_name_)) return;
			function_name_ = in_function_name;
			target_ = in_target;
		}

		public override ButtonState state
		{
			get { return state_; }
			set
			{
				state_ = value;
				ReflectColor();
			}
		}

		public bool function_state
		{
			get { return function_state_; }
			set
			{
				function_state_ = value;
				ReflectColor();
			}
		}

		public override bool push()
		{
			bool result = base.push();
			if (result)
			{
				Send();
			}
			return result;
		}

		/// <summary>
		/// Sends the message with function_state; one button per frame (ButtonManager.send_button_).
		/// </summary>
		protected virtual void Send()
		{
			if (string.IsNullOrEmpty(function_name_)) return;

			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return;
			button_manager.send_button_ = true;

			if (!string.IsNullOrEmpty(sound_on_push_))
			{
				GameSystem.instance.sound_ctrl.PlaySE(sound_on_push_);
			}

			if (target_ == null) target_ = gameObject;
			target_.SendMessage(function_name_, function_state_, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Greys the colour widget while the button is Off or not functional.
		/// </summary>
		protected void ReflectColor()
		{
			if (color_widget_ == null) return;
			bool off = state_ == ButtonState.Off || !function_state_;
			color_widget_.color = off ? off_color_ : on_color_;
		}
	}
}
