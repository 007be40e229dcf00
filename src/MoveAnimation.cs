using UnityEngine;

/// <summary>
/// Tweens the local position on axis_: the position is the base position (taken when the tween
/// first works, or on Awake after SetParam) plus the tween value.
/// </summary>
public class MoveAnimation : BaseAnimation
{
	protected Vector3 base_position_;
	protected bool has_base_ = false;

	protected override void Awake()
	{
		base.Awake();
		base_position_ = transform.localPosition;
		has_base_ = true;
	}

	/// <summary>
	/// Puts the object back on its base position.
	/// </summary>
	public void BasePositionReset()
	{
		TakeBase();
		transform.localPosition = base_position_;
	}

	/// <summary>
	/// Takes the current position as the base when none is taken yet.
	/// </summary>
	private void TakeBase()
	{
		if (has_base_) return;
		base_position_ = transform.localPosition;
		has_base_ = true;
	}

	protected override void ApplyValue(float value)
	{
		TakeBase();
		Vector3 offset = SetAxis(Vector3.zero, value);
		transform.localPosition = base_position_ + offset;
	}
}
