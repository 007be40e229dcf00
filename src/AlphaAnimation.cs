using UnityEngine;

/// <summary>
/// Tweens the alpha of a widget (sprite_, else the first UIWidget on or below this object).
/// </summary>
public class AlphaAnimation : BaseAnimation
{
	[SerializeField, HideInInspector]
	protected UIWidget sprite_;

	public UIWidget sprite
	{
		get
		{
			if (sprite_ == null) sprite_ = GetComponentInChildren<UIWidget>();
			return sprite_;
		}
	}

	/// <summary>
	/// Switches the widget the alpha is put on.
	/// </summary>
	public void SetWidget(UIWidget widget)
	{
		sprite_ = widget;
	}

	protected override void ApplyValue(float value)
	{
		UIWidget widget = sprite;
		if (widget != null) widget.alpha = value;
	}
}
