/*
 * Stores evolution cost entries and answers which entry prices a given piece of equipment's
 * evolution. SetDictionaryData and SetParam fill param_.list_, then MakeDictionary sorts it per
 * rarity into unique, common weapon and common costume costs; Awake fills the list without
 * building these tables. GetDictionaryEvolution prefers a unique cost for the equipment id, then
 * falls back to the weapon cost for its attribute or to the shared costume cost.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// Dictionaryのparamの参照をscriptable objectから行うためにListをwrapしたクラスを用意
/// </summary>
[Serializable]
public class DictionaryParamEvolution
{
	[SerializeField]public List<DictionaryEvolution> list_ = new List<DictionaryEvolution>() ;
}

/// <summary>
/// scriptable objectに記憶の欠片データを登録して管理する
/// </summary>
[Serializable]
public class DictionaryDataEvolution : DictionaryDataBase<DictionaryDataEvolutionObj, DictionaryParamEvolution, DictionaryEvolution>
{
    private const int k_max_rarity = 6;
    private const int k_common_cost_id_max = 99999;
    private const int k_common_costume_cost_id_max = 29999;
    
    /// <summary>
    /// Maps a weapon's attribute to the id of its common weapon cost entry; an attribute missing
    /// here makes the weapon lookup throw.
    /// </summary>
    private Dictionary<Attribute, int> attribute_to_costid = new Dictionary<Attribute, int>()
    {
        {Attribute.Fire, 30001},
        {Attribute.Water, 30002},
        {Attribute.Wind, 30003},
        {Attribute.Shine, 30004},
        {Attribute.Dark, 30005},
    };
    
    class EvolutionCostSet
    {
        public DictionaryEvolution common_costume_cost;
        public Dictionary<int, DictionaryEvolution> unique_cost_dict = new Dictionary<int, DictionaryEvolution>();
        public Dictionary<int, DictionaryEvolution> common_weapon_cost_dict = new Dictionary<int, DictionaryEvolution>();
    }
    Dictionary<int, EvolutionCostSet> rarity_costset_dictionary_ = new Dictionary<int, EvolutionCostSet>();

    public DictionaryEvolution GetDictionaryEvolution(UserEquipParam equip)
    {
        DictionaryEvolution dict = null;
        // A rarity with no cost set throws KeyNotFoundException; that covers anything outside 1 to
        // 6, and every rarity before MakeDictionary has run.
        var costset = rarity_costset_dictionary_[equip.rare];
        
        if(costset.unique_cost_dict.TryGetValue(equip.id, out dict))
        {
            return dict;
        }

        if (equip.kind_ == MemoriaKind.Weapon)
        {
            return costset.common_weapon_cost_dict[attribute_to_costid[equip.attribute]];
        }
        else
        {
            // Null when no costume entry of that rarity was loaded.
            return costset.common_costume_cost;
        }
    }
    public void Awake()
	{
		/// 複数あるENEMYLIST達を一つのリストにまとめる
		param_.list_.Clear();
		foreach(var enemy in list_)
		{
			param_.list_.Add(enemy.param_);
		}
	}
	public void Start()
	{
		Init();
	}
    public void SetDictionaryData(List<DicEvolution> dic_evolution)
    {
        param_.list_.Clear();

        foreach (var row in dic_evolution)
        {
            DictionaryEvolution entry = new DictionaryEvolution();
            entry.memoria_id = row.memoria_id;
            entry.rarity = row.rarity;
            entry.cost_coin = row.coin;
            entry.cost_item_list = row.cost_item_list;
            param_.list_.Add(entry);
        }
        MakeDictionary(param_.list_);
    }
	public override void SetParam(DictionaryParamEvolution in_param)
	{
		param_.list_.Clear();
		foreach(var data in in_param.list_)
		{
			var buf = data.Clone() ;
			param_.list_.Add(buf) ;
		}
		MakeDictionary(param_.list_);
	}

    void MakeDictionary(List<DictionaryEvolution> source)
    {
        // Rebuilt from scratch on each call, with one empty set for each rarity 1 to 6, so entries
        // from an earlier load do not remain.
        rarity_costset_dictionary_ = new Dictionary<int, EvolutionCostSet>();
        for (int i = 1; i <= k_max_rarity; i++)
        {
            rarity_costset_dictionary_.Add(i, new EvolutionCostSet());
        }

        foreach(var entry in source)
        {
            // Id ranges pick the table: 123456 is a unique cost, 30003 a common weapon cost and
            // 20000 the costume cost. A rarity outside 1 to 6, or a repeated id in one table,
            // throws. A later costume entry replaces an earlier one.
            if (entry.memoria_id > k_common_cost_id_max)
            {
                rarity_costset_dictionary_[entry.rarity].unique_cost_dict.Add(entry.memoria_id, entry);
            }else if(entry.memoria_id > k_common_costume_cost_id_max){
                rarity_costset_dictionary_[entry.rarity].common_weapon_cost_dict.Add(entry.memoria_id, entry);
            }else{
                rarity_costset_dictionary_[entry.rarity].common_costume_cost = entry;
            }
        }
    }
}
