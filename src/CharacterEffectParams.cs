using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 書き文字エフェクトのパラメータ: the lettering effect shown beside a hit, by DamageKind.
/// </summary>
public class CharacterEffectParams : ScriptableObject
{
	/// <summary>
	/// The lettering of one damage kind.
	/// </summary>
	[System.Serializable]
	public class CharacterEffect
	{
		public DamageKind kind;
		public GameObject effect;
	}

	[Header("書き文字エフェクト")]
	public List<CharacterEffect> character_effects = new List<CharacterEffect>();

	/// <summary>
	/// The lettering prefab for that kind, or null when the kind shows none.
	/// </summary>
	public Transform GetCharacterEffect(DamageKind kind)
	{
		CharacterEffect found = character_effects.Find(item => item != null && item.kind == kind);
		if (found == null || found.effect == null)
		{
			return null;
		}
		return found.effect.transform;
	}
}
