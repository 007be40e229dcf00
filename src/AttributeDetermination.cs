/*
 * Chooses attack targets by elemental matchup. GetAdvantage maps an attacking and a defending
 * Attribute to advantage, even or disadvantage. The CharacterControl overloads take the attacker's
 * attribute_attack_ and the target's attribute_defense_ and pass them to it.
 * GetBestAdvantageAttackTarget drops dead characters and orders the rest by HP. It then prefers an
 * advantageous target, then an even one, then the weakest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラクターの属性処理
/// </summary>
public class AttributeDetermination
{
	
	/// <summary>
/// 最適な攻撃対象を取得する.
/// </summary>
/// <returns>The advantage attack target.</returns>
/// <param name="atr">Atr.</param>
/// <param name="chara_list">プレイヤー側一体の場合、一体のみであること.</param>
	public CharacterControl GetBestAdvantageAttackTarget(Attribute atr, List<CharacterControl> chara_list)
	{
		AttributeAdvantage advantageType;

		/// 生きている敵対象のみ.
		List<CharacterControl> sortedList = new List<CharacterControl>(chara_list);
		// Works on a copy, so the caller's list is untouched. Anything with hp_ of zero or below
		// is dropped, so at least one living character must be passed; otherwise sortedList[0] at
		// the end throws.
		sortedList.RemoveAll(item => item.CharaParam.hp_ <= 0);

		/// HP順
		var list_index_dic = new Dictionary<CharacterControl, int>();
		int index = 0;
		foreach (var obj in sortedList)
		{
			list_index_dic.Add(obj, index++);
		}
		// List.Sort is not stable, so ties on HP fall back to each character's position in the
		// filtered list, keeping equal-HP targets in their given order, with the lowest HP first.
		sortedList.Sort((a, b) => {
			int cmp = a.CharaParam.hp_ - b.CharaParam.hp_;
			return cmp != 0 ? cmp : list_index_dic[a] - list_index_dic[b];
		});

		List<CharacterControl> AppositionList = new List<CharacterControl>();

		/// 有利な対象が見つかるまで探す
		foreach (CharacterControl target in sortedList)
		{
			// Example: a Fire attacker facing Water at 30 HP, Wind at 50 and Fire at 80 skips
			// Water (disadvantage) and returns Wind at once; without Wind, the even Fire target
			// would win over Water.
			advantageType = GetAdvantage(atr, target.CharaParam.attribute_defense_);

			/// 有利な場合はその時点で返す
			if (advantageType == AttributeAdvantage.Advantageous)
			{
				Debug.Log("ret " + target);
				return target;
			}
			else if (advantageType == AttributeAdvantage.Apposition)
			{
				/// 等価な属性を格納
				AppositionList.Add(target);
			}
		}
		
		/// 有利な対象が見つからなかった場合、等価な属性が存在すれば先頭のものを返す.
		foreach (CharacterControl target in AppositionList)
		{
			Debug.Log("ret " + target);
			return target;
		}
		
		/// 等価な対象が見つからなかった場合は、不利な属性として先頭のものを返す.
		AppositionList.Clear();
		
		Debug.Log("ret " + sortedList[0]);
		/// 有利な等価なものがなければリストの先頭を返す.
		return sortedList[0];
	}
	/// <summary>
	/// 属性有利判定その１
	/// </summary>
	/// <param name="current">Current.</param>
	/// <param name="target">Target.</param>
	public AttributeAdvantage GetAdvantage(Attribute current, Attribute target)
	{
		// Even is the default, so same-attribute pairs and any pair not named below, such as Shine
		// against Fire, count as even.
		AttributeAdvantage result = AttributeAdvantage.Apposition;

		/// 属性なし.
		switch(current)
		{
		case Attribute.Fire:
			if(target == Attribute.Water) result = AttributeAdvantage.Disadvantage;
			else if(target == Attribute.Wind) result = AttributeAdvantage.Advantageous;
			break;
		case Attribute.Water:
			if(target == Attribute.Wind) result = AttributeAdvantage.Disadvantage;
			else if(target == Attribute.Fire) result = AttributeAdvantage.Advantageous;
			break;
		case Attribute.Wind:
			if(target == Attribute.Fire) result = AttributeAdvantage.Disadvantage;
			else if(target == Attribute.Water) result = AttributeAdvantage.Advantageous;
			break;
		// Shine and Dark each beat the other, and neither ever returns a disadvantage.
		case Attribute.Shine:
			if(target == Attribute.Dark) result = AttributeAdvantage.Advantageous;
			break;
		case Attribute.Dark:
			if(target == Attribute.Shine) result = AttributeAdvantage.Advantageous;
			break;
		}
		return result;
	}

	public AttributeAdvantage GetAdvantage(Attribute currentAttribute, CharacterControl targetCtrl)
	{
		return this.GetAdvantage (currentAttribute, targetCtrl.CharaParam.attribute_defense_);

	}

	public AttributeAdvantage GetAdvantage(CharacterControl currentCtrl, Attribute targetAttribute)
	{
		return this.GetAdvantage (currentCtrl.CharaParam.attribute_attack_, targetAttribute);
	
	}
	/// <summary>
	/// 属性有利判定その３
	/// </summary>
	/// <param name="current">Current.</param>
	/// <param name="target">Target.</param>
	public AttributeAdvantage GetAdvantage(CharacterControl currentCtrl, CharacterControl targetCtrl)
	{
		return this.GetAdvantage (currentCtrl.CharaParam.attribute_attack_, targetCtrl.CharaParam.attribute_defense_);
	}
}
