// Part of the NGUI replacement (stand-in for the NGUI plug-in): a clickable button.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A button: on OnClick, while enabled (component, object and collider), runs its onClick list.
/// It also swaps the target sprite per state when state sprites are set.</summary>
public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	/// <summary>Keep the pressed look while a drag leaves the button.</summary>
	public bool dragHighlight = false;

	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	/// <summary>Run on click.</summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	string mNormalSprite;
	UISprite mSprite;

	/// <summary>False when the component is off or its collider (if any) is off; setting it turns the collider
	/// (or, without one, the component) on or off.</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>Sprite of the normal state.</summary>
	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && mNormalSprite == null) mNormalSprite = mSprite.spriteName;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isActiveAndEnabled || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite == null) return;
		string name;
		switch (state)
		{
			case State.Hover: name = hoverSprite; break;
			case State.Pressed: name = pressedSprite; break;
			case State.Disabled: name = disabledSprite; break;
			default: name = mNormalSprite; break;
		}
		if (!string.IsNullOrEmpty(name)) mSprite.spriteName = name;
	}
}
