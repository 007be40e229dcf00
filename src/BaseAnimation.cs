using System;
using UnityEngine;

/// <summary>
/// Base of the UI tweens: moves a value from param_start_ to param_end_ along animation_ as time
/// passes (Time.deltaTime times playSpeed, or reverseSpeed going back), hands it to
/// ApplyValue every frame and calls end_call_back_ when it arrives. With auto_stop_ the component
/// disables itself at the end, which is what isEnd() reports.
/// </summary>
public abstract class BaseAnimation : MonoBehaviour
{
	/// <summary>
	/// Axis a tween works on.
	/// </summary>
	public enum Axis
	{
		X = 0,
		Y = 1,
		Z = 2,
		XY = 3,
		XYZ = 4,
	}

	//有効になったら自動で再生
	[SerializeField]
	protected bool auto_play_ = false;

	//終わったら自分を無効にする
	[SerializeField]
	protected bool auto_stop_ = true;

	//ループ再生
	[SerializeField]
	protected bool loop_ = false;

	[SerializeField]
	protected AnimationCurve animation_ = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

	//1秒あたりの進み(1なら1秒で終わる)
	public float playSpeed = 1.0f;
	public float reverseSpeed = 1.0f;

	public float param_start_ = 0.0f;
	public float param_end_ = 1.0f;

	[SerializeField]
	protected Axis axis_ = Axis.X;

	/// <summary>
	/// Called once each time the tween arrives at its end (either direction).
	/// </summary>
	public Action end_call_back_;

	//0:開始 1:終了
	protected float time_ = 0.0f;
	protected bool is_reverse_ = false;
	protected bool is_playing_ = false;
	private bool auto_played_ = false;

	public float paramStart
	{
		get { return param_start_; }
		set { param_start_ = value; }
	}

	public float paramEnd
	{
		get { return param_end_; }
		set { param_end_ = value; }
	}

	/// <summary>
	/// Progress 0..1.
	/// </summary>
	public float progress { get { return time_; } }

	public bool is_playing { get { return is_playing_; } }

	/// <summary>
	/// The current value (between param_start_ and param_end_ on the curve).
	/// </summary>
	public float value { get { return Evaluate(time_); } }

	/// <summary>
	/// Takes the state the tween works from (base position, target widget...). Called again
	/// after the parameters change.
	/// </summary>
	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
		if (auto_play_ && !is_playing_ && !auto_played_)
		{
			auto_played_ = true;
			play();
		}
	}

	/// <summary>
	/// Plays from the start towards the end.
	/// </summary>
	public virtual void play()
	{
		is_reverse_ = false;
		time_ = 0.0f;
		Begin();
	}

	/// <summary>
	/// Plays from the end back to the start.
	/// </summary>
	public virtual void reverse()
	{
		is_reverse_ = true;
		time_ = 1.0f;
		Begin();
	}

	/// <summary>
	/// Turns the direction of a running tween (true: towards the start) without jumping.
	/// </summary>
	public virtual void invert(bool to_reverse)
	{
		is_reverse_ = to_reverse;
		Begin();
	}

	/// <summary>
	/// True when the tween is not running.
	/// </summary>
	public virtual bool isEnd()
	{
		return !is_playing_ || !enabled;
	}

	/// <summary>
	/// Stops at the start value.
	/// </summary>
	public virtual void reset()
	{
		Stop(0.0f);
	}

	/// <summary>
	/// Stops at the end value.
	/// </summary>
	public virtual void resetEnd()
	{
		Stop(1.0f);
	}

	/// <summary>
	/// Back to the state before any play (the start value, stopped).
	/// </summary>
	public virtual void init()
	{
		is_reverse_ = false;
		Stop(0.0f);
	}

	protected virtual void Update()
	{
		if (!is_playing_)
		{
			// Never played: nothing to do, and isEnd() must read true.
			if (auto_stop_) enabled = false;
			return;
		}

		float speed = is_reverse_ ? reverseSpeed : playSpeed;
		float step = Time.deltaTime * speed;
		bool arrived = false;
		if (is_reverse_)
		{
			time_ -= step;
			if (time_ <= 0.0f)
			{
				time_ = 0.0f;
				arrived = true;
			}
		}
		else
		{
			time_ += step;
			if (time_ >= 1.0f)
			{
				time_ = 1.0f;
				arrived = true;
			}
		}
		Apply();

		if (!arrived) return;

		if (loop_)
		{
			time_ = is_reverse_ ? 1.0f : 0.0f;
		}
		else
		{
			is_playing_ = false;
			if (auto_stop_) enabled = false;
		}
		if (end_call_back_ != null) end_call_back_();
	}

	protected void Begin()
	{
		is_playing_ = true;
		enabled = true;
		Apply();
	}

	protected void Stop(float time)
	{
		time_ = time;
		is_playing_ = false;
		Apply();
		if (auto_stop_) enabled = false;
	}

	protected float Evaluate(float t)
	{
		float rate = animation_ != null ? animation_.Evaluate(t) : t;
		return param_start_ + (param_end_ - param_start_) * rate;
	}

	protected void Apply()
	{
		ApplyValue(Evaluate(time_));
	}

	/// <summary>
	/// Puts the tween's value onto its target.
	/// </summary>
	protected abstract void ApplyValue(float value);

	/// <summary>
	/// Writes value into the axes of v that axis_ names.
	/// </summary>
	protected Vector3 SetAxis(Vector3 v, float value)
	{
		switch (axis_)
		{
			case Axis.X: v.x = value; break;
			case Axis.Y: v.y = value; break;
			case Axis.Z: v.z = value; break;
			case Axis.XY: v.x = value; v.y = value; break;
			case Axis.XYZ: v.x = value; v.y = value; v.z = value; break;
		}
		return v;
	}
}
