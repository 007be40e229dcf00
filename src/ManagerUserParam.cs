/*
 * Holds the player's parameters. Most of UserParam's properties forward get and set to the
 * SaveData reached through GameSystem.instance.data_system.save_data, so reading or writing them
 * requires that chain to exist, and writes go straight into the save object. A few fields live on
 * UserParam itself: last_login, the session and key strings, and four equipment lists. Only these
 * fields are copied by Clone. The lookup helpers search lists with List.Find, which returns null
 * when nothing matches. View-mode avatar data is created on demand by cloning the regular avatar
 * entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

#region Class UserParam

/// <summary>
/// Groups a list of AvatarSaveData with an integer save_time_; it is the element type of
/// view_mode_avatar_save_data.
/// </summary>
[System.Serializable]
public class AvatarSaveList
{
	public int save_time_ = 0;
	public List<AvatarSaveData>	save_data = new List<AvatarSaveData>();
}

[System.Serializable]
public partial class UserParam
{
	/// <summary>
	/// The save data is looked up again on every access and never cached, so every property
	/// reflects whichever SaveData the data system currently holds.
	/// </summary>
	private SaveData save_param { get { return GameSystem.instance.data_system.save_data; } }
	public int last_login = 0;

	#region SaveParam

	/// <summary>
	/// Each property in this region has no storage of its own; get and set both go to the
	/// same-named member of SaveData.
	/// </summary>
	public string uuid { get { return save_param.uuid; } set { save_param.uuid = value; } }
	/// <summary>
	/// session_id, api_key and api_vi are plain fields of this instance, not part of SaveData, and
	/// Clone copies them over.
	/// </summary>
	public string session_id = string.Empty;
	public string api_key = string.Empty;
	public string api_vi = "dweYi28pUTE8UWUy";
	public string auth_id { get { return save_param.auth_id; } set { save_param.auth_id = value; } }
	public string friend_id { get { return save_param.friend_id; } set { save_param.friend_id = value; } }
	public bool avatar_enable { get { return save_param.avatar_enable; } set { save_param.avatar_enable = value; } }
	public bool play_auto { get { return save_param.play_auto; } set { save_param.play_auto = value; } }
	public int play_time { get { return save_param.play_time; } set { save_param.play_time = value; } }
	public int bgm_volume { get { return save_param.bgm_volume; } set { save_param.bgm_volume = value; } }
	public int se_volume { get { return save_param.se_volume; } set { save_param.se_volume = value; } }
	public int voice_volume { get { return save_param.voice_volume; } set { save_param.voice_volume = value; } }
	public bool show_battle_wait_time { get { return save_param.show_battle_wait_time; } set { save_param.show_battle_wait_time = value; } }
	public bool show_battle_talk { get { return save_param.show_battle_talk; } set { save_param.show_battle_talk = value; } }
	public bool skip_battle_motion { get { return save_param.skip_battle_motion; } set { save_param.skip_battle_motion = value; } }
	public ImageQuality image_quality { get { return save_param.image_quality; } set { save_param.image_quality = value; } }
	public string user_name { get { return save_param.user_name; } set { save_param.user_name = value; } }
	public int level { get { return save_param.level; } set { save_param.level = value; } }
	public int exp { get { return save_param.exp; } set { save_param.exp = value; } }
	public int stamina { get { return save_param.stamina; } set { save_param.stamina = value; } }
	public int max_stamina { get { return save_param.max_stamina; } set { save_param.max_stamina = value; } }
	public int stamina_time { get { return save_param.stamina_time; } set { save_param.stamina_time = value; } }
	public int stamina_last_recover { get { return save_param.stamina_last_recover; } set { save_param.stamina_last_recover = value; } }
	public int stamina_recover_time { get { return save_param.stamina_recover_time; } set { save_param.stamina_recover_time = value; } }
	public int arena_point { get { return save_param.arena_point; } set { save_param.arena_point = value; } }
	public int max_arena_point { get { return save_param.max_arena_point; } set { save_param.max_arena_point = value; } }
	public int arena_point_time { get { return save_param.arena_point_time; } set { save_param.arena_point_time = value; } }
	public int arena_last_recover { get { return save_param.arena_last_recover; } set { save_param.arena_last_recover = value; } }
	public int arena_point_recover_time { get { return save_param.arena_point_recover_time; } set { save_param.arena_point_recover_time = value; } }
	public int coin { get { return save_param.coin; } set { save_param.coin = value; } }
	public int free_gem { get { return save_param.free_gem; } set { save_param.free_gem = value; } }
	public int pay_gem { get { return save_param.pay_gem; } set { save_param.pay_gem = value; } }
	public int friend_point { get { return save_param.friend_point; } set { save_param.friend_point = value; } }
	public int max_costume { get { return save_param.max_costume; } set { save_param.max_costume = value; } }
	public int max_weapon { get { return save_param.max_weapon; } set { save_param.max_weapon = value; } }
	public int max_symbol { get { return save_param.max_symbol; } set { save_param.max_symbol = value; } }
	public int total_run_point { get { return save_param.total_run_point; } set { save_param.total_run_point = value; } }
	public int run_point { get { return save_param.run_point; } set { save_param.run_point = value; } }
	public int select_party_id { get { return save_param.select_party_id; } set { save_param.select_party_id = value; } }
	public int end_review { get { return save_param.end_review; } set { save_param.end_review = value; } }
	public int clear_story { get { return save_param.clear_story; } set { save_param.clear_story = value; } }
	public FriendData friend_data { get { return save_param.friend_data; } set { save_param.friend_data = value; } }
	public InheritParam inherit_data { get { return save_param.inherit_data; } set { save_param.inherit_data = value; } }
	public List<AvatarParam> avatar_data_list { get { return save_param.avatar_data_list; } set { save_param.avatar_data_list = value; } }
	public List<AvatarParam> view_mode_avatar_data_list { get { return save_param.view_mode_avatar_data_list; } set { save_param.view_mode_avatar_data_list = value; } }
	public List<AvatarSaveList> view_mode_avatar_save_data { get { return save_param.view_mode_avatar_save_data; } set { save_param.view_mode_avatar_save_data = value; } }
	public List<PartyParam> party_data { get { return save_param.party_data; } set { save_param.party_data = value; } }
	public List<PartyParam> party_speed_run { get { return save_param.party_speed_run; } set { save_param.party_speed_run = value; } }
	public List<UserItemParam> item_list { get { return save_param.item_list; } set { save_param.item_list = value; } }
	public List<UserDefenseParty> arena_defense_party { get { return save_param.arena_defense_party; } set { save_param.arena_defense_party = value; } }
	public List<int> emotion_list { get { return save_param.emotion_list; } set { save_param.emotion_list = value; } }
	public List<int> pose_list { get { return save_param.pose_list; } set { save_param.pose_list = value; } }
	public List<ViewCostumeParam>	view_accessorie_list { get { return save_param.view_accessorie_list; } set { save_param.view_accessorie_list = value; } }
	public List<ViewCostumeParam>	view_costume_list { get { return save_param.view_costume_list; } set { save_param.view_costume_list = value; } }
	public List<UserCharacterParam> character_param { get { return save_param.character_param; } set { save_param.character_param = value; } }
	public List<Tutorial.GuidanceData> guidance_data_list { get { return save_param.guidance_data_list; } set { save_param.guidance_data_list = value; } }
	public List<int> content_open_status { get { return save_param.content_open_status; } set { save_param.content_open_status = value; } }
	public List<bool> content_end_popup_flag { get { return save_param.content_end_popup_flag; } set { save_param.content_end_popup_flag = value; } }

	#endregion

	public AvatarParam get_avatar_data(int id)
	{
		// Returns the first entry whose character_id matches, or null when there is none.
		return avatar_data_list.Find(_s => { return _s.character_id == id; });

	}

	public AvatarParam get_view_mode_avatar_data(int id)
	{
		// When view mode has no entry for the id yet, the regular avatar entry for that id must
		// exist, because its clone becomes the new view-mode entry. The clone is added to the
		// list, so later calls return that same instance.
		var param = view_mode_avatar_data_list.Find(_s => { return _s.character_id == id; });
		if (param == null)
		{
			param = get_avatar_data(id).Clone();
			view_mode_avatar_data_list.Add(param);
		}
		return param;
	}

	public void set_view_mode_avatar_data(AvatarParam param)
	{
		// A new id stores the caller's object itself in the list. An existing id instead has its
		// fields overwritten in place.
		AvatarParam ret = view_mode_avatar_data_list.Find(_s => { return _s.character_id == param.character_id; });
		if (ret == null)
		{
			view_mode_avatar_data_list.Add(param);
		}
		else
		{
			// The accessory list is copied into a new list so that the stored entry and the
			// caller's object do not share one list. Fields other than the six assigned here keep
			// their old values.
			ret.accessories_id_list = new List<int>(param.accessories_id_list);
			ret.body_id = param.body_id;
			ret.face_id = param.face_id;
			ret.hair_id = param.hair_id;
			ret.weapon_id = param.weapon_id;
			ret.instance_id = param.instance_id;
		}
	}

	public UserEquipParam get_weapon_instance_data(int id)
	{
		return weapon_list.Find(_s => { return _s.instance_id == id; });
	}

	public UserEquipParam get_costume_instance_data(int id)
	{
		return costume_list.Find(_s => { return _s.instance_id == id; });
	}

	public UserEquipParam get_memoria_instance_data(int id)
	{
		// Weapons are searched before costumes, so an instance id found in both lists returns the
		// weapon.
		var ret = weapon_list.Find(_s => { return _s.instance_id == id; });

		if (ret != null)
			return ret;

		return ret =  costume_list.Find(_s => { return _s.instance_id == id; });
	}

	public UserEquipParam get_effect_data(int id)
	{
		// Effects match on id, while weapons and costumes match on instance_id.
		return effect_list.Find(_s => { return _s.id == id; });
	}

	public UserCharacterParam get_character_data(int id)
	{
		// A missing character is logged as an error but still returned as null, so callers must
		// handle null.
		var ret = character_param.Find(_s => { return _s.id == id; });
		if (ret == null)
			Debug.LogError(" get_character_data Find Error!! " + id);
		return ret;
	}

	public ViewCostumeParam get_view_costume_data(int id)
	{
		return view_costume_list.Find(_s => { return _s.character_id == id;});
	}

	public ViewCostumeParam get_view_accessorie_data(int id)
	{
		return view_accessorie_list.Find(_s => { return _s.character_id == id; });
	}
	public UserItemParam get_item_data(int item_master_id)
	{
		var ret = item_list.Find(_s => { return _s.id == item_master_id; });
		if (ret == null)
			Debug.LogError(" get_Item_data Find Error!! " + item_master_id);
		return ret;
	}
	
	public int get_item_count(int item_master_id)
	{
		// A missing item gives a count of 0, and get_item_data also logs an error for it.
		var item_data = get_item_data(item_master_id);
		return ( item_data != null ) ? item_data.item_count : 0;
	}

	public void set_item_data(int item_master_id, int count)
	{
		// An id not already in item_list is ignored and no entry is added.
		var ret = item_list.Find(_s => { return _s.id == item_master_id; });
		if (ret != null)
		{
			if (count < 0)
			{
				Debug.LogError(string.Format("Invalid item count passed, master_id {0} / count {1}", item_master_id, count));
			}
			// Negative counts are logged and then clamped: a count of -3 is stored as 0, while 5
			// stays 5.
			ret.item_count = Mathf.Max(count, 0);
		}
	}

	public bool IsUsedInArenaDefence(UserEquipParam equip)
	{
		// The equipment is in use if its instance id equals the costume or the weapon instance id
		// of any defense party; an empty party list gives false.
		foreach( var party in this.arena_defense_party)
		{
			if (equip.instance_id == party.costume_instance_id || equip.instance_id == party.weapon_instance_id)
				return true;
		}

		return false;
	}
	
	public UserParam Clone()
	{
		// The SaveData-backed properties are not copied; the new instance reads the same global
		// save data through save_param.
		var param = new UserParam();
		param.last_login = this.last_login;
		param.session_id = this.session_id;
		param.api_key = this.api_key;
		param.api_vi = this.api_vi;
		foreach (var data in weapon_list)
		{
			// Weapon and costume entries are cloned one by one, while back_list and effect_list
			// entries are added as the same references.
			param.weapon_list.Add(data.Clone());
		}
		foreach (var data in costume_list)
		{
			param.costume_list.Add(data.Clone());
		}
		foreach (var data in back_list)
		{
			param.back_list.Add(data);
		}
		foreach (var data in effect_list)
		{
			param.effect_list.Add(data);
		}
		return param;
	}

	/// <summary>
	/// These four equipment lists belong to this UserParam instance, not to SaveData.
	/// </summary>
	public List<UserEquipParam> weapon_list = new List<UserEquipParam>();
	public List<UserEquipParam> costume_list = new List<UserEquipParam>();
	public List<UserEquipParam> back_list = new List<UserEquipParam>();
	public List<UserEquipParam> effect_list = new List<UserEquipParam>();
}
#endregion

#region Class QuestParam
[System.Serializable]
public class QuestParam
{
	/// <summary>
	/// Only flag of QuestParam, serialized with the object that holds it.
	/// </summary>
	public bool interruption;
}
#endregion

#region Class UserParamObj
[System.Serializable]
public class UserParamObj : ScriptableObject
{
	/// <summary>
	/// Lets a UserParam be stored and serialized as a ScriptableObject asset.
	/// </summary>
	public UserParam param = new UserParam();
}
#endregion
