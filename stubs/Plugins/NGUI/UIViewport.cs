// Part of the NGUI replacement (stand-in for the NGUI plug-in): a camera shown in a UI rectangle.
using UnityEngine;

/// <summary>Fits the object's camera into the screen rectangle between two UI transforms (state only: the
/// stand-in renders nothing).</summary>
public class UIViewport : MonoBehaviour
{
	/// <summary>Camera that draws the UI the corners belong to.</summary>
	[HideInInspector] public Camera sourceCamera;

	/// <summary>Top-left corner of the rectangle.</summary>
	public Transform topLeft;

	/// <summary>Bottom-right corner of the rectangle.</summary>
	public Transform bottomRight;

	/// <summary>World height the camera shows.</summary>
	public float fullSize = 1f;
}
