/*
 * Shows one member of a rival's party: costume and weapon icons plus six stats, each the sum of
 * the costume's and the weapon's calculated values. SetSoloData is the entry point. It uses pool_,
 * which OnSpawned sets, so the plate must come from the pool before it is filled. A tap reports
 * the plate and its list index through the stored callback.
 */
using UnityEngine;

public class ArenaPvpNewDetailSoloPlate : MenuPrefabBase
{
    /// <summary>
    /// The member order must match the order of the status_text_ labels, because SetParameter uses
    /// the value as the array index; SPD is 3 and writes status_text_[3], so the array needs at
    /// least six labels.
    /// </summary>
    enum Status
    {
        HP,
        ATK,
        DEF,
        SPD,
        CRI_PER,
        CRI_POW
    }

    ArenaPvpDetailSoloPlateCallBack call_back_;

    PoolSystem pool_;

    [System.NonSerialized]
    public ArenaEnemySoloData enemy_solo_data_;

	int list_id_;

    [SerializeField]
    Transform costume_parent_;
    [SerializeField]
    Transform weapon_parent_;

    [SerializeField]
    Transform common_icon_prefab_;

    [SerializeField]
    UILabel[] status_text_;

    CalculatedEquipParam costume_param_;
    CalculatedEquipParam weapon_param_;

    void OnSpawned()
    {   
        pool_ = GameSystem.instance.pool_system;
    }

    void OnDespawned()
    {
    }

    public void SetSoloData(int list_id, ArenaEnemySoloData enemy_solo_data, ArenaPvpDetailSoloPlateCallBack call_back)
    {
		call_back_ = call_back;

		list_id_ = list_id;

        enemy_solo_data_ = enemy_solo_data;

        SetCostume();
        SetWeapon();
        SetStatus();
    }

    void SetCostume()
    {
        Transform tmp_tr_ = null;

        // A new icon is spawned on every call under costume_parent_.
        tmp_tr_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, costume_parent_);
        tmp_tr_.localScale = Vector3.one;
        tmp_tr_.localPosition = Vector3.zero;
        MenuCommonIcon icon1 = tmp_tr_.GetComponent<MenuCommonIcon>();
        icon1.SetIcon(enemy_solo_data_.costume_.id, false);
    }

    void SetWeapon()
    {
        Transform tmp_tr_ = null;

        tmp_tr_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, weapon_parent_);
        tmp_tr_.localScale = Vector3.one;
        tmp_tr_.localPosition = Vector3.zero;
        MenuCommonIcon icon1 = tmp_tr_.GetComponent<MenuCommonIcon>();
        icon1.SetIcon(enemy_solo_data_.weapon_.id, false);
    }

    void SetStatus()
    {
        // Both params are computed before any label is written, because each stat setter reads
        // both of them.
        costume_param_ = new CalculatedEquipParam(enemy_solo_data_.costume_,
                                               CalculatedEquipParam.CalculationType.Rack,
                                               -1);
        weapon_param_ = new CalculatedEquipParam(enemy_solo_data_.weapon_,
                                               CalculatedEquipParam.CalculationType.Rack,
                                               -1);

        SetHp();
        SetAtk();
        SetDef();
        SetSpd();
        SetCriticalPer();
        SetCriticalPow();
    }

    void SetHp()
    {
        // For example, costume hp 120 and weapon hp 30 show 150.
        SetParameter(Status.HP, costume_param_.hp+weapon_param_.hp);
    }

    void SetAtk()
    {
        SetParameter(Status.ATK, costume_param_.attack+weapon_param_.attack);
    }

    void SetDef()
    {
        SetParameter(Status.DEF, costume_param_.defence + weapon_param_.defence);
    }

    void SetSpd()
    {
        SetParameter(Status.SPD, costume_param_.speed+weapon_param_.speed);
    }

    void SetCriticalPer()
    {
        SetParameter(Status.CRI_PER, costume_param_.critical_rate + weapon_param_.critical_rate);
    }

    void SetCriticalPow()
    {
        SetParameter(Status.CRI_POW, costume_param_.critical_power + weapon_param_.critical_power);
    }

    void SetParameter(Status status, int value)
    {
        status_text_[(int)status].text = value.ToString();
    }

	private void PushDetail()
	{
		// The select sound plays even when no callback is set.
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		if( call_back_ != null )
		{
			call_back_(this, list_id_);
		}
	}
}
