using UnityEngine;

/// <summary>
/// Tweens the local position from base_trans along param_move: the position is
/// base_trans + param_move * value (value from param_start_ 0 to param_end_ 1 by default).
/// </summary>
public class TransAnimation : BaseAnimation
{
	//基準座標
	public Vector3 base_trans = Vector3.zero;

	//移動量
	public Vector3 param_move = Vector3.zero;

	[SerializeField]
	protected bool base_from_position_ = true;

	private bool has_base_ = false;

	protected override void Awake()
	{
		base.Awake();
		TakeBase();
	}

	private void TakeBase()
	{
		if (has_base_) return;
		has_base_ = true;
		if (base_from_position_) base_trans = transform.localPosition;
	}

	protected override void ApplyValue(float value)
	{
		TakeBase();
		transform.localPosition = base_trans + param_move * value;
	}
}
