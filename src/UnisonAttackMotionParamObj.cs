/*
 * Keeps a list of unison attack parameter assets and, once InitDictionary runs, two lookups by
 * weapon: one for main-character entries and one for the rest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 必殺技のパラメーターを格納
/// </summary>
[CreateAssetMenu(fileName = "UnionAttackMotionParamObj",
				menuName = "ScriptableObject/UnionAttackMotionParamObj")]
public class UnisonAttackMotionParamObj : ScriptableObject
{
	public List<UnisonAttackMotionParam> unionattackmotionparam_list_ = new List<UnisonAttackMotionParam>();

	public Dictionary<Weapon, UnisonAttackMotionParam> sub_unionattackmotionparam_dic_ = new Dictionary<Weapon, UnisonAttackMotionParam>();
	public Dictionary<Weapon, UnisonAttackMotionParam> main_unionattackmotionparam_dic_ = new Dictionary<Weapon, UnisonAttackMotionParam>();

	/// <summary>
	/// 辞書初期化
	/// リソースからManager経由で必ずこの処理を呼び出すべし！
	/// </summary>
	public void InitDictionary()
	{
		// Both lookups are cleared first, so repeated calls rebuild them from the list instead of
		// adding to old entries.
		this.sub_unionattackmotionparam_dic_.Clear();
		this.main_unionattackmotionparam_dic_.Clear();

		foreach (var obj in this.unionattackmotionparam_list_)
		{
			if (obj.main_chara_)
			{
				// Dictionary.Add throws on a repeated key, so each weapon may have at most one
				// main entry and one sub entry.
				this.main_unionattackmotionparam_dic_.Add(obj.weapon_kind_, obj);
			}
			else
			{
				this.sub_unionattackmotionparam_dic_.Add(obj.weapon_kind_, obj);
			}
		}
	}
}
