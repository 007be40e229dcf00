// Part of the NGUI replacement (stand-in for the NGUI plug-in): widget geometry helpers.
using UnityEngine;

/// <summary>Geometry helpers for widgets.</summary>
public static class NGUIMath
{
	/// <summary>Bounds of every active widget below the transform (itself included), in the transform's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans, false);
	}

	/// <summary>Bounds of the widgets below content, in relativeTo's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		return CalculateRelativeWidgetBounds(relativeTo, content, false);
	}

	/// <summary>Bounds of the widgets below content, in relativeTo's local space; inactive ones too if asked.
	/// With no widget the bounds are empty, at the origin.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		if (relativeTo == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in widgets)
		{
			if (!considerInactive && !w.enabled) continue;
			Vector3[] corners = w.worldCorners;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 p = relativeTo.InverseTransformPoint(corners[i]);
				if (!any) { min = p; max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}

	/// <summary>Position of the pivot inside a rectangle: x from 0 (left) to 1 (right), y from 0 (bottom) to 1 (top).</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Fraction of the way to move this frame for a spring of the given strength (frame-rate independent).</summary>
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime <= 0f) return 0f;
		return 1f - Mathf.Exp(-strength * deltaTime);
	}
}
