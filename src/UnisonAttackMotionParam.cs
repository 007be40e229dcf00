/*
 * Asset holding one set of unison attack effect, sound and voice data, tagged with a weapon kind
 * and a main-character flag that UnisonAttackMotionParamObj.InitDictionary uses to sort it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// ユニゾン攻撃エフェクト用パラメーター
/// </summary>
[CreateAssetMenu(fileName = "UnisonAttackMotionParam",
				menuName = "ScriptableObject/UnisonAttackMotionParam")]
public class UnisonAttackMotionParam : ScriptableObject
{
	public bool main_chara_;
	public Weapon weapon_kind_ = Weapon.Katana;

	[Header("スキル攻撃エフェクト")]
	public AttackEffect attackEffect;

	[Header("[サウンドエフェクト設定]")]
	public List<SoundEffectData> SoundEffectDatas;

	[Header("[ボイスエフェクト設定]")]
	public List<VoicesData> VoiceDatas;
}
