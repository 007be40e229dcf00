/*
 * Shows the skills of a weapon and a costume as a row of pooled icons plus a detail panel for the
 * selected skill. Awake spawns the icons once. Each Set or Reload entry point stores the
 * equipment, rebuilds skill_id_list and skill_level_list from the weapon's skills followed by the
 * costume's, shows one icon per entry and fills the detail panel. Pressing an icon calls PushIcon,
 * which moves the selection and rebuilds the per-level rows. Those rows come from the "Menu" pool
 * and are tracked in effect_trans_list, so ResetData must run before every rebuild to hand them
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillInformationManager : MonoBehaviour
{

	/// <summary>
	/// スキルアイコン間隔。
	/// </summary>
	private const float skill_icon_interval_x = 115;

	/// <summary>
	/// レベル表示間隔。
	/// </summary>
	private const float level_effect_interval_y = 40;

	/// <summary>
	/// 攻撃スキル種別。
	/// </summary>
	private const int kind_motion_attack = 8;

	/// <summary>
	/// パッシブスキル種別。
	/// </summary>
	private const int kind_passive_action_motion = 26;

	/// <summary>
	/// アビリティ種別。
	/// </summary>
	private const int kind_ability = 5;

	/// <summary>
	/// アイコンプレハブ。
	/// </summary>
	[SerializeField]
	private GameObject icon_prefab_ = null;

	/// <summary>
	/// アイコン親。
	/// </summary>
	[SerializeField]
	private Transform icon_parent_ = null;

	/// <summary>
	/// スキル情報スプライト。
	/// </summary>
	[SerializeField]
	private UISprite skill_info_sprite_;

	/// <summary>
	/// スキル名ラベル。
	/// </summary>
	[SerializeField]
	private UILabel skill_name_label_ = null;

	/// <summary>
	/// スキル詳細ラベル。
	/// </summary>
	[SerializeField]
	private UILabel skill_detail_label_ = null;

	/// <summary>
	/// アビリティレベルラベル。
	/// </summary>
	[SerializeField]
	private UILabel skill_ability_level_label_ = null;

	/// <summary>
	/// スキルレベルラベル。
	/// </summary>
	[SerializeField]
	private UILabel skill_level_label_ = null;

	/// <summary>
	/// スキルターンラベル。
	/// </summary>
	[SerializeField]
	private UILabel skill_turn_label_ = null;

	/// <summary>
	/// Prefab for one level row in the detail panel; ChangeSkillDetail spawns one copy per level of
	/// the selected skill.
	/// </summary>
	[SerializeField]
	private GameObject level_effect_prefab_ = null;

	/// <summary>
	/// レベル対応表親。
	/// </summary>
	[SerializeField]
	private Transform level_effect_parent = null;


	/// <summary>
	/// スキル情報詳細リスト。
	/// </summary>
	private List<SkillInformationDetail> effect_information_list_ = new List<SkillInformationDetail>();

	/// <summary>
	/// スキル情報トランスフォームリスト。
	/// </summary>
	private List<Transform> effect_trans_list = new List<Transform>();

	/// <summary>
	/// スクロールビュー。
	/// </summary>
	[SerializeField]
	private UIScrollView scroll_view_ = null;

	/// <summary>
	/// グリッド。
	/// </summary>
	[SerializeField]
	private UIGrid grid_ = null;

	/// <summary>
	/// スキルアイコンリスト。
	/// </summary>
	private List<Transform> skill_icon_list_ = new List<Transform>();

	/// <summary>
	/// スキルアイコンスクリプトリスト。
	/// </summary>
	private List<SkillIcon> skill_script_list_ = new List<SkillIcon>();

	/// <summary>
	/// Skill entries looked up by kind in SetCostumeList, SetWeaponList and SetOtherBothData; the
	/// icons and the panel are driven by skill_id_list and skill_level_list instead.
	/// </summary>
	private List<MotionAttackData> skill_param_ = new List<MotionAttackData>();
	private List<PassiveActionMotionAttackData> passive_param_ = new List<PassiveActionMotionAttackData>();
	private List<DictionaryAbility> ability_param_ = new List<DictionaryAbility>();

	/// <summary>
	/// パラメータ。
	/// </summary>
	private UserEquipParam weapon_param = new UserEquipParam(), costume_param = new UserEquipParam();

	/// <summary>
	/// アイコンスキルIDリスト。
	/// </summary>
	private List<int> skill_id_list = new List<int>();

	/// <summary>
	/// アイコンスキルレベルリスト。
	/// </summary>
	private List<int> skill_level_list = new List<int>();

	/// <summary>
	/// Dictionary entries whose skill_ lists SetSkillListData reads. Both are read on every
	/// rebuild, so a weapon-only update still lists the skills of whatever costume was stored last,
	/// and vice versa.
	/// </summary>
	private DictionaryWeapon weapon = new DictionaryWeapon();
	private DictionaryCostume costume = new DictionaryCostume();

	/// <summary>
	/// 選択アイコン。
	/// </summary>
	private int select_icon_ = 0;
	/// <summary>
	/// スキル系統タイプ。
	/// </summary>
	private int skill_type = 0;

	/// <summary>
	/// 選択スキルID。
	/// </summary>
	private int select_skill_id = 0;

	/// <summary>
	/// 表示最大アイコン。
	/// </summary>
	public int max_skill_icon_ = 8;

	/// <summary>
	/// コスチュームマスターID。
	/// </summary>
	private int costume_master_id = 0;
	/// <summary>
	/// コスチュームインスタンスID。
	/// </summary>
	private int costume_instance_id_ = 0;
	/// <summary>
	/// 武器マスターID。
	/// </summary>
	private int weapon_master_id = 0;
	/// <summary>
	/// 武器インスタンスID。
	/// </summary>
	private int weapon_instance_id_ = 0;

	/// <summary>
	/// アウトプレハブ。
	/// </summary>
	[SerializeField]
	private Transform out_prefab = null;

	/// <summary>
	/// Spawns the fixed set of max_skill_icon_ icons once, spaced 115 units apart on x (icon 7 sits
	/// at 805). Later updates only hide, show and refill these icons.
	/// </summary>
	private void Awake()
	{
		var cachedInstance = GameSystem.instance;
		Transform temp = null;
		SkillIcon temp_script = null;
		for (int i = 0; i < max_skill_icon_; i++)
		{
			temp = cachedInstance.pool_system.Spawn("Menu", icon_prefab_.transform, Vector3.zero, Quaternion.identity);
			temp.SetParent(icon_parent_);
			temp.localPosition = new Vector3(skill_icon_interval_x * i, 0, 0);
			temp.localScale = Vector3.one;
			temp_script = temp.GetComponent<SkillIcon>();
			// Each icon reports its skill id to PushIcon when pressed.
			temp_script.call_back = PushIcon;
			skill_script_list_.Add(temp_script);
			skill_icon_list_.Add(temp);
		}
	}





	/// <summary>
	/// コスチュームデータを設定する。
	/// </summary>
	/// <param name="param">パラメータ。</param>
	public void SetCostumeData(UserEquipParam param, bool my_data = true)
	{
		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		//同一データ
		if (costume_instance_id_ != param.instance_id)
		{
			// Only a new instance id gets here; showing the same instance again returns below and
			// leaves the panel as it is. The selection goes back to the first skill, and the old
			// level rows go back to the pool.
			select_icon_ = 0;
			ResetData();
		}
		else
		{
			return;
		}
		// Stored so the next call can detect the same instance. The user's instance data supplies
		// per-slot skill levels when my_data is true.
		costume_instance_id_ = param.instance_id;
		costume_param = GameSystem.instance.data_system.user_param.get_costume_instance_data(costume_instance_id_);
		costume = dictionary_system.GetCostumeDictionary(param.id);
		SetCostumeList(my_data);
	}
	/// <summary>
	/// Dictionary-only overload: it compares costume_master_id with the entry's weapon_id field and
	/// always passes false, so every level shows as 1 whatever my_data is.
	/// </summary>
	public void SetCostumeData(DictionaryCostume dictionary_costume, bool my_data = true)
	{
		//同一データ
		if (costume_master_id != dictionary_costume.weapon_id)
		{
			select_icon_ = 0;
			ResetData();
		}
		else
		{
			return;
		}
		costume_master_id = dictionary_costume.weapon_id;
		costume = dictionary_costume;
		SetCostumeList(false);
	}
	/// <summary>
	/// Same as the instance overload of SetCostumeData but without the same-instance check, so
	/// showing the same instance again still rebuilds the panel from fresh instance data.
	/// </summary>
	public void ReloadCostumeData(UserEquipParam param, bool my_data = true)
	{
		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		select_icon_ = 0;
		ResetData();
		costume_instance_id_ = param.instance_id;
		costume_param = GameSystem.instance.data_system.user_param.get_costume_instance_data(costume_instance_id_);
		costume = dictionary_system.GetCostumeDictionary(param.id);
		SetCostumeList(my_data);
	}
	/// <summary>
	/// Always rebuilds from the dictionary entry; as in the other dictionary overload, every level
	/// shows as 1.
	/// </summary>
	public void ReloadCostumeData(DictionaryCostume dictionary_costume, bool my_data = true)
	{
		select_icon_ = 0;
		ResetData();
		costume_master_id = dictionary_costume.weapon_id;
		costume = dictionary_costume;
		SetCostumeList(false);
	}

	/// <summary>
	/// Files the costume's skills by kind, then rebuilds the icons and the detail panel from the
	/// combined weapon and costume lists.
	/// </summary>
	private void SetCostumeList(bool my_data)
	{
		var cachedInstance = GameSystem.instance;
		//スキル
		int kind = 0;
		foreach (int temp in costume.skill_)
		{
			// Entries equal to 80000000 are skipped here and in SetSkillListData alike, so both
			// passes see the same skills.
			if (temp == 80000000)
			{
				continue;
			}
			// Ids whose kind is not one of the three constants are neither stored here nor listed
			// in SetSkillListData.
			kind = Utility.GetDictionaryKind(temp);
			if (kind == kind_motion_attack)
			{
				skill_param_.Add(cachedInstance.data_system.dictionary_data_system.GetMotionAttackData(temp));
			}
			else if (kind == kind_passive_action_motion)
			{
				passive_param_.Add(cachedInstance.data_system.dictionary_data_system.GetPassiveActionMotion(temp));
			}
			else if (kind == kind_ability)
			{
				ability_param_.Add(cachedInstance.data_system.dictionary_data_system.GetAbilityDictionary(temp));
			}
		}


		// Order matters. All icons are hidden first, and SetSkillListData fills the id and level
		// lists that SetIcon and ChangeSkillDetail read. SetIcon then shows only as many icons as
		// there are entries.
		ResetIcon();
		SetSkillListData(my_data);
		skill_info_sprite_.alpha = 1.0f;
		SetIcon();
		ChangeSkillDetail();
		grid_.Reposition();

	}

	/// <summary>
	/// Weapon counterpart of the instance overload of SetCostumeData, with the same early return
	/// when the instance id is unchanged.
	/// </summary>
	public void SetWeaponData(UserEquipParam param, bool my_data = true)
	{
		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		//同一データ
		if (weapon_instance_id_ != param.instance_id)
		{
			select_icon_ = 0;
			ResetData();
		}
		else
		{
			return;
		}
		weapon_instance_id_ = param.instance_id;
		weapon_param = GameSystem.instance.data_system.user_param.get_weapon_instance_data(weapon_instance_id_);
		weapon = dictionary_system.GetWeaponDictionary(param.id);
		SetWeaponList(my_data);
	}
	/// <summary>
	/// Weapon counterpart of the dictionary overload: it always passes false, so every level shows
	/// as 1.
	/// </summary>
	public void SetWeaponData(DictionaryWeapon dictionary_weapon, bool my_data = true)
	{
		//同一データ
		if (weapon_master_id != dictionary_weapon.weapon_id)
		{
			select_icon_ = 0;
			ResetData();
		}
		else
		{
			return;
		}
		weapon_master_id = dictionary_weapon.weapon_id;
		weapon = dictionary_weapon;
		SetWeaponList(false);
	}
	/// <summary>
	/// Always rebuilds, even for the instance already shown, using fresh instance data.
	/// </summary>
	public void ReloadWeaponData(UserEquipParam param, bool my_data = true)
	{
		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		select_icon_ = 0;
		ResetData();
		weapon_instance_id_ = param.instance_id;
		weapon_param = GameSystem.instance.data_system.user_param.get_weapon_instance_data(weapon_instance_id_);
		weapon = dictionary_system.GetWeaponDictionary(param.id);
		SetWeaponList(my_data);
	}
	/// <summary>
	/// Always rebuilds from the dictionary entry, with every level shown as 1.
	/// </summary>
	public void ReloadWeaponData(DictionaryWeapon dictionary_weapon, bool my_data = true)
	{
		select_icon_ = 0;
		ResetData();
		weapon_master_id = dictionary_weapon.weapon_id;
		weapon = dictionary_weapon;
		SetWeaponList(false);
	}

	/// <summary>
	/// Same steps as SetCostumeList applied to weapon.skill_. The rebuilt list still includes the
	/// stored costume's skills after the weapon's.
	/// </summary>
	private void SetWeaponList(bool my_data)
	{
		var cachedInstance = GameSystem.instance;
		//スキル
		int kind = 0;
		foreach (int temp in weapon.skill_)
		{
			if (temp == 80000000)
			{
				continue;
			}
			kind = Utility.GetDictionaryKind(temp);
			if (kind == kind_motion_attack)
			{
				skill_param_.Add(cachedInstance.data_system.dictionary_data_system.GetMotionAttackData(temp));
			}
			else if (kind == kind_passive_action_motion)
			{
				passive_param_.Add(cachedInstance.data_system.dictionary_data_system.GetPassiveActionMotion(temp));
			}
			else if (kind == kind_ability)
			{
				ability_param_.Add(cachedInstance.data_system.dictionary_data_system.GetAbilityDictionary(temp));
			}
		}


		ResetIcon();
		SetSkillListData(my_data);
		skill_info_sprite_.alpha = 1.0f;
		SetIcon();
		ChangeSkillDetail();
		grid_.Reposition();

	}


	/// <summary>
	/// その他の装備品データを設定する。
	/// </summary>
	/// <param name="weapon_param_">Weapon work manager parameteter.</param>
	/// <param name="costume_param_">Costume work manager parameteter.</param>
	public void SetOtherBothData(UserEquipParam weapon_param_ ,UserEquipParam costume_param_)
	{
		var cachedInstance = GameSystem.instance;
		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		//同一データ
		if (weapon_master_id != weapon_param_.id || costume_master_id != costume_param_.id)
		{
			// Reached when either given id differs from its stored master id; weapon and costume
			// are then both rebuilt together.
			select_icon_ = 0;
			ResetData();
		}
		else
		{
			return;
		}

		// The params are used as given rather than looked up from user data. SetSkillListData
		// below runs with my_data true, so levels come from these params' skill_level arrays.
		weapon_param = weapon_param_;
		weapon = dictionary_system.GetWeaponDictionary(weapon_param.id);
		int kind = 0;
		foreach (int temp in weapon.skill_)
		{
			if (temp == 80000000)
			{
				continue;
			}
			kind = Utility.GetDictionaryKind(temp);
			if (kind == kind_motion_attack)
			{
				skill_param_.Add(cachedInstance.data_system.dictionary_data_system.GetMotionAttackData(temp));
			}
			else if (kind == kind_passive_action_motion)
			{
				passive_param_.Add(cachedInstance.data_system.dictionary_data_system.GetPassiveActionMotion(temp));
			}
			else if (kind == kind_ability)
			{
				ability_param_.Add(cachedInstance.data_system.dictionary_data_system.GetAbilityDictionary(temp));
			}
		}

		costume_param = costume_param_;
		costume = dictionary_system.GetCostumeDictionary(costume_param.id);
		foreach (int temp in costume.skill_)
		{
			if (temp == 80000000)
			{
				continue;
			}
			kind = Utility.GetDictionaryKind(temp);
			if (kind == kind_motion_attack)
			{
				skill_param_.Add(cachedInstance.data_system.dictionary_data_system.GetMotionAttackData(temp));
			}
			else if (kind == kind_passive_action_motion)
			{
				passive_param_.Add(cachedInstance.data_system.dictionary_data_system.GetPassiveActionMotion(temp));
			}
			else if (kind == kind_ability)
			{
				ability_param_.Add(cachedInstance.data_system.dictionary_data_system.GetAbilityDictionary(temp));
			}
		}


		ResetIcon();
		SetSkillListData();
		skill_info_sprite_.alpha = 1.0f;
		SetIcon();
		ChangeSkillDetail();
		// Written after ChangeSkillDetail; no other method here writes this label.
		skill_ability_level_label_.text = "55";
		grid_.Reposition();
	}

	/// <summary>
	/// スキルリストデータを設定する。
	/// </summary>
	private void SetSkillListData(bool my_data = true)
	{
		// Rebuilds both lists in step, so index n of skill_id_list and skill_level_list describes
		// the same skill, with weapon skills first and costume skills after.
		skill_id_list.Clear();
		skill_level_list.Clear();
		int kind = 0;
		int count = 0;
		for (int i = 0; i < weapon.skill_.Count; i++)
		{
			if (weapon.skill_[i] == 80000000)
			{
				continue;
			}
			kind = Utility.GetDictionaryKind(weapon.skill_[i]);
			if (kind == kind_motion_attack)
			{

				skill_id_list.Add(weapon.skill_[i]);
				if (my_data)
				{
					// Levels are read by the slot index i in the dictionary's skill_ list, not by
					// position in skill_id_list, so skipped slots still own a level entry. For
					// example, weapon skill_ = [X, 80000000, Y] takes its levels from
					// skill_level[0] and skill_level[2].
					skill_level_list.Add(weapon_param.skill_level[i]);
				}
				else
				{
					// Without the user's data, every listed skill shows level 1.
					skill_level_list.Add(1);
				}
			}
			else if (kind == kind_passive_action_motion)
			{
				skill_id_list.Add(weapon.skill_[i]);
				if (my_data)
				{
					skill_level_list.Add(weapon_param.skill_level[i]);
				}
				else
				{
					skill_level_list.Add(1);
				}

			}
			else if (kind == kind_ability)
			{
				skill_id_list.Add(weapon.skill_[i]);
				if (my_data)
				{
					skill_level_list.Add(weapon_param.skill_level[i]);
				}
				else
				{
					skill_level_list.Add(1);
				}
			}
		}

		for (int i = 0; i < costume.skill_.Count; i++)
		{
			if (costume.skill_[i] == 80000000)
			{
				continue;
			}
			kind = Utility.GetDictionaryKind(costume.skill_[i]);
			if (kind == kind_motion_attack)
			{

				skill_id_list.Add(costume.skill_[i]);
				if (my_data)
				{
					skill_level_list.Add(costume_param.skill_level[i]);
				}
				else
				{
					skill_level_list.Add(1);
				}
			}
			else if (kind == kind_passive_action_motion)
			{
				skill_id_list.Add(costume.skill_[i]);
				if (my_data)
				{
					skill_level_list.Add(costume_param.skill_level[i]);
				}
				else
				{
					skill_level_list.Add(1);
				}

			}
			else if (kind == kind_ability)
			{
				skill_id_list.Add(costume.skill_[i]);
				if (my_data)
				{
					skill_level_list.Add(costume_param.skill_level[i]);
				}
				else
				{
					skill_level_list.Add(1);
				}
			}
		}
		
		// Picks the id at position select_icon_. With three entries and select_icon_ 1, the second
		// id becomes select_skill_id. If select_icon_ is past the end, the previous selection
		// stays and ChangeSkillDetail returns early.
		foreach (int skill_id in skill_id_list)
		{
			if (count == select_icon_)
			{
				skill_type = Utility.GetDictionaryKind(skill_id);
				select_skill_id = skill_id;
			}
			++count;
		}
	}

	/// <summary>
	/// アイコンを押した時。
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void PushIcon(int id)
	{
		// ResetData runs first so the old level rows are returned before ChangeSkillDetail spawns
		// new ones.
		int count = 0;
		ResetData();
		// For duplicate ids the last match wins: with [A, B, A], pressing A selects index 2. An id
		// not in the list leaves the selection unchanged, so the old skill's rows are rebuilt.
		foreach (int skill_id in skill_id_list)
		{
			if (skill_id == id)
			{
				select_icon_ = count;
				select_skill_id = id;
			}
			++count;
		}
		ChangeSkillDetail();
	}

	/// <summary>
	/// スキル詳細変更。
	/// </summary>
	private void ChangeSkillDetail()
	{
		var cachedInstance = GameSystem.instance;
		Transform temp = null;
		SkillInformationDetail skill_information_detail = null;

		DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system;
		// Placeholders only; the branch matching skill_type replaces its own entry with the
		// dictionary lookup.
		MotionAttackData motion_attack_data = new MotionAttackData();
		PassiveActionMotionAttackData passive_attack_data = new PassiveActionMotionAttackData();
		DictionaryAbility ability_data = new DictionaryAbility();

		// With an empty list or an out-of-range selection, the labels keep their previous text and
		// no rows are spawned.
		if (select_icon_ >= skill_id_list.Count)
		{
			return;
		}
		// The name comes from select_skill_id while everything else reads
		// skill_id_list[select_icon_]; SetSkillListData and PushIcon set both to the same entry.
		skill_name_label_.text = Utility.GetName(select_skill_id);
		skill_level_label_.text = skill_level_list[select_icon_].ToString();

		skill_type = Utility.GetDictionaryKind(skill_id_list[select_icon_]);
		//攻撃スキル
		if (skill_type == kind_motion_attack)
		{
			motion_attack_data = dictionary_system.GetMotionAttackData(skill_id_list[select_icon_]);
			skill_detail_label_.text = Utility.GetFlavor(motion_attack_data.skill_id);
			skill_turn_label_.text = motion_attack_data.skill_wait_time.ToString();
			//レベル詳細
			for (int i = 0; i < motion_attack_data.max_level_; i++)
			{
				temp = cachedInstance.pool_system.Spawn("Menu", level_effect_prefab_.transform, Vector3.zero, Quaternion.identity);
				temp.parent = level_effect_parent ;
				temp.localPosition = new Vector3(0, level_effect_interval_y * i, 0);
				temp.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
				skill_information_detail = temp.GetComponent<SkillInformationDetail>();
				skill_information_detail.SetLevelDetail(skill_level_list[select_icon_], (i + 1), motion_attack_data);
				// Tracked so ResetData can despawn the rows. ChangeSkillDetail never removes old
				// rows itself, so every caller must run ResetData first or the rows pile up.
				effect_trans_list.Add(temp);
				effect_information_list_.Add(skill_information_detail);
			}
		}
		else if(skill_type == kind_passive_action_motion)
		{
			passive_attack_data = dictionary_system.GetPassiveActionMotion(skill_id_list[select_icon_]);
			skill_detail_label_.text = Utility.GetFlavor(passive_attack_data.skill_id);
			// Passive skills show a turn value of 0, and their rows receive only the skill id
			// rather than the full data.
			skill_turn_label_.text = "0";
			//レベル詳細
			for (int i = 0; i < passive_attack_data.max_level_; i++)
			{
				temp = cachedInstance.pool_system.Spawn("Menu", level_effect_prefab_.transform, Vector3.zero, Quaternion.identity);
				temp.parent = level_effect_parent;
				temp.localPosition = new Vector3(0, level_effect_interval_y * i, 0);
				temp.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
				skill_information_detail = temp.GetComponent<SkillInformationDetail>();
				skill_information_detail.SetLevelDetail(skill_level_list[select_icon_], (i + 1), passive_attack_data.skill_id);
				effect_trans_list.Add(temp);
				effect_information_list_.Add(skill_information_detail);
			}
		}
		else if (skill_type == kind_ability)
		{
			ability_data = dictionary_system.GetAbilityDictionary(skill_id_list[select_icon_]);
			skill_detail_label_.text = Utility.GetFlavor(ability_data.id);
			// Abilities also show a turn value of 0, and their rows receive the ability id.
			skill_turn_label_.text = "0";
			//レベル詳細
			for (int i = 0; i < ability_data.max_level; i++)
			{
				temp = cachedInstance.pool_system.Spawn("Menu", level_effect_prefab_.transform, Vector3.zero, Quaternion.identity);
				temp.parent = level_effect_parent;
				temp.localPosition = new Vector3(0, level_effect_interval_y * i, 0);
				temp.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
				skill_information_detail = temp.GetComponent<SkillInformationDetail>();
				skill_information_detail.SetLevelDetail(skill_level_list[select_icon_], (i + 1), ability_data.id);
				effect_trans_list.Add(temp);
				effect_information_list_.Add(skill_information_detail);
			}
		}

		// Repositions the grid and resets the scroll view so it matches the newly spawned rows.
		grid_.Reposition();
		scroll_view_.ResetPosition();
		
	}

	/// <summary>
	/// アイコンセットする。
	/// </summary>
	private void SetIcon()
	{
		// Shows one icon per listed skill, in list order; icons past the count stay hidden from
		// ResetIcon. Because the icon lists are indexed by i, the skill list must not be longer
		// than max_skill_icon_.
		for (int i = 0; i < skill_level_list.Count; i++)
		{
			skill_icon_list_[i].gameObject.SetActive(true);
			skill_script_list_[i].SetIcon(skill_id_list[i], skill_icon_list_[i]);
		}
	}

	/// <summary>
	/// データをリセットする。
	/// </summary>
	private void ResetData()
	{
		// Each row is moved under out_prefab before it goes back to the pool. Both tracking lists
		// are then cleared, so the next ChangeSkillDetail starts empty. The icons and the id and
		// level lists are left as they are.
		var cachedInstance = GameSystem.instance;
		foreach (Transform effect_trans in effect_trans_list)
		{
			effect_trans.SetParent(out_prefab);
			cachedInstance.pool_system.Despawn("Menu", effect_trans);
		}
		effect_trans_list.Clear();
		effect_information_list_.Clear();
	}

	/// <summary>
	/// アイコンをリセットする。
	/// </summary>
	private void ResetIcon()
	{
		foreach (Transform temp in skill_icon_list_)
		{
			temp.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the level rows to the pool and hides every icon. The stored instance and master ids
	/// are kept, so a later Set call with the same instance returns early and leaves the panel
	/// hidden.
	/// </summary>
	public void ParentDespawned()
	{
		ResetData();
		ResetIcon();
	}
}
