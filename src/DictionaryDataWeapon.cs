/*
 * Keeps weapon entries in param_.list_, filled from serialized objects in Awake, from server
 * DicWeapon records in SetDictionaryData, or from clones in SetParam; Start calls Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataWeapon : DictionaryDataBase<DictionaryDataWeaponObj,DictionaryParamWeapon,DictionaryWeapon>
{
	public void Awake()
	{
		param_.list_.Clear();
		
		foreach( DictionaryDataWeaponObj obj_temp in list_ )
		{
			param_.list_.Add( obj_temp.param_ );
		}
	}

	public void Start()
	{
		Init();
	}
	
	public void SetDictionaryData( List<DicWeapon> dic_weapon )
	{
		param_.list_.Clear();

		foreach( DicWeapon obj_temp in dic_weapon )
		{
			DictionaryWeapon data = new DictionaryWeapon();
			data.weapon_id = obj_temp.weapon_id;
			data.parent_id = obj_temp.parent_id;
			data.rare = obj_temp.rarity;
			data.weapon_kind = (Weapon)obj_temp.weapon_type;
			// Element codes run one above Attribute values: element 1 casts to Attribute 0, and
			// element 0 gives -1, which C# casts without error.
			data.attribute = (Attribute)( obj_temp.element -1 );
			data.max_param_.max_hp_ = obj_temp.max_hp;
			data.max_param_.attack_ = obj_temp.max_atk;
			data.max_param_.defense_ = obj_temp.max_def;
			data.max_param_.speed_ = obj_temp.max_agi;
			data.max_param_.penetration_ = obj_temp.through;
			data.max_param_.guard_rate_ = obj_temp.guard_rate;
			data.max_param_.critical_rate_ = obj_temp.critical_rate;
			data.max_param_.critical_power_ = obj_temp.critical;
			data.attack_type_ = obj_temp.attack_type;
			data.match_list = obj_temp.type_match_list;
			// Position in skill_list sets the rarity, so index 0 becomes earn_rarity 1; ids are
			// kept per rarity in earn_skills_by_rarity_ and also appended, all rarities together,
			// to skill_.
			for(int i=0; i< obj_temp.skill_list.Count; i++)
			{
				EarnSkillData obj = new EarnSkillData();
				obj.earn_rarity = i + 1;
				obj.skill_master_ids = obj_temp.skill_list [i].skill_id;
				data.earn_skills_by_rarity_.Add (obj);
				data.skill_.AddRange (obj_temp.skill_list [i].skill_id);
			}
			param_.list_.Add( data );
		}
	}

	public override void SetParam( DictionaryParamWeapon in_param )
	{
		param_.list_.Clear();
		
		foreach( DictionaryWeapon obj_temp in in_param.list_ )
		{
			DictionaryWeapon input_param = obj_temp.Clone() as DictionaryWeapon;
			param_.list_.Add( input_param);
		}
	}
}
