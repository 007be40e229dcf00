using System;
using UnityEngine;

/// <summary>
/// A slider whose value (0..1, snapped to number_of_steps_ when that is 2 or more) is set by
/// code or by dragging its thumb. Each change of the value, from code (e.g. back to a default) or
/// by a drag, is reported with function_name_ (OnDragButton) to event_receiver_ (else to this
/// object and its parents), as an NGUI slider reports its changes; onDragFinished is called when
/// a drag's touch is released.
/// </summary>
public class FixedUISlider : MonoBehaviour
{
	[SerializeField]
	private Transform thumb_;

	//スライダーの長さ(ピクセル)
	[SerializeField]
	private float length_ = 400.0f;

	[SerializeField]
	private int number_of_steps_ = 0;

	[SerializeField, HideInInspector]
	private GameObject event_receiver_;

	[SerializeField]
	private string function_name_ = "OnDragButton";

	[SerializeField]
	private UIWidget foreground_;

	/// <summary>
	/// Called when a drag ends.
	/// </summary>
	public Action onDragFinished;

	private float value_ = 0.0f;
	private bool is_dragging_ = false;

	public float value
	{
		get { return value_; }
		set
		{
			SetByUser(value);
		}
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			is_dragging_ = true;
			return;
		}
		if (!is_dragging_) return;
		is_dragging_ = false;
		if (onDragFinished != null) onDragFinished();
	}

	void OnDrag(Vector2 delta)
	{
		if (length_ <= 0.0f) return;
		SetByUser(value_ + delta.x / length_);
	}

	/// <summary>
	/// Sets the value as a drag would (the receiver hears it).
	/// </summary>
	public void SetByUser(float new_value)
	{
		float snapped = Snap(new_value);
		if (Mathf.Approximately(snapped, value_)) return;
		value_ = snapped;
		Reflect();
		Notify();
	}

	private float Snap(float v)
	{
		v = Mathf.Clamp01(v);
		if (number_of_steps_ >= 2)
		{
			float step = 1.0f / (number_of_steps_ - 1);
			v = Mathf.Round(v / step) * step;
		}
		return v;
	}

	private void Reflect()
	{
		if (thumb_ != null)
		{
			Vector3 pos = thumb_.localPosition;
			pos.x = (value_ - 0.5f) * length_;
			thumb_.localPosition = pos;
		}
		if (foreground_ != null) foreground_.SetDimensions(Mathf.RoundToInt(length_ * value_), foreground_.height);
	}

	private void Notify()
	{
		if (string.IsNullOrEmpty(function_name_)) return;
		if (event_receiver_ != null)
		{
			event_receiver_.SendMessage(function_name_, value_, SendMessageOptions.DontRequireReceiver);
			return;
		}
		for (Transform t = transform; t != null; t = t.parent)
		{
			t.gameObject.SendMessage(function_name_, value_, SendMessageOptions.DontRequireReceiver);
		}
	}
}
