using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The resource data that the game keeps as assets rather than master data: character model
/// parts, enemy and weapon models, the skill sets of each weapon and enemy kind, passive action
/// motions, arena streak bonuses, battle voices, battle backgrounds and view-mode expressions.
/// The assets are registered on the component; load() builds the lookup tables and raises
/// is_load. An asset that is not registered is loaded from the game's resources
/// (ResourcesData/&lt;kind&gt;/&lt;id&gt;) the first time it is asked for, and kept.
/// </summary>
public class ResourcesDataSystem : MonoBehaviour
{
	[SerializeField]
	private List<ResourcesAvatar> character_avatar_list_ = new List<ResourcesAvatar>();
	[SerializeField]
	private List<AvatarEquipment> enemy_model_list_ = new List<AvatarEquipment>();
	[SerializeField]
	private List<AvatarEquipment> weapon_avatar_list_ = new List<AvatarEquipment>();
	[SerializeField]
	private List<EnemyKindParam> enemy_kind_list_ = new List<EnemyKindParam>();
	[SerializeField]
	private List<WeaponKindParam> weapon_kind_list_ = new List<WeaponKindParam>();
	[SerializeField]
	private List<PassiveActionSkillMotionParam> passive_action_motion_list_ = new List<PassiveActionSkillMotionParam>();
	[SerializeField]
	private List<ArenaStatusBonusParamObj> arena_status_bonus_list_ = new List<ArenaStatusBonusParamObj>();
	[SerializeField]
	private List<SoundIdList> battle_voice_list_ = new List<SoundIdList>();
	/// <summary>
	/// Battle backgrounds; each asset is named after its background id.
	/// </summary>
	[SerializeField]
	private List<BattleBackGroundParamObj> battle_back_ground_list_ = new List<BattleBackGroundParamObj>();
	[SerializeField]
	private List<ResourcesViewModeFacialMotion> view_mode_facial_motion_list_ = new List<ResourcesViewModeFacialMotion>();

	private Dictionary<int, ResourcesAvatar> character_avatar_dict_ = new Dictionary<int, ResourcesAvatar>();
	private Dictionary<int, AvatarEquipment> enemy_model_dict_ = new Dictionary<int, AvatarEquipment>();
	private Dictionary<int, AvatarEquipment> weapon_avatar_dict_ = new Dictionary<int, AvatarEquipment>();
	private Dictionary<int, EnemyKindParam> enemy_kind_dict_ = new Dictionary<int, EnemyKindParam>();
	private Dictionary<int, WeaponKindParam> weapon_kind_dict_ = new Dictionary<int, WeaponKindParam>();
	private Dictionary<int, PassiveActionSkillMotionParam> passive_action_motion_dict_ = new Dictionary<int, PassiveActionSkillMotionParam>();

	private bool is_load_ = false;
	private bool is_built_ = false;

	// Folder of the resources that hold the assets not registered on the component.
	private const string kRESOURCES_PATH = "ResourcesData/";

	/// <summary>
	/// Loads an asset that is not registered, logging that it was missing.
	/// </summary>
	private static T LoadResource<T>(string in_kind, int in_id) where T : Object
	{
		Debug.LogWarning("ResourcesDataSystem: " + in_kind + " " + in_id + " is not registered; loaded from the resources.");
		return Resources.Load<T>(kRESOURCES_PATH + in_kind + "/" + in_id);
	}

	/// <summary>
	/// True once load() has built the tables.
	/// </summary>
	public bool is_load { get { return is_load_; } }

	/// <summary>
	/// Builds the lookup tables from the registered assets; is_load turns true the frame after.
	/// </summary>
	public void load()
	{
		is_load_ = false;
		StartCoroutine(LoadCoroutine());
	}

	private IEnumerator LoadCoroutine()
	{
		Build();
		yield return null;
		is_load_ = true;
	}

