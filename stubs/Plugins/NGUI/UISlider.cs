// Part of the NGUI replacement (stand-in for the NGUI plug-in): a progress bar the user can drag.
using UnityEngine;

/// <summary>A progress bar whose value follows drags along it; a release ends the drag (onDragFinished).</summary>
public class UISlider : UIProgressBar
{
	bool mDragged = false;

	protected virtual void OnPress(bool isPressed)
	{
		if (!isActiveAndEnabled) return;
		if (isPressed) { mDragged = false; return; }
		if (mDragged && onDragFinished != null)
		{
			mDragged = false;
			onDragFinished();
		}
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!isActiveAndEnabled) return;
		UIWidget bar = backgroundWidget != null ? backgroundWidget : foregroundWidget;
		if (bar == null) return;
		float length = isHorizontal ? bar.width : bar.height;
		if (length <= 0f) return;
		float d = isHorizontal ? delta.x : delta.y;
		if (mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom) d = -d;
		mDragged = true;
		value = mValue + d / length;
	}
}
