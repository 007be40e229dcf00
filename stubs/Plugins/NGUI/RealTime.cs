// Part of the NGUI replacement (stand-in for the NGUI plug-in): time that ignores the time scale.
using UnityEngine;

/// <summary>Unscaled time, as NGUI's animations use it.</summary>
public static class RealTime
{
	/// <summary>Unscaled seconds since the start.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Unscaled length of the current frame.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
