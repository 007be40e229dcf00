using UnityEngine;

namespace UIParameter
{
	/// <summary>
	/// A label style kept as an asset: colour, gradient, effect and size, each applied only when
	/// its use flag is set.
	/// </summary>
	public class LabelParamObjectType : ScriptableObject
	{
		public bool use_color_ = true;
		public Color color_ = Color.white;

		public bool use_gradient_ = false;
		public Color gradient_top_ = Color.white;
		public Color gradient_bottom_ = Color.white;

		public bool use_effect_ = false;
		public UILabel.Effect effect_style_ = UILabel.Effect.None;
		public Color effect_color_ = Color.black;

		public bool use_font_size_ = false;
		public int font_size_ = 24;

		/// <summary>
		/// Puts this style on label.
		/// </summary>
		public void Apply(UILabel label)
		{
			if (label == null) return;
			if (use_color_) label.color = color_;
			if (use_gradient_)
			{
				label.applyGradient = true;
				label.gradientTop = gradient_top_;
				label.gradientBottom = gradient_bottom_;
			}
			if (use_effect_)
			{
				label.effectStyle = effect_style_;
				label.effectColor = effect_color_;
			}
			if (use_font_size_) label.fontSize = font_size_;
		}
	}
}
