// Part of the NGUI replacement (stand-in for the NGUI plug-in): a bitmap font.
using UnityEngine;

/// <summary>A bitmap font labels can use; only its size matters to the stand-in.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] int mDefaultSize = 16;

	/// <summary>Natural glyph height in pixels.</summary>
	public int defaultSize { get { return mDefaultSize; } set { mDefaultSize = value; } }
}
