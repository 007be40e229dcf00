// Part of the NGUI replacement (stand-in for the NGUI plug-in): base of the tweens.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>Play direction.</summary>
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

/// <summary>Animates a value from 0 to 1 (tweenFactor) over duration seconds of frame time while enabled,
/// after delay; the subclass maps the factor to its value. At the end (style Once) it disables itself and
/// runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished list is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;

	/// <summary>Use unscaled time.</summary>
	public bool ignoreTimeScale = true;

	/// <summary>Seconds before the tween starts moving.</summary>
	public float delay = 0f;

	/// <summary>Seconds from one end to the other.</summary>
	public float duration = 1f;

	/// <summary>Group number, free for the user.</summary>
	public int tweenGroup = 0;

	/// <summary>Run when a Once tween reaches its end.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>Object that gets callWhenFinished at the end.</summary>
	[HideInInspector] public GameObject eventReceiver;

	/// <summary>Message sent to eventReceiver at the end.</summary>
	public string callWhenFinished;

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	bool mForward = true;

	/// <summary>Change of the factor per second, negative when playing in reverse.</summary>
	public float amountPerDelta
	{
		get
		{
			float a = duration > 0f ? 1f / duration : 1000f;
			return mForward ? a : -a;
		}
	}

	/// <summary>Progress from 0 (from) to 1 (to); setting it samples the value there.</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); }
	}

	/// <summary>Direction the tween plays in.</summary>
	public AnimationOrTween.Direction direction
	{
		get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
	}

	protected virtual void Start()
	{
		Update();
	}

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			delta = 0f;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = !mForward; }
			else if (mFactor < 0f) { mFactor = -mFactor; mForward = !mForward; }
			mFactor = Mathf.Clamp01(mFactor);
		}

		if (style == Style.Once && (duration <= 0f || (mForward && mFactor >= 1f) || (!mForward && mFactor <= 0f)))
		{
			mFactor = Mathf.Clamp01(mFactor);
			if (duration <= 0f) mFactor = mForward ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			mStarted = false;
			Finish();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	void Finish()
	{
		UITweener previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			current = previous;
		}
	}

	/// <summary>Makes the callback the only one run at the end.</summary>
	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	/// <summary>Makes the delegate the only one run at the end.</summary>
	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

	/// <summary>Adds a callback run at the end.</summary>
	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	/// <summary>Adds a delegate run at the end.</summary>
	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

	/// <summary>Removes a delegate run at the end.</summary>
	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	/// <summary>Maps the factor through the easing method and applies it.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = 1f - Bounce(1f - val); break;
			case Method.BounceOut: val = Bounce(val); break;
		}
		OnUpdate(val, isFinished);
	}

	static float Bounce(float t)
	{
		// Three shrinking bounces ending at 1.
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	/// <summary>Plays towards the end (forward) or the start, from the current factor (a tween already at that
	/// end finishes on its next frame; ResetToBeginning plays it again).</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		if (!enabled) mStarted = false;
		enabled = true;
	}

	/// <summary>Plays from the current factor towards 1.</summary>
	public void PlayForward() { Play(true); }

	/// <summary>Plays from the current factor towards 0.</summary>
	public void PlayReverse() { Play(false); }

	/// <summary>Plays the other way.</summary>
	public void Toggle() { Play(!mForward); }

	/// <summary>Goes back to the start of the current direction (0 forward, 1 in reverse) and samples it.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>Applies the eased factor to the animated value.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Makes the current value the start.</summary>
	public virtual void SetStartToCurrentValue() { }

	/// <summary>Makes the current value the end.</summary>
	public virtual void SetEndToCurrentValue() { }

	/// <summary>The object's tween of type T (added if missing), restarted from 0 over the duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mForward = true;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}
