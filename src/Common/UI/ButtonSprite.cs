using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Button drawn by one sprite: push_on while it is held down, push_off otherwise.
	/// </summary>
	public class ButtonSprite : Button
	{
		//ボタンのスプライト
		[SerializeField, HideInInspector]
		protected UISprite sprite_;

		//プッシュ中のスプライト名
		[SerializeField]
		protected string push_on_ = string.Empty;

		//プッシュ前(初期表示)のスプライト名
		[SerializeField]
		protected string push_off_ = string.Empty;

		public UISprite sprite
		{
			get
			{
				if (sprite_ == null) sprite_ = GetComponent<UISprite>();
				return sprite_;
			}
		}

		public string push_on
		{
			get { return push_on_; }
			set { push_on_ = value; }
		}

		public string push_off
		{
			get { return push_off_; }
			set { push_off_ = value; }
		}

		public override void OnPress(bool isPressed)
		{
			base.OnPress(isPressed);
			SetPushSprite(is_pressed_);
		}

		public override bool push()
		{
			SetPushSprite(false);
			return base.push();
		}

		public override void ResetPressed()
		{
			base.ResetPressed();
			SetPushSprite(false);
		}

		/// <summary>
		/// Shows the held or the released sprite (nothing when that name is empty).
		/// </summary>
		protected void SetPushSprite(bool pressed)
		{
			string name = pressed ? push_on_ : push_off_;
			if (string.IsNullOrEmpty(name)) return;
			UISprite s = sprite;
			if (s != null) s.spriteName = name;
		}
	}
}
