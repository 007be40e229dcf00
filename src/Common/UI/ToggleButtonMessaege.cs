using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Sprite button that cycles through toggle indexes: a tap first moves to the next index
	/// (wrapping to 0) and then sends the message, so the receiver reads the new toggleIndex.
	/// Each index shows its own sprite (toggle_sprite_names_) and/or object (toggle_objects_).
	/// </summary>
	public class ToggleButtonMessaege : ButtonMessage
	{
		[SerializeField]
		protected int toggle_index_ = 0;

		[SerializeField]
		protected string[] toggle_sprite_names_ = new string[0];

		[SerializeField]
		protected GameObject[] toggle_objects_ = new GameObject[0];

		//index数(スプライト名やオブジェクトが無い場合に使う)
		[SerializeField]
		protected int toggle_count_ = 2;

		public int toggleIndex
		{
			get { return toggle_index_; }
			set
			{
				toggle_index_ = value;
				ReflectToggle();
			}
		}

		/// <summary>
		/// The largest index.
		/// </summary>
		public int toggleIndexMax
		{
			get
			{
				int count = Mathf.Max(toggle_count_, Mathf.Max(toggle_objects_ != null ? toggle_objects_.Length : 0,
				                                               toggle_sprite_names_ != null ? toggle_sprite_names_.Length : 0));
				return Mathf.Max(count, 1) - 1;
			}
		}

		public override void Start()
		{
			base.Start();
			ReflectToggle();
		}

		public override bool push()
		{
			if (!is_active) return false;
			SetPushSprite(false);
			toggleIndex = toggle_index_ >= toggleIndexMax ? 0 : toggle_index_ + 1;
			Send();
			return true;
		}

		protected void ReflectToggle()
		{
			if (toggle_sprite_names_ != null && toggle_index_ >= 0 && toggle_index_ < toggle_sprite_names_.Length)
			{
				UISprite s = sprite;
				if (s != null && !string.IsNullOrEmpty(toggle_sprite_names_[toggle_index_]))
				{
					s.spriteName = toggle_sprite_names_[toggle_index_];
				}
			}
			if (toggle_objects_ != null)
			{
				for (int i = 0; i < toggle_objects_.Length; i++)
				{
					if (toggle_objects_[i] != null) toggle_objects_[i].SetActive(i == toggle_index_);
				}
			}
		}
	}
}
