// Part of the NGUI replacement (stand-in for the NGUI plug-in): a button's look per state.
using UnityEngine;

/// <summary>Tracks a button's state (normal, hover, pressed, disabled) from the touch messages and tints
/// the target widget with the state's colour.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>Object whose widget is tinted; this object when null.</summary>
	[HideInInspector] public GameObject tweenTarget;

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	/// <summary>Length of the colour change (the stand-in changes at once).</summary>
	public float duration = 0.2f;

	protected State mState = State.Normal;
	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;

	/// <summary>Current state; setting it applies the state's look.</summary>
	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>Colour of the normal state.</summary>
	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal && mWidget != null) mWidget.color = value;
		}
	}

	/// <summary>Whether the button reacts.</summary>
	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	protected virtual void Awake()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled && isActiveAndEnabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled || !isActiveAndEnabled) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	/// <summary>Applies the state's colour to the target widget.</summary>
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}
