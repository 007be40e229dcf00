using UnityEngine;

/// <summary>
/// Tweens the local scale of this object on axis_ (all axes by default): the scale is the tween
/// value itself, so a popup opened from scale (1, 0, 1) grows to 1.
/// </summary>
public class ScaleAnimation : BaseAnimation
{
	public ScaleAnimation()
	{
		axis_ = Axis.XYZ;
	}

	protected override void ApplyValue(float value)
	{
		transform.localScale = SetAxis(transform.localScale, value);
	}
}
