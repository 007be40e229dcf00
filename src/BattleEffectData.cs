using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戦闘エフェクトのルックアップテーブル: effect prefab by its name.
/// </summary>
public class BattleEffectData
{
	private Dictionary<string, Transform> effect_dic_ = new Dictionary<string, Transform>();

	/// <summary>
	/// Registers a loaded effect prefab under its name; a later one of the same name replaces it.
	/// </summary>
	public void AddEffect(string effect_name, Transform effect)
	{
		if (string.IsNullOrEmpty(effect_name) || effect == null)
		{
			return;
		}
		effect_dic_[effect_name] = effect;
	}

	public bool Contains(string effect_name)
	{
		return effect_name != null && effect_dic_.ContainsKey(effect_name);
	}

	/// <summary>
	/// The prefab of that name, or null when none has been loaded.
	/// </summary>
	public Transform GetEffect(string effect_name)
	{
		Transform effect = null;
		if (effect_name != null)
		{
			effect_dic_.TryGetValue(effect_name, out effect);
		}
		if (effect == null)
		{
			Debug.LogWarning("BattleEffectData: no effect " + effect_name);
		}
		return effect;
	}

	public void Clear()
	{
		effect_dic_.Clear();
	}
}
