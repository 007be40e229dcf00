/*
 * Holds the position, random spread and delay that each kind of effect data inherits.
 */
using UnityEngine;

/// <summary>
/// エフェクトデータの共通項目
/// </summary>
public class EffectDataBase
{
	[SerializeField]
	[Header("発生ポジション")]
	public Vector3 Position;

	[Header("発生ポジション")]
	public float RandomForce;


	[SerializeField]
	[Header("発生遅延時間")]
	public float DelayTime;


	/// <summary>
	/// Each read picks a new point within RandomForce of Position; a spread of 0 yields Position.
	/// </summary>
	public Vector3 RandomPosition
	{
		get
		{
			return Position + (Random.insideUnitSphere * RandomForce);
		}
	}
}
