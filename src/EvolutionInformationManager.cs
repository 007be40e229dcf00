/*
 * Builds a scrollable list of skill rows for one costume or weapon. Each Set call looks up the
 * item's dictionary entry, shows its flavor text and spawns one pooled EvolutionInformationDetail
 * row per skill, numbering rows from 1 as rarity steps. Both paths share master_id_, so repeating
 * the same id does nothing. A new id despawns every existing row through ParentDespawned before
 * rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolutionInformationManager : MonoBehaviour
{

    [SerializeField]
    private Transform skill_effect_prefab_;
    [SerializeField]
    private Transform skill_effect_parent_;
    [SerializeField]
    private UILabel skill_effect_label_;
    [SerializeField]
    private UIScrollView scroll_view_;
    [SerializeField]
    private UIGrid grid_;
    [SerializeField]
    private Transform trans_;



    /// <summary>
    /// Id of the item currently listed. It starts at 0, so a request for id 0 builds nothing.
    /// </summary>
    int master_id_;
    DictionaryCostume costume = new DictionaryCostume();
    DictionaryWeapon weapon = new DictionaryWeapon();
    List<Transform> costume_trans_list_ = new List<Transform>();
    List<Transform> weapon_trans_list_ = new List<Transform>();

    /// <summary>
    /// Callers that pass only a dictionary entry get rare 1, so only the first row shows its new
    /// arrow.
    /// </summary>
    public void SetCostumeData(DictionaryCostume costume)
    {
        UserEquipParam param = new UserEquipParam();
        param.id = costume.weapon_id;
        param.rare = 1;

        SetCostumeData(param);
    }

    public void SetCostumeData(UserEquipParam param = null)
    {
        Transform t = null;
        GameSystem gs = GameSystem.instance;
        EvolutionInformationDetail culinfo = null;
        string skill_effect_ = string.Empty;

        // The list is rebuilt only for a new id. Calling again with the same id but a different
        // rare leaves the rows and their arrows unchanged.
        if (master_id_ != param.id)
        {
            master_id_ = param.id;
            ParentDespawned();

            costume = gs.data_system.dictionary_data_system.GetCostumeDictionary(master_id_);
            skill_effect_ = Utility.GetFlavor(master_id_);
            skill_effect_label_.text = skill_effect_;

            for (int i = 0; i < costume.skill_.Count; i++)
            {
                t = gs.pool_system.Spawn("Menu", skill_effect_prefab_, Vector3.zero, Quaternion.identity);
                t.parent = skill_effect_parent_;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;
                t.gameObject.SetActive(true);
                costume_trans_list_.Add(t);
                culinfo = t.GetComponent<EvolutionInformationDetail>();
                if (param != null)
                {
                    // Row i is rarity step i + 1, so with param.rare 2 the second row shows the
                    // arrow.
                    culinfo.SetSkillData(costume.skill_[i], i + 1, param.rare);
                }
                else
                {
                    culinfo.SetSkillData(costume.skill_[i], i + 1, 1);
                }
            }

            // The scroll view and grid are reset only after all rows are added, so the grid lays
            // out the full set.
            scroll_view_.ResetPosition();
            grid_.Reposition();
        }


    }

    public void SetWeaponData(DictionaryWeapon weapon)
    {
        UserEquipParam param = new UserEquipParam();
        param.id = weapon.weapon_id;
        param.rare = 1;

        SetWeaponData(param);
    }

    public void SetWeaponData(UserEquipParam param = null)
    {
        Transform t = null;
        GameSystem gs = GameSystem.instance;
        EvolutionInformationDetail wepiinfo = null;
        string skill_effect_ = string.Empty;
        // Same rebuild rule as SetCostumeData. Because master_id_ is shared, a weapon whose id
        // matches the last costume listed is not rebuilt.
        if (master_id_ != param.id)
        {
            master_id_ = param.id;
            ParentDespawned();

            weapon = gs.data_system.dictionary_data_system.GetWeaponDictionary(master_id_);
            skill_effect_ = Utility.GetFlavor(master_id_);
            skill_effect_label_.text = skill_effect_;

            for (int i = 0; i < weapon.skill_.Count; i++)
            {
                t = gs.pool_system.Spawn("Menu", skill_effect_prefab_, Vector3.zero, Quaternion.identity);
                t.parent = skill_effect_parent_;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;
                t.gameObject.SetActive(true);
                weapon_trans_list_.Add(t);
                wepiinfo = t.GetComponent<EvolutionInformationDetail>();

                if (param != null)
                {
                    wepiinfo.SetSkillData(weapon.skill_[i], i + 1, param.rare);
                }
                else
                {
                    wepiinfo.SetSkillData(weapon.skill_[i], i + 1, 1);
                }
            }

            scroll_view_.ResetPosition();
            grid_.Reposition();
        }
    }

    /// <summary>
    /// Empties both lists whichever kind is showing. Each row is moved under trans_ before it goes
    /// back to the pool.
    /// </summary>
    public void ParentDespawned()
    {
        PoolSystem pool = GameSystem.instance.pool_system;   //プール用関数を取得

        foreach (Transform child in costume_trans_list_)
        {
            child.SetParent(trans_);
            pool.Despawn("Menu", child);
        }

        costume_trans_list_.Clear();

        foreach (Transform child in weapon_trans_list_)
        {
            child.SetParent(trans_);
            pool.Despawn("Menu", child);
        }

        weapon_trans_list_.Clear();
    }
}
