/*
 * Returns a new, sorted copy of a list of UserEquipParam for a chosen SortType, leaving the input
 * list unchanged. The stat keys sort descending and pass ascending id as a further condition to a
 * multi-condition comparer. Any other SortType returns an unsorted copy. The exception is when the
 * tutorial forces a party sort: the list is then filtered and reordered by the tutorial system's
 * fixed costume or weapon order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MenuMemoriaSort {

	public List<UserEquipParam> RunSort(List<UserEquipParam> in_list,SortType sort_type_){
		switch (sort_type_) {
		case SortType.Rare:
			// Subtracting x from y orders high before low. For example, rare 5 against rare 3
			// gives 3 - 5 = -2, so the rare-5 entry comes first.
			return ExecuteSort(in_list, (x, y) => y.rare - x.rare);
		case SortType.Lv:
			return ExecuteSort(in_list, (x, y) => y.level - x.level);
		case SortType.HP:
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().max_hp_ - x.GetBaseParam().max_hp_);
		case SortType.Atk:
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().attack_ - x.GetBaseParam().attack_);
		case SortType.Def:
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().defense_ - x.GetBaseParam().defense_);
		case SortType.Spd:
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().speed_ - x.GetBaseParam().speed_);
		case SortType.CriticalRate :
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().critical_rate_ - x.GetBaseParam().critical_rate_);
		case SortType.CriticalPower  :
			return ExecuteSort(in_list, (x,y) => y.GetBaseParam().critical_power_ - x.GetBaseParam().critical_power_);

		default:
			// This is the tutorial path. SortForTutorial gets its own copy of the list.
			return GameSystem.instance.tutorial_system.force_party_sort ? 
				SortForTutorial (new List<UserEquipParam> (in_list)) : new List<UserEquipParam> (in_list);
		}
	}

	/// <summary>
	/// Array.Sort is not stable, so SortByID is passed after the primary sorter to give equal keys
	/// a fixed order.
	/// </summary>
	protected List<UserEquipParam> ExecuteSort(List<UserEquipParam> in_list,Func<UserEquipParam, UserEquipParam, int> primary_sorter)
	{
		var compList = new UserEquipParam[in_list.Count];
		{
			compList = in_list.ToArray();
			var comparer = new Utility.MultiConditionComparer<UserEquipParam>(primary_sorter, SortByID);
			Array.Sort(compList, comparer);
		}
		return new List<UserEquipParam> (compList);
	}
	/// <summary>
	/// Ascending id, so the lower id comes first among equal primary keys.
	/// </summary>
	protected int SortByID(UserEquipParam x, UserEquipParam y){
		return x.id - y.id;
	}

	/// <summary>
	/// Reads the first element to decide between costume and weapon ordering, so the list must hold
	/// at least one entry.
	/// </summary>
	private List<UserEquipParam> SortForTutorial(List<UserEquipParam> in_list) {

		// キャラの固定ソート
		if (in_list[0].kind_ == MemoriaKind.Costume) {
			    var sort_order = GameSystem.instance.tutorial_system.force_party_sort_character;
		    if (sort_order == null) {
			    return in_list;
		   	 }

			    // Only costumes whose character id appears in sort_order are kept, ordered as in
			    // sort_order.
			    var costume_in_sortlist = in_list.Where(costume => sort_order.Contains(Utility.GetCharacterId_Short(costume))).ToList();
			    // If more costumes match than there are order entries, only the first costume per
			    // character id is kept. Example: sort_order [3,1] with costumes of characters 1, 3
			    // and 3 gives a count of 3, which is more than 2, so the result is one costume
			    // each, ordered 3 then 1.
			    return (costume_in_sortlist.Count > sort_order.Count) ?
				    costume_in_sortlist.GroupBy(equip => Utility.GetCharacterId_Short(equip))
					    .Select(grouped => grouped.First())
					    .OrderBy(equip => sort_order.ToList().IndexOf(Utility.GetCharacterId_Short(equip))).ToList()
				    : costume_in_sortlist
					    .OrderBy(equip => sort_order.ToList().IndexOf(Utility.GetCharacterId_Short(equip))).ToList();
		    }

		    // 武器の固定ソート
		{
			// This value is used as a map from weapon kind to rank. Its keys filter the list, and
			// its values give the sort position.
			var sort_order = GameSystem.instance.tutorial_system.force_party_sort_weapon;
			if (sort_order == null) {
				return in_list;
			}

			// The weapon kind is looked up from the dictionary data by the equipment's id.
			Func<UserEquipParam, Weapon> weapon_kind = equip => GameSystem.instance.data_system
				.dictionary_data_system.GetWeaponDictionary(equip.id).weapon_kind;

			var weapon_in_sortlist = in_list.Where(equip => sort_order.Keys.Contains(weapon_kind(equip)));
			// Same rule as for costumes: if more weapons match than there are ranked kinds, only
			// the first weapon of each kind is kept before ordering by rank.
			return (weapon_in_sortlist.Count() > sort_order.Count) ?
				weapon_in_sortlist.GroupBy(equip => weapon_kind(equip))
					.Select(grouped => grouped.First()).OrderBy(equip => sort_order[weapon_kind(equip)]).ToList()
				: weapon_in_sortlist.OrderBy(equip => sort_order[weapon_kind(equip)]).ToList();
		}
	}
}
