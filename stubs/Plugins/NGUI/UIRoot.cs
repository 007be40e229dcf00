// Part of the NGUI replacement (stand-in for the NGUI plug-in): the top of a UI hierarchy.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Top of a UI hierarchy, holding the virtual screen size the UI is laid out for.</summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	/// <summary>Enabled roots.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	/// <summary>How the UI scales with the screen.</summary>
	public Scaling scalingStyle = Scaling.Constrained;

	/// <summary>Virtual screen width the UI is laid out for.</summary>
	public int manualWidth = 1280;

	/// <summary>Virtual screen height the UI is laid out for.</summary>
	public int manualHeight = 720;

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}
}
