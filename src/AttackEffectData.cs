/*
 * Serializable settings for one spawned attack effect: where it starts, its rotation, its prefab
 * name, whether it follows the origin as a child, and how long it lasts.
 */
using UnityEngine;

/// <summary>
/// エフェクトのデータ
/// </summary>
[System.Serializable]
public class AttackEffectData : EffectDataBase
{	
	//発生時の基点
	[Header("発生時の基点")]
	[SerializeField]
	public EffectOrigin Origin;

	[Header("発生角度")]
	[SerializeField]
	public Vector3 Angle;

	[SerializeField]
	[Header("発生エフェクトネーム※プレハブから自動設定されます")]
	public string EffectName;
	
	[Header("起点への追従(基点の子になるかどうか)")]
	public bool isOriginChild = true;

	[Header("持続時間")]
	[SerializeField]
	public float ResidenceTime = 1.0f;
}
