using UnityEngine;

/// <summary>
/// Tweens the alpha of a label (label_, else the first UILabel on or below this object).
/// </summary>
public class AlphaAnimationLabel : BaseAnimation
{
	[SerializeField, HideInInspector]
	protected UILabel label_;

	public UILabel label
	{
		get
		{
			if (label_ == null) label_ = GetComponentInChildren<UILabel>();
			return label_;
		}
	}

	protected override void ApplyValue(float value)
	{
		UILabel l = label;
		if (l != null) l.alpha = value;
	}
}