	private void Build()
	{
		AddAll(character_avatar_dict_, character_avatar_list_, avatar => avatar.character_id);
		AddAll(enemy_model_dict_, enemy_model_list_, equipment => equipment.id);
		AddAll(weapon_avatar_dict_, weapon_avatar_list_, equipment => equipment.id);
		AddAll(enemy_kind_dict_, enemy_kind_list_, kind => kind.enemy_id_);
		AddAll(weapon_kind_dict_, weapon_kind_list_, kind => (int)kind.weapon_kaind_);
		AddAll(passive_action_motion_dict_, passive_action_motion_list_, motion => motion.skill_motion_id);

		is_built_ = true;
	}

	/// <summary>
	/// Fills dict afresh from the registered assets of list by their id; with several assets of
	/// one id, the first is kept.
	/// </summary>
	private static void AddAll<T>(Dictionary<int, T> dict, List<T> list, System.Func<T, int> id_of) where T : Object
	{
		dict.Clear();
		foreach (T asset in list)
		{
			if (asset != null && !dict.ContainsKey(id_of(asset)))
			{
				dict.Add(id_of(asset), asset);
			}
		}
	}

	private void BuildIfNeeded()
	{
		if (!is_built_)
		{
			Build();
		}
	}

	/// <summary>
	/// Model parts of a character; in_character_id may be the full id (10000000 + n) or the short
	/// one.
	/// </summary>
	public ResourcesAvatar GetCharacterAvatarDictionary(int in_character_id)
	{
		BuildIfNeeded();
		int character_id = in_character_id % 10000000;
		ResourcesAvatar avatar;
		if (!character_avatar_dict_.TryGetValue(character_id, out avatar))
		{
			avatar = LoadResource<ResourcesAvatar>("ResourcesAvatar", character_id);
			if (avatar != null && avatar.character_id == 0)
			{
				avatar.character_id = character_id;
			}
			character_avatar_dict_[character_id] = avatar;
		}
		return avatar;
	}

	/// <summary>
	/// Model of an enemy. Enemies that differ only in attribute (the last digit) share a model,
	/// so the id with a last digit of 0 is tried when the exact id has none.
	/// </summary>
	public AvatarEquipment GetEnemyModel(int in_id)
	{
		BuildIfNeeded();
		AvatarEquipment model;
		if (!enemy_model_dict_.TryGetValue(in_id, out model) && !enemy_model_dict_.TryGetValue(in_id - in_id % 10, out model))
		{
			model = LoadResource<AvatarEquipment>("EnemyModel", in_id);
			if (model != null && model.id == 0)
			{
				model.id = in_id;
			}
			enemy_model_dict_[in_id] = model;
		}
		return model;
	}

	/// <summary>
	/// Model of a weapon by its master id.
	/// </summary>
	public AvatarEquipment GetWeaponAvaterData(int in_weapon_id)
	{
		BuildIfNeeded();
		AvatarEquipment model;
		if (!weapon_avatar_dict_.TryGetValue(in_weapon_id, out model))
		{
			model = LoadResource<AvatarEquipment>("WeaponAvatar", in_weapon_id);
			if (model != null && model.id == 0)
			{
				model.id = in_weapon_id;
			}
			weapon_avatar_dict_[in_weapon_id] = model;
		}
		return model;
	}

	/// <summary>
	/// Skill set of an enemy kind.
	/// </summary>
	public EnemyKindParam GetEnemyKindParam(int in_kind)
	{
		BuildIfNeeded();
		EnemyKindParam kind;
		if (!enemy_kind_dict_.TryGetValue(in_kind, out kind))
		{
			kind = LoadResource<EnemyKindParam>("EnemyKindParam", in_kind);
			if (kind != null && kind.enemy_id_ == 0)
			{
				kind.enemy_id_ = in_kind;
			}
			enemy_kind_dict_[in_kind] = kind;
		}
		return kind;
	}

