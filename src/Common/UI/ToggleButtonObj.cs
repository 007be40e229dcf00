using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// ButtonObj that cycles through toggle indexes. A tap sends the message while toggleIndex
	/// still holds the index being left, then moves to the next index (wrapping to 0).
	/// Each index shows its own object (toggle_objects_) and/or sprite (toggle_sprite_names_).
	/// </summary>
	public class ToggleButtonObj : ButtonObj
	{
		[SerializeField]
		protected int toggle_index_ = 0;

		//index毎に表示するオブジェクト
		[SerializeField]
		protected GameObject[] toggle_objects_ = new GameObject[0];

		//index毎のスプライト名
		[SerializeField]
		protected string[] toggle_sprite_names_ = new string[0];

		[SerializeField]
		protected UISprite toggle_sprite_;

		//index数(オブジェクトやスプライト名が無い場合に使う)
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
			bool result = base.push();
			if (result)
			{
				toggleIndex = toggle_index_ >= toggleIndexMax ? 0 : toggle_index_ + 1;
			}
			return result;
		}

		protected void ReflectToggle()
		{
			if (toggle_objects_ != null)
			{
				for (int i = 0; i < toggle_objects_.Length; i++)
				{
					if (toggle_objects_[i] != null) toggle_objects_[i].SetActive(i == toggle_index_);
				}
			}
			if (toggle_sprite_ != null && toggle_sprite_names_ != null
			    && toggle_index_ >= 0 && toggle_index_ < toggle_sprite_names_.Length)
			{
				toggle_sprite_.spriteName = toggle_sprite_names_[toggle_index_];
			}
		}
	}
}
