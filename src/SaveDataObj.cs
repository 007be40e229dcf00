/*
 * Holds the player's saved state and the equipment and symbol records inside it. Stats, names and
 * sale values are not stored but worked out on demand from dictionary tables reached through
 * GameSystem.instance. A UserEquipParam owns a list of SymbolParam. Its stat queries add each
 * symbol's set effect, its main effect scaled by symbol level, and its sub effects scaled by sub
 * level onto the base dictionary stats. Its sell value merges dismantle items, strengthen stones
 * priced from the powerup table, and each symbol's own sale value into one map from item id to
 * count. The Clone methods copy to different depths, so check which lists a copy shares with its
 * source before changing one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Flat serializable record of account ids, settings, resources and collections. A fresh record
/// starts from the field initializers: volumes 50, play_time 1, image quality High, and every list
/// empty.
/// </summary>
[Serializable]
public class SaveData
{
	public string uuid = string.Empty;
	public string auth_id = string.Empty;
	public string friend_id = string.Empty;
	public bool avatar_enable;
	public bool play_auto;
	public int play_time = 1;
	public int bgm_volume = 50;
	public int se_volume = 50;
	public int voice_volume = 50;
	public bool show_battle_wait_time = true;
	public bool show_battle_talk = true;
	public bool skip_battle_motion;
	public ImageQuality image_quality = ImageQuality.High;
	public string user_name = string.Empty;
	public int level;
	public int exp;
	public int stamina;
	public int max_stamina;
	public int stamina_time;
	public int stamina_last_recover;
	public int stamina_recover_time;
	public int arena_point;
	public int max_arena_point;
	public int arena_point_time;
	public int arena_last_recover;
	public int arena_point_recover_time;
	public int coin;
	public int free_gem;
	public int pay_gem;
	public int friend_point;
	public int max_costume;
	public int max_weapon;
	public int max_symbol;
	public int total_run_point;
	public int run_point;
	public int select_party_id;
	public int end_review;
	public int clear_story;
	public FriendData friend_data = new FriendData();
	public InheritParam inherit_data = new InheritParam();
	public List<AvatarParam> avatar_data_list = new List<AvatarParam>();			// アバターデータ
	public List<AvatarParam> view_mode_avatar_data_list = new List<AvatarParam>();		// 閲覧モード用アバターデータ
	public List<AvatarSaveList> view_mode_avatar_save_data = new List<AvatarSaveList>();	// アバターの保存データ
	public List<PartyParam> party_data = new List<PartyParam>();					// パーティデータ
	public List<PartyParam> party_speed_run = new List<PartyParam>();				// パーティデータ
	public List<UserItemParam> item_list = new List<UserItemParam>();				// アイテムリスト
	public List<UserDefenseParty> arena_defense_party = new List<UserDefenseParty>();// 防衛パーティ
	public List<int> emotion_list = new List<int>();
	public List<int> pose_list = new List<int>();
	public List<ViewCostumeParam> view_accessorie_list = new List<ViewCostumeParam>();
	public List<ViewCostumeParam> view_costume_list = new List<ViewCostumeParam>();
	public List<UserCharacterParam> character_param = new List<UserCharacterParam>();
	public List<Tutorial.GuidanceData> guidance_data_list = new List<Tutorial.GuidanceData>();
	public List<int> content_open_status = new List<int>();
	public List<bool> content_end_popup_flag = new List<bool>();

	/// <summary>
	/// Strings and scalars are copied directly, and friend_data and inherit_data get their own
	/// Clone. Each list is a new List holding the same element objects, though. So adding or
	/// removing entries on the copy leaves the original alone, but editing an AvatarParam or
	/// PartyParam inside it changes both. A field added to SaveData keeps its default in the copy
	/// unless it is also copied here.
	/// </summary>
	public SaveData Clone()
	{
		SaveData temp = new SaveData();

		temp.uuid = this.uuid;
		temp.auth_id = this.auth_id;
		temp.friend_id = this.friend_id;

		temp.avatar_enable = this.avatar_enable;
		temp.play_auto = this.play_auto;
		temp.play_time = this.play_time;
		temp.bgm_volume = this.bgm_volume;
		temp.se_volume = this.se_volume;
		temp.voice_volume = this.voice_volume;
		temp.show_battle_wait_time = this.show_battle_wait_time;
		temp.show_battle_talk = this.show_battle_talk;
		temp.skip_battle_motion = this.skip_battle_motion;
		temp.image_quality = this.image_quality;

		temp.user_name = this.user_name;
		temp.level = this.level;
		temp.exp = this.exp;
		temp.stamina = this.stamina;
		temp.max_stamina = this.max_stamina;
		temp.stamina_time = this.stamina_time;
		temp.stamina_last_recover = this.stamina_last_recover;
		temp.stamina_recover_time = this.stamina_recover_time;
		temp.arena_point = this.arena_point;
		temp.max_arena_point = this.max_arena_point;
		temp.arena_point_time = this.arena_point_time;
		temp.arena_last_recover = this.arena_last_recover;
		temp.arena_point_recover_time = this.arena_point_recover_time;
		temp.coin = this.coin;
		temp.free_gem = this.free_gem;
		temp.pay_gem = this.pay_gem;
		temp.friend_point = this.friend_point;
		temp.max_costume = this.max_costume;
		temp.max_weapon = this.max_weapon;
		temp.max_symbol = this.max_symbol;
		temp.total_run_point = this.total_run_point;
		temp.run_point = this.run_point;
		temp.select_party_id = this.select_party_id;
		temp.end_review = this.end_review;
		temp.clear_story = this.clear_story;
		// FriendData.Clone also copies its avatar and both equipment records, so the copy's friend
		// data is independent of this one.
		temp.friend_data = this.friend_data.Clone();
		temp.inherit_data = this.inherit_data.Clone();

		temp.avatar_data_list = new List<AvatarParam>( avatar_data_list );
		temp.view_mode_avatar_data_list = new List<AvatarParam>( view_mode_avatar_data_list );
		temp.view_mode_avatar_save_data = new List<AvatarSaveList>(view_mode_avatar_save_data);
		temp.party_data = new List<PartyParam>(party_data);
		temp.party_speed_run = new List<PartyParam>(party_speed_run);
		temp.item_list = new List<UserItemParam>(item_list);
		temp.arena_defense_party = new List<UserDefenseParty>(arena_defense_party);

		temp.emotion_list = new List<int>(emotion_list);
		temp.pose_list = new List<int>(pose_list);
		temp.view_accessorie_list = new List<ViewCostumeParam>(view_accessorie_list);
		temp.view_costume_list = new List<ViewCostumeParam>(view_costume_list);
		temp.character_param = new List<UserCharacterParam>(character_param);
		temp.guidance_data_list = new List<Tutorial.GuidanceData>(this.guidance_data_list);
		temp.content_open_status = new List<int>(this.content_open_status);
		temp.content_end_popup_flag = new List<bool>(this.content_end_popup_flag);

		return temp;
	}
}

/// <summary>
/// Wraps a SaveData in a ScriptableObject so Unity can hold it as an asset; param starts as a
/// default record.
/// </summary>
public class SaveDataObj : ScriptableObject
{
	public SaveData param = new SaveData();
}

/// <summary>
/// Server symbol data extended with lookups into the symbol dictionary by master_id.
/// </summary>
[Serializable]
public class SymbolParam : WebClient.Struct.SymbolData
{
	/// <summary>
	/// Filled lazily by dictionary_data and fetched again only when it is null or its symbol_id is
	/// 0.
	/// </summary>
	private DictionarySymbol cached_dictionary_;

	public SymbolParam()
	{
	}

	/// <summary>
	/// Copies every field from in_data. sub_effect gets a new list, so the copy's list can grow or
	/// shrink without touching in_data's. in_data.sub_effect must not be null, because AddRange
	/// throws on null.
	/// </summary>
	public SymbolParam(WebClient.Struct.SymbolData in_data)
	{
		instance_id = in_data.instance_id;
		master_id = in_data.master_id;
		level = in_data.level;
		status = in_data.status;
		item_type = in_data.item_type;
		item = in_data.item;
		sub_effect = new List<WebClient.Struct.SymbolEffect>();
		sub_effect.AddRange(in_data.sub_effect);
	}

	/// <summary>
	/// Reuses the copy constructor. cached_dictionary_ is not carried over, so the copy looks it up
	/// again on first use.
	/// </summary>
	public SymbolParam Clone()
	{
		return new SymbolParam(this);
	}

	public string GetSymbolName()
	{
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;
		var symbol_dict = dict_system.GetSymbolDictionary(master_id);

		return symbol_dict.GetSymbolName();
	}

	public string GetSymbolFlavorText()
	{
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;
		var symbol_dict = dict_system.GetSymbolDictionary(master_id);

		return symbol_dict.GetSymbolFlavorText();
	}

	/// <summary>
	/// When no dictionary entry is found, this logs and falls back to 1. Callers such as
	/// k_max_symbol_level and the dismantle-key switch therefore always get a rarity they can use.
	/// </summary>
	public int GetSymbolRarity()
	{
		if (dictionary_data != null)
		{
			return dictionary_data.GetSymbolRarity();
		}

		Debug.LogError( string.Format("Getting Symbol dictionary was failed. master_id {0}", master_id) );
		return 1;
	}

	public string GetMainEffectName()
	{
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;
		var symbol_dict = dict_system.GetSymbolDictionary(master_id);

		return symbol_dict.GetMainEffectName();
	}

	/// <summary>
	/// Scales the main value by level over the rarity's max level (rarity × 5). For example, value
	/// 40 at level 5 with rarity 2 gives a max of 10 and 40 × 0.5 = 20. The text comes from float
	/// ToString, so other levels can show decimals. UserEquipParam.GetSymbolMainParam instead
	/// multiplies by level without this division.
	/// </summary>
	public string GetMainEffectValue()
	{
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;
		var symbol_dict = dict_system.GetSymbolDictionary(master_id);
		string temp_str = ((float)symbol_dict.symbol.main_effect_value *
			((float)level / EquipConstants.k_max_symbol_level(GetSymbolRarity()))).ToString();

		// Add-type main effects show as plain numbers; multiplier types get a "%" suffix.
		if (IsAddType((GameDefine.SYMBOL_MAIN_PARAM)symbol_dict.symbol.main_effect_type))
		{
			return temp_str;
		}

		return temp_str + "%";
	}

	/// <summary>
	/// Returns the localized name of the sub effect at in_index, or an empty string when that index
	/// does not exist. param_type must be 0 to 10 to stay inside str_names. Types 7 to 10 reuse the
	/// text keys of 1 to 4, so their names match and only the value's "%" suffix tells them apart.
	/// </summary>
	public string GetSubEffectName(int in_index)
	{
		string effect_name = string.Empty;
		string[] str_names = new string[]
		{
		string.Empty,	// 0 無効
		"hp",			// 1 HP
		"attack",		// 2 攻撃力
		"defence",		// 3 防御力
		"speed",		// 4 スピード
		"critical_rate",// 5 クリティカル率
		"critical_damage",//6 クリティカルダメージ
		"hp",			// 7 HP(%)
		"attack",		// 8 攻撃力(%)
		"defence",		// 9 防御力(%)
		"speed",		// 10 スピード(%)
		};

		if (sub_effect.Count > in_index)
		{
			TextManager text_manager = GameSystem.instance.text_manager;
			TextManager.TextData text_data = text_manager.GetTextData(str_names[sub_effect[in_index].param_type]);
			effect_name = text_data.text;
		}

		return effect_name;
	}

	/// <summary>
	/// Out-of-range indexes give an empty string. The sub effect's param_type is cast to
	/// SYMBOL_MAIN_PARAM, so whether "%" is added follows that enum's mapping for the same integer.
	/// </summary>
	public string GetSubEffectValue(int in_index)
	{
		if (sub_effect.Count <= in_index)
		{
			return string.Empty;
		}

		string effect_value = sub_effect[in_index].value.ToString();
		if (IsAddType((GameDefine.SYMBOL_MAIN_PARAM)sub_effect[in_index].param_type))
		{
			return effect_value;
		}

		return effect_value + "%";
	}

	/// <summary>
	/// HP, ATK, DEF and SPEED set types are multipliers (false), and critical rate and power are
	/// additive (true). Any other value logs a warning and counts as additive.
	/// </summary>
	public bool IsAddType(GameDefine.SYMBOL_SET_PARAM param)
	{
		switch (param)
		{
			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_HP:
			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_ATK:
			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_DEF:
			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_SPEED:
				return false;

			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_RATE:
			case GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_POWER:
				return true;
		}

		Debug.LogWarning("Invalid symbol param type passed.");
		return true;
	}

	/// <summary>
	/// Every _ADD member is additive and every _MULTIPLIER member is not. Unlisted values log a
	/// warning and count as additive, so they display without "%".
	/// </summary>
	public bool IsAddType(GameDefine.SYMBOL_MAIN_PARAM param)
	{
		switch (param)
		{
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_RATE_ADD:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_ADD:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_ADD:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_ADD:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_ADD:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_ADD:
				return true;

			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_MULTIPLIER:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_MULTIPLIER:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_MULTIPLIER:
			case GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_MULTIPLIER:
				return false;
		}

		Debug.LogWarning("Invalid symbol param type passed.");
		return true;
	}

	/// <summary>
	/// Maps rarity 1 to 6 onto the magic-number key holding that rarity's base dismantle value. Any
	/// other rarity logs an error and returns Dummy.
	/// </summary>
	private MagicNumber.MasterIndex symbol_dismantle_base_value_key
	{
		get
		{
			var rarity = GetSymbolRarity();

			switch (rarity)
			{
				case 1:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_1;

				case 2:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_2;

				case 3:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_3;

				case 4:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_4;

				case 5:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_5;

				case 6:
					return MagicNumber.MasterIndex.SYMBOL_DISMANTL_BASE_6;
			}

			Debug.LogError(string.Format("passed invalid rarity. master_id {0}", master_id));
			return MagicNumber.MasterIndex.Dummy;
		}
	}

	/// <summary>
	/// Returns the pair (strengthen stone item id, count). The count is the rarity's base dismantle
	/// value plus add_sale_value from this level's symbol cost entry, so base 10 and add_sale_value
	/// 4 give 14.
	/// </summary>
	public KeyValuePair<int, int> CalcSellValue()
	{
		int material_id = CommonCostUI.CostKindUtility.kStrengthenStoneItemId;
		var dismantl_base_key = symbol_dismantle_base_value_key;
		// 不正な値が渡された場合は戻り値0で即返す
		if ((int)dismantl_base_key == 0)
		{
			return new KeyValuePair<int, int>(material_id, 0);
		}

		var dismantl_base = dict_system.GetMagicNumberDictionary((int)dismantl_base_key);
		var dismantl_cost = dict_system.GetSymbolCostDictionary(level).symbol_cost;

		return new KeyValuePair<int, int>(
			material_id,
			dismantl_base.magic_namber_num + dismantl_cost.add_sale_value
			);
	}

	/// <summary>
	/// Lazily cached lookup shared by GetSymbolRarity and the dismantle key. Only null or a zero
	/// symbol_id triggers a fresh fetch.
	/// </summary>
	public DictionarySymbol dictionary_data
	{
		get
		{
			if (cached_dictionary_ == null || cached_dictionary_.symbol.symbol_id == 0)
			{
				cached_dictionary_ = dict_system.GetSymbolDictionary(master_id);
			}
			return cached_dictionary_;
		}
	}

	/// <summary>
	/// Resolved through the GameSystem singleton on every access; nothing is stored.
	/// </summary>
	private DictionaryDataSystem dict_system
	{
		get
		{
			return GameSystem.instance.data_system.dictionary_data_system;
		}
	}
}

/// <summary>
/// A costume or weapon the player owns, identified by instance_id. id is the master id, and its
/// leading digits choose the kind and the dictionary.
/// </summary>
[Serializable]
public class UserEquipParam
{
	public int id;
	public int instance_id;
	public int level = 1;
	public int rare = 1;
	public int rack = 1;
	public bool new_flag;
	/// <summary>
	/// Holds one of four flag values managed by is_lock and is_main.
	/// </summary>
	public int status;
	public List<int> skill_level;
	public List<SymbolParam> symbol = new List<SymbolParam>();

	private DictionaryEquipBase cached_dictionary_;

	public UserEquipParam()
	{
		// Fills all 12 skill slots (k_num_skill_level_slots) with level 1.
		skill_level = Enumerable.Repeat<int>(1, EquipConstants.k_num_skill_level_slots).ToList();
	}

	public UserEquipParam(WebClient.Struct.EquipData source)
	{
		// The server's instance_id is narrowed to int by this cast.
		instance_id = (int)source.instance_id;
		id = source.master_id;
		level = source.level;
		rare = source.rarity;
		rack = source.rack;
		// Each entry's skill_level list is appended in turn, so the count here is the sum of those
		// lengths, not necessarily 12.
		skill_level = new List<int>();
		foreach (var each in source.skill_level_list)
		{
			skill_level.AddRange(each.skill_level);
		}
		status = source.status;

		foreach (var each in source.symbol)
		{
			SymbolParam temp = new SymbolParam(each);
			symbol.Add(temp);
		}
	}

	public MemoriaKind kind_
	{
		// The kind comes from the id's leading digits (id / 10000000): 2 is a costume, 3 a weapon,
		// anything else neither. For example, 31234567 / 10000000 = 3, so it is a weapon.
		get
		{
			switch (id / 10000000)
			{
				case (int)MemoriaKind.Costume: return MemoriaKind.Costume;
				case (int)MemoriaKind.Weapon: return MemoriaKind.Weapon;
				default: return MemoriaKind.Other;
			}
		}
	}

	public Attribute attribute
	{
		// Weapons take their attribute from the last digit of id, so id 31234563 gives attribute
		// 3. Costumes always get 0.
		get { return (Attribute)((kind_ == MemoriaKind.Weapon) ? id % 10 : 0); }
	}

	/// <summary>
	/// MemberwiseClone copies the scalars and the cached_dictionary_ reference. skill_level gets a
	/// new list, and each symbol gets its own SymbolParam copy, so editing a symbol on the copy
	/// leaves the original untouched.
	/// </summary>
	public UserEquipParam Clone()
	{
		UserEquipParam temp = (UserEquipParam)this.MemberwiseClone();
		temp.skill_level = new List<int>(skill_level);
		temp.symbol = new List<SymbolParam>();
		foreach (var each in symbol)
		{
			temp.symbol.Add(each.Clone());
		}
		return temp;
	}

	/// <summary>
	/// Lock and main share status as four states: OK, LOCK, MAIN and MAIN_LOCK. The setter keeps
	/// the current main state. For example, MAIN with is_lock = true becomes MAIN_LOCK. Any other
	/// status value reads as neither locked nor main, and setting this property replaces it.
	/// </summary>
	public bool is_lock
	{
		get
		{
			return status == (int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN_LOCK ||
				status == (int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_LOCK;
		}

		set
		{
			if (value)
			{
				status = is_main ?
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN_LOCK :
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_LOCK;
			}
			else
			{
				status = is_main ?
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN :
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_OK;
			}
		}
	}

	/// <summary>
	/// The setter keeps the current lock state, so LOCK with is_main = true becomes MAIN_LOCK, and
	/// MAIN_LOCK with is_main = false becomes LOCK.
	/// </summary>
	public bool is_main
	{
		get
		{
			return status == (int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN_LOCK ||
				status == (int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN;
		}
		set
		{
			if (value)
			{
				status = is_lock ?
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN_LOCK :
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_MAIN;
			}
			else
			{
				status = is_lock ?
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_LOCK :
					(int)GameDefine.MY_DATA_FLAG.MY_DATA_FLAG_MEMORIA_OK;
			}
		}
	}

	/// <summary>
	/// True only in the OK state.
	/// </summary>
	public bool can_be_material
	{
		get { return !is_lock && !is_main; }
	}

	/// <summary>
	/// The cached entry is refetched when its weapon_id no longer equals id. For kinds other than 2
	/// or 3, GetDictionaryData returns null, which leaves the cache null, so every access repeats
	/// the lookup.
	/// </summary>
	public DictionaryEquipBase dictionary_data
	{
		get
		{
			if (cached_dictionary_ == null || cached_dictionary_.weapon_id != id)
			{
				cached_dictionary_ = GetDictionaryData();
			}
			return cached_dictionary_;
		}
	}

	/// <summary>
	/// Uncached lookup: kind 2 reads the costume dictionary, kind 3 the weapon dictionary, and
	/// anything else returns null.
	/// </summary>
	public DictionaryEquipBase GetDictionaryData()
	{
		DictionaryEquipBase dict = null;
		DictionaryDataSystem dictionary = GameSystem.instance.data_system.dictionary_data_system;

		int type = Utility.GetDictionaryKind(id);
		switch (type)
		{
			case 2:
				dict = dictionary.GetCostumeDictionary(id);
				break;
			case 3:
				dict = dictionary.GetWeaponDictionary(id);
				break;
		}

		return dict;
	}

	public int GetLevelMax()
	{
		return GetMaxLevelByRare(rare);
	}

	/// <summary>
	/// rarity is 1-based into max_level, so rarity 3 reads max_level[2]; 0 or a value past the
	/// array's end throws.
	/// </summary>
	public int GetMaxLevelByRare(int rarity)
	{
		int kind = Utility.GetDictionaryKind(id);
		DictionaryRarityLevel dictionary = dict_system.GetRarityLevelDictionary(kind);
		int max_level = dictionary.max_level[rarity - 1];
		return max_level;
	}

	/// <summary>
	/// Needs a kind 2 or 3 id, because otherwise equip_dict is null before GetParam is called.
	/// </summary>
	public BattleParam.EquipmentParam GetBaseParam()
	{
		var equip_dict = GetDictionaryData();
		return equip_dict.GetParam(level, rare, GetLevelMax());
	}

	/// <summary>
	/// Adds value to the stat chosen by type, using SYMBOL_SET_PARAM numbering for all three symbol
	/// sources. Unknown types leave param unchanged. Callers assign the returned value back.
	/// </summary>
	private BattleParam.EquipmentParam GetSymbolParamAdd(BattleParam.EquipmentParam param, int type, int value)
	{
		switch (type)
		{
			default:
				break;
			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_HP:
				param.max_hp_ += value;
				break;

			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_ATK:
				param.attack_ += value;
				break;

			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_DEF:
				param.defense_ += value;
				break;

			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_SPEED:
				param.speed_ += value;
				break;

			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_RATE:
				param.critical_rate_ += value;
				break;

			case (int)GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_POWER:
				param.critical_power_ += value;
				break;
		}

		return param;
	}

	/// <summary>
	/// Adds each symbol's set effect value once, without scaling by symbol level.
	/// </summary>
	public BattleParam.EquipmentParam GetSymbolFixParam()
	{
		BattleParam.EquipmentParam param = new BattleParam.EquipmentParam();
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;

		foreach (var symbol_data in symbol)
		{
			var symbol_dict = dict_system.GetSymbolDictionary(symbol_data.master_id);

			int param_type = symbol_dict.symbol.set_effect_type;
			int param_value = symbol_dict.symbol.set_effect_value;
			param = GetSymbolParamAdd(param, param_type, param_value);
		}
		return param;
	}

	/// <summary>
	/// Each symbol adds main_effect_value × its level, so value 40 at level 5 adds 200 to the
	/// chosen stat.
	/// </summary>
	public BattleParam.EquipmentParam GetSymbolMainParam()
	{
		BattleParam.EquipmentParam param = new BattleParam.EquipmentParam();
		var dict_system = GameSystem.instance.data_system.dictionary_data_system;

		foreach (var symbol_data in symbol)
		{
			var symbol_dict = dict_system.GetSymbolDictionary(symbol_data.master_id);

			int param_type = symbol_dict.symbol.main_effect_type;
			int param_value = symbol_dict.symbol.main_effect_value * symbol_data.level;
			param = GetSymbolParamAdd(param, param_type, param_value);
		}
		return param;
	}

	/// <summary>
	/// Every sub effect of every symbol adds value × sub level. Only the stored sub effects are
	/// used, with no dictionary lookup.
	/// </summary>
	public BattleParam.EquipmentParam GetSymbolSubParam()
	{
		BattleParam.EquipmentParam param = new BattleParam.EquipmentParam();

		foreach (var symbol_data in symbol)
		{
			foreach (var sub in symbol_data.sub_effect)
			{
				int param_type = sub.param_type;
				int param_value = sub.value * sub.level;
				param = GetSymbolParamAdd(param, param_type, param_value);
			}
		}

		return param;
	}

	/// <summary>
	/// Sums set, main and sub totals field by field into a fresh param. Addition makes their order
	/// irrelevant.
	/// </summary>
	public BattleParam.EquipmentParam GetSymbolParam()
	{
		BattleParam.EquipmentParam param = new BattleParam.EquipmentParam();

		// 共鳴効果
		BattleParam.EquipmentParam symbol_fix_param = GetSymbolFixParam();
		param.max_hp_ += symbol_fix_param.max_hp_;
		param.attack_ += symbol_fix_param.attack_;
		param.defense_ += symbol_fix_param.defense_;
		param.speed_ += symbol_fix_param.speed_;
		param.critical_rate_ += symbol_fix_param.critical_rate_;
		param.critical_power_ += symbol_fix_param.critical_power_;

		// メイン効果
		BattleParam.EquipmentParam symbol_main_param = GetSymbolMainParam();
		param.max_hp_ += symbol_main_param.max_hp_;
		param.attack_ += symbol_main_param.attack_;
		param.defense_ += symbol_main_param.defense_;
		param.speed_ += symbol_main_param.speed_;
		param.critical_rate_ += symbol_main_param.critical_rate_;
		param.critical_power_ += symbol_main_param.critical_power_;

		// サブ効果
		BattleParam.EquipmentParam symbol_sub_param = GetSymbolSubParam();
		param.max_hp_ += symbol_sub_param.max_hp_;
		param.attack_ += symbol_sub_param.attack_;
		param.defense_ += symbol_sub_param.defense_;
		param.speed_ += symbol_sub_param.speed_;
		param.critical_rate_ += symbol_sub_param.critical_rate_;
		param.critical_power_ += symbol_sub_param.critical_power_;

		return param;
	}

	/// <summary>
	/// Final equipment stats: dictionary base stats for level and rarity plus every symbol
	/// contribution.
	/// </summary>
	public BattleParam.EquipmentParam GetBaseParamAddSymbolParam()
	{
		BattleParam.EquipmentParam param = GetBaseParam();

		BattleParam.EquipmentParam symbol_param = GetSymbolParam();
		param.max_hp_ += symbol_param.max_hp_;
		param.attack_ += symbol_param.attack_;
		param.defense_ += symbol_param.defense_;
		param.speed_ += symbol_param.speed_;
		param.critical_rate_ += symbol_param.critical_rate_;
		param.critical_power_ += symbol_param.critical_power_;

		return param;
	}

	/// <summary>
	/// This and the text getters below read only symbol[0] and return dash placeholders when the
	/// list is empty.
	/// </summary>
	public string GetSymbolName()
	{
		if (IsSymbol() == false)
		{
			return "−−−−−−−";
		}

		return symbol[0].GetSymbolName();
	}

	public string GetSymbolFlavorText()
	{
		string flavor_text = string.Empty;

		if (IsSymbol())
		{
			flavor_text = symbol[0].GetSymbolFlavorText();
		}
		else
		{
			flavor_text = "−−−−−−−−−−\n";
			flavor_text += "−−−−−−−−−−";
		}

		return flavor_text;
	}

	public string GetMainEffectName()
	{
		if (IsSymbol() == false)
		{
			return "−−−−";
		}

		return symbol[0].GetMainEffectName();
	}

	public string GetSubEffectName(int in_id)
	{
		if (IsSymbol() == false)
		{
			return "−−−−";
		}

		return symbol[0].GetSubEffectName(in_id);
	}

	public string GetMainEffectNum()
	{
		if (IsSymbol() == false)
		{
			return "−−−−";
		}

		return symbol[0].GetMainEffectValue();
	}

	public string GetSubEffectNum(int in_id)
	{
		if (IsSymbol() == false)
		{
			return "−−−−";
		}

		return symbol[0].GetSubEffectValue(in_id);
	}

	public bool IsSymbol()
	{
		return symbol.Count > 0;
	}

	/// <summary>
	/// Counts as awakened when the dictionary entry's parent_id differs from id. It is false when
	/// no entry exists.
	/// </summary>
	public bool is_awaken
	{
		get { return dictionary_data != null && dictionary_data.parent_id != id; }
	}

	public bool is_awakable
	{
		get { return awake_data != null; }
	}

	/// <summary>
	/// is_awakable treats a null result from this lookup as not awakable.
	/// </summary>
	public DictionaryAwakeCost awake_data
	{
		get
		{
			DictionaryAwakeCost awake_data;
			dict_system.TryGetAwakeDictionary(id, out awake_data);
			return awake_data;
		}
	}

	/// <summary>
	/// Builds a map from item id to count. Dismantle items go in through Dictionary.Add, so a
	/// master_id repeated in item_list throws. The strengthen stone key is then ensured and raised
	/// by CalcStrengthenStone. Each symbol's pair is merged with a lambda that sums it into any
	/// existing count, so a symbol worth 14 stones adds 14.
	/// </summary>
	public Dictionary<int, int> CalcSellValue()
	{

		Dictionary<int, int> return_value = new Dictionary<int, int>();
		{
			var MemoriaDismantle = dict_system.GetMemoriaDismantleDictionary(id);
			foreach (var list in MemoriaDismantle.item_list)
			{
				return_value.Add(list.master_id, list.num);
			}
		}

		GenericUtility.AddIfNoKey(return_value, CommonCostUI.CostKindUtility.kStrengthenStoneItemId, 0);
		return_value[CommonCostUI.CostKindUtility.kStrengthenStoneItemId] += CalcStrengthenStone();

		foreach (var symbol in this.symbol)
		{
			var msg = symbol.CalcSellValue();
			GenericUtility.AddOrMod(return_value, msg.Key, msg.Value
				, (current_total, symbol_value) => current_total + symbol_value);
		}

		return return_value;
	}

	/// <summary>
	/// Walks from the dictionary's base rarity up to the current one. Each lower rarity costs a
	/// full climb from level 1 to that rarity's max, and the current rarity costs the climb to the
	/// current level. For example, base rare 2, rare 3, a rare-2 max of 30 and level 10 give
	/// CalcCost(1, 29) + CalcCost(1, 9). The total is then divided by 3 with integer truncation. A
	/// base rarity above rare gives 0.
	/// </summary>
	private int CalcStrengthenStone()
	{
		int total = 0;

		for (int i = dictionary_data.rare; i <= rare; i++)
		{
			if (i == rare)
			{
				total += CalcCost(1, level - 1);
			}
			else
			{
				total += CalcCost(1, GetMaxLevelByRare(i) - 1);
			}
		}
		return total / 3;
	}

	/// <summary>
	/// Sums powerup entries for levels current_levet + 1 up to current_levet + count, so (1, 9)
	/// reads levels 2 to 10. A count of 0 or less gives 0.
	/// </summary>
	private int CalcCost(int current_levet, int count)
	{
		int total = 0;
		for (int i = 0; i < count; i++)
		{
			var level_dict = dict_system.powerup_dictionary[current_levet + 1 + i];
			total += level_dict.num;
		}
		return total;
	}

	private DictionaryDataSystem dict_system
	{
		get
		{
			return GameSystem.instance.data_system.dictionary_data_system;
		}
	}
}

public class EquipConstants
{
	public const int k_num_skill_level_slots = 12;
	public const int k_max_skill_level = 5;
	public const int k_max_rack = 10;
	public const int k_max_rarity = 6;
	public const int k_max_earnable_skill = 4;

	/// <summary>
	/// A symbol's max level is five per rarity step, so rarity 3 caps at 15.
	/// </summary>
	public static int k_max_symbol_level(int symbol_rarity) { return symbol_rarity * 5; }
}

/// <summary>
/// Token fields for account inheritance. MemberwiseClone is a full copy here because every field is
/// an int or a string.
/// </summary>
[Serializable]
public class InheritParam
{
	public int expires_in;
	public string access_token = string.Empty;
	public string id_token = string.Empty;
	public string refresh_token = string.Empty;
	public string token_type = string.Empty;

	public InheritParam Clone()
	{
		return (InheritParam)this.MemberwiseClone();
	}
};

[Serializable]
public class PartyParam
{
	public int leader_id;                       // リーダー
	public List<int> member_id = new List<int>(); // メンバー

	/// <summary>
	/// MemberwiseClone shares the member_id list, so changes to it show in both the copy and the
	/// original.
	/// </summary>
	public PartyParam Clone()
	{
		return ((PartyParam)this.MemberwiseClone());
	}
}

[Serializable]
public class UserItemParam
{
	public int id;
	public int item_count;

	/// <summary>
	/// Both fields are ints, so this is a full copy.
	/// </summary>
	public UserItemParam Clone()
	{
		return (UserItemParam)this.MemberwiseClone();
	}
}

[Serializable]
public class UserCharacterParam
{
	public int id;
	public int character_id;
	public bool new_flag_;
	public int feeling_point;
	public int temporary_feeling_point;

	public int instance_weapon_id;
	public int instance_costume_id;

	/// <summary>
	/// Every field is a value type, so this is a full copy.
	/// </summary>
	public UserCharacterParam Clone()
	{
		return (UserCharacterParam)this.MemberwiseClone();
	}
}

[Serializable]
public class ViewCostumeParam
{
	public int character_id;
	public List<int> costume_id = new List<int>();

	/// <summary>
	/// The copy shares the costume_id list with the original.
	/// </summary>
	public ViewCostumeParam Clone() { return (ViewCostumeParam)this.MemberwiseClone(); }
}

[Serializable]
public class UserDefenseParty
{
	public int weapon_instance_id;
	public int costume_instance_id;

	public UserDefenseParty Clone() { return (UserDefenseParty)this.MemberwiseClone(); }
}

[Serializable]
public class AvatarParam
{
	public int instance_id;
	public int character_id;
	public int weapon_id;
	public int hair_id;
	public int face_id;
	public int body_id;
	public List<int> accessories_id_list = new List<int>();

	/// <summary>
	/// Sets character_id first, since SetDefaultHairId derives the hair from it.
	/// </summary>
	public AvatarParam(int set_character_id)
	{
		character_id = set_character_id;

		SetDefaultHairId();
	}

	/// <summary>
	/// The true argument makes any compiled call to this constructor an error, so code must pass a
	/// character id.
	/// </summary>
	[Obsolete( "Please Set character_id! \"new AvatarParam( int set_character_id )\"", true )]
	public AvatarParam()
	{
	}

	public void SetDefaultHairId()
	{
		// Only the last two digits of character_id count. For example, 1203 gives 3 × 100000 +
		// 210090001 = 210390001.
		hair_id = 210090001 + (100000 * (character_id % 100));
	}

	public AvatarParam Clone()
	{
		// accessories_id_list is copied, so the copy's accessories can change independently.
		AvatarParam temp = (AvatarParam)this.MemberwiseClone();
		temp.accessories_id_list = new List<int>( accessories_id_list );
		return temp;
	}
}

[Serializable]
public class EquipParam
{
	public int id;
	public int level;
	public int rare;
	public List<int> skill_id = new List<int>();
	public List<int> skill_level = new List<int>();
	/// <summary>
	/// Both skill lists are copied, so the copy can change them without affecting the original.
	/// </summary>
	public EquipParam Clone()
	{
		EquipParam temp = (EquipParam)this.MemberwiseClone();
		temp.skill_id = new List<int>(skill_id);
		temp.skill_level = new List<int>(skill_level);
		return temp;
	}
}

[Serializable]
public class FriendData
{
	public string friend_id = string.Empty;
	/// <summary>
	/// The default avatar uses character 0, so its hair id is 210090001. Both equipment records
	/// start with 12 level-1 skill slots.
	/// </summary>
	public AvatarParam reader_avatar_data = new AvatarParam(0);
	public UserEquipParam reader_equip_weapon_data = new UserEquipParam();
	public UserEquipParam reader_equip_costume_data = new UserEquipParam();

	/// <summary>
	/// Clones the avatar and both equipment records, so nothing mutable is shared with the source.
	/// </summary>
	public FriendData Clone()
	{
		var result = new FriendData();
		result.friend_id = this.friend_id;
		result.reader_avatar_data = this.reader_avatar_data.Clone();
		result.reader_equip_weapon_data = this.reader_equip_weapon_data.Clone();
		result.reader_equip_costume_data = this.reader_equip_costume_data.Clone();

		return result;
	}
}

/// <summary>
/// An avatar paired with integer x and y; it has no Clone, unlike the other records here.
/// </summary>
[Serializable]
public class AvatarSaveData
{
	public AvatarParam save_data;
	public int x;
	public int y;
}
