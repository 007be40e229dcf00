using System;
using UnityEngine;

/// <summary>
/// Tweens a plain number: vol_param holds it and OnTween receives it every frame.
/// </summary>
public class VolumAnimation : BaseAnimation
{
	public Action<float> OnTween;

	private float vol_param_ = 0.0f;

	public float vol_param { get { return vol_param_; } }

	protected override void ApplyValue(float value)
	{
		vol_param_ = value;
		if (OnTween != null) OnTween(value);
	}
}