	/// <summary>
	/// Skill set of a weapon kind.
	/// </summary>
	public WeaponKindParam GetWeaponKindParam(int in_weapon_kind)
	{
		BuildIfNeeded();
		WeaponKindParam kind;
		if (!weapon_kind_dict_.TryGetValue(in_weapon_kind, out kind))
		{
			kind = LoadResource<WeaponKindParam>("WeaponKindParam", in_weapon_kind);
			if (kind != null)
			{
				kind.weapon_kaind_ = (Weapon)in_weapon_kind;
			}
			weapon_kind_dict_[in_weapon_kind] = kind;
		}
		return kind;
	}

	/// <summary>
	/// Motion of a weapon kind's skill (basic attack, kizuna attacks...). A skill the kind lacks is
	/// loaded from the resources and added to the kind's skills.
	/// </summary>
	public MotionParam GetWeaponSkillData(int in_weapon_kind, int in_skill_id)
	{
		WeaponKindParam kind = GetWeaponKindParam(in_weapon_kind);
		if (kind == null)
		{
			return null;
		}
		MotionParam motion = kind.GetMotionParam(in_skill_id);
		if (motion == null)
		{
			motion = LoadResource<MotionParam>("MotionParam", in_skill_id);
			if (motion != null)
			{
				motion.instance_id = in_skill_id;
				kind.skill_list_.Add(motion);
			}
		}
		return motion;
	}

	/// <summary>
	/// Motion of a passive action by its motion id.
	/// </summary>
	public PassiveActionSkillMotionParam GerPassiveActionSkillMotionParam(int in_motion_id)
	{
		BuildIfNeeded();
		PassiveActionSkillMotionParam motion;
		if (!passive_action_motion_dict_.TryGetValue(in_motion_id, out motion))
		{
			motion = LoadResource<PassiveActionSkillMotionParam>("PassiveActionSkillMotionParam", in_motion_id);
			if (motion != null && motion.skill_motion_id == 0)
			{
				motion.skill_motion_id = in_motion_id;
			}
			passive_action_motion_dict_[in_motion_id] = motion;
		}
		return motion;
	}

	/// <summary>
	/// Status bonuses of an arena win streak: those of the highest streak step reached (empty
	/// below the first step).
	/// </summary>
	public List<BonusParameter> GerArenaStatusBonusParamList(int in_win_count)
	{
		ArenaStatusBonusParam reached = null;
		foreach (ArenaStatusBonusParamObj obj in arena_status_bonus_list_)
		{
			if (obj == null || obj.param_ == null)
			{
				continue;
			}
			if (obj.param_.win_count <= in_win_count && (reached == null || obj.param_.win_count > reached.win_count))
			{
				reached = obj.param_;
			}
		}
		return (reached == null) ? new List<BonusParameter>() : new List<BonusParameter>(reached.bonus_list);
	}

	/// <summary>
	/// Battle voice table: entry i is for the voice type i + 1.
	/// </summary>
	public List<SoundIdList> GerBattleVoiceParamList()
	{
		return battle_voice_list_;
	}

	/// <summary>
	/// Background of a battle field by its background id.
	/// </summary>
	public BattleBackGroundParam GetBattleBackGroundParam(int in_bg_id)
	{
		string name = in_bg_id.ToString();
		BattleBackGroundParamObj obj = battle_back_ground_list_.Find(_s => _s != null && _s.name == name);
		if (obj == null)
		{
			obj = LoadResource<BattleBackGroundParamObj>("BattleBackGround", in_bg_id);
			if (obj == null)
			{
				return null;
			}
			obj.name = name;
			battle_back_ground_list_.Add(obj);
		}
		return obj.param_;
	}

	/// <summary>
	/// A view-mode expression by id.
	/// </summary>
	public ResourcesViewModeFacialMotion GetViewModeFacialMotion(int in_id)
	{
		ResourcesViewModeFacialMotion data = view_mode_facial_motion_list_.Find(_s => _s.id == in_id);
		if (data == null)
		{
			// An expression that is not registered shows the default clips (0).
			Debug.LogWarning("ResourcesDataSystem: view mode expression " + in_id + " is not registered.");
			data = new ResourcesViewModeFacialMotion();
			data.id = in_id;
			view_mode_facial_motion_list_.Add(data);
		}
		return data;
	}
}
