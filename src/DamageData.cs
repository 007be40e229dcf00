/*
 * Serializable hit-effect settings that extend the shared effect data with random hit delay,
 * damage number kind, aftershock flag, weight and shake; Clone returns a shallow copy.
 */
using UnityEngine;

/// <summary>
/// 被弾のデータ
/// </summary>
[System.Serializable]
public class DamageData : EffectDataBase
{
	[SerializeField]
	[Header("ランダムヒット時間")]
	//ランダムヒットにするか
	public float RandamDelayTime = 0;

	[Header("書き文字設定種別")]
	//ダメージ数値種別
	public DamageKind damegeKind = DamageKind.Default;

	[Header("余波攻撃か否か")]
	public bool secondary_attack;

	[Header("ダメージ演出中の重み")]
	public float damage_ratio = 1.0f;

	//揺らせるか
	public bool Shake = true;

	public DamageData Clone()
	{
		return MemberwiseClone() as DamageData;
	}
}
