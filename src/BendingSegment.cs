using UnityEngine;

/// <summary>
/// 首振りの1区間: a chain of bones (firstTransform up to lastTransform) that bends together
/// toward where the head looks.
/// </summary>
[System.Serializable]
public class BendingSegment
{
	public Transform firstTransform;
	public Transform lastTransform;
	/// <summary>Changes of the wanted angle smaller than this (degrees) are ignored.</summary>
	public float thresholdAngleDifference = 0f;
	/// <summary>Share of the wanted angle the segment bends by.</summary>
	public float bendingMultiplier = 0.6f;
	/// <summary>How far (degrees) the wanted angle may run ahead of the bent one.</summary>
	public float maxAngleDifference = 30f;
	/// <summary>Largest bend (degrees) either way.</summary>
	public float maxBendingAngle = 80f;
	/// <summary>How fast the bend follows, per second.</summary>
	public float responsiveness = 5f;
}
