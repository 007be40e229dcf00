// Part of the NGUI replacement (stand-in for the NGUI plug-in): alpha tween.
using UnityEngine;

/// <summary>Tweens the alpha of the object's widget or panel (or its own value when it has neither).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;
	UIRect mRect;
	bool mCached = false;

	void Cache()
	{
		mCached = true;
		mRect = GetComponent<UIRect>();
	}

	/// <summary>The current alpha.</summary>
	public float value
	{
		get
		{
			if (!mCached) Cache();
			return mRect != null ? mRect.alpha : mAlpha;
		}
		set
		{
			if (!mCached) Cache();
			mAlpha = value;
			if (mRect != null) mRect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	/// <summary>Tweens the object's alpha from its current value to alpha over the duration.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }

	public override void SetEndToCurrentValue() { to = value; }
}
