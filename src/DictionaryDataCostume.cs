/*
 * Holds costume master entries in param_.list_. SetDictionaryData converts server DicCostume rows
 * field by field, while Awake collects inspector objects instead and SetParam refills with clones.
 */
using UnityEngine;
using System.Collections.Generic;
using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataCostume : DictionaryDataBase<DictionaryDataCostumeObj, DictionaryParamCostume, DictionaryCostume>  {
    public DictionaryDataCostume() {}

    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataCostumeObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }

    public void SetDictionaryData( List<WebClient.Struct.DicCostume> dic_costume ) {
        param_.list_.Clear();
        foreach (WebClient.Struct.DicCostume _dic_costume in dic_costume) {
            DictionaryCostume set_data = new DictionaryCostume();
            // The costume id is stored twice, as weapon_id and as avatar_id_.
            set_data.weapon_id = _dic_costume.costume_id;
            set_data.avatar_id_ = _dic_costume.costume_id;
            set_data.parent_id = _dic_costume.parent_id;
            set_data.rare = _dic_costume.rarity;
            set_data.character_id_ = _dic_costume.character_id;
            // The max stats and the through, guard and critical values go into max_param_, with
            // through stored as penetration_ and critical as critical_power_.
            set_data.max_param_.max_hp_ = _dic_costume.max_hp;
            set_data.max_param_.attack_ = _dic_costume.max_atk;
            set_data.max_param_.defense_ = _dic_costume.max_def;
            set_data.max_param_.speed_ = _dic_costume.max_agi;
            set_data.max_param_.penetration_ = _dic_costume.through;
            set_data.max_param_.guard_rate_ = _dic_costume.guard_rate;
            set_data.max_param_.critical_rate_ = _dic_costume.critical_rate;
            set_data.max_param_.critical_power_ = _dic_costume.critical;
            // Each skill_list entry's position sets its rarity tier: with three entries, rarities
            // 1, 2 and 3 get the skill ids of entries 0, 1 and 2. The same ids are also appended
            // to skill_, giving one flat list across all tiers.
            for( int set_index = 0; set_index < _dic_costume.skill_list.Count; set_index++ ) {
                EarnSkillData esd = new EarnSkillData();
                esd.earn_rarity = set_index+1;
                esd.skill_master_ids = _dic_costume.skill_list[set_index].skill_id;
                set_data.earn_skills_by_rarity_.Add(esd);
                set_data.skill_.AddRange(_dic_costume.skill_list[set_index].skill_id);
            }
            set_data.match_list = _dic_costume.type_match_list;
            // category_id is cast to CostumeCategory without a range check.
            set_data.category_ = (CostumeCategory)_dic_costume.category_id;
            param_.list_.Add(set_data);
        }
    }

    public override void SetParam(DictionaryParamCostume in_param) {
        param_.list_.Clear();
        foreach (DictionaryCostume _data in in_param.list_) {
            DictionaryCostume set_data = _data.Clone() as DictionaryCostume;
            param_.list_.Add(set_data);
        }
    }
}
