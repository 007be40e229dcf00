/*
 * Plain data holders for the web client: every class here derives from ApiStructBase and exposes
 * each value as a public get/set property over a private m_-prefixed backing field, with no logic
 * in any accessor. Several classes nest others, so one object graph can be built; for example
 * SectionArray holds SectionData, whose enemy_list and nodeath_reward hold EnemyInfo and ItemInfo,
 * and SpeedrunData holds SpeedrunFloorData, which holds FloorData and EnemyData. Fields are
 * initialised so a fresh instance has no null reference members: strings start as string.Empty,
 * lists start empty and nested objects start as new default instances, until a setter stores null.
 * Each initialiser runs per instance, so no state is shared between objects and no call order is
 * required.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Holds one price option as five independent values; nothing here checks that pull_count or
	/// pay_item_count is positive or relates them to each other, so any such rule belongs to code
	/// that reads this object.
	/// </summary>
	public class LotteryPriceInfo : ApiStructBase
	{
		private int m_price_id;
		public int price_id
		{
			get
			{
				return this.m_price_id;
			}
			set
			{
				this.m_price_id = value;
			}
		}
		
		private int m_pull_count;
		public int pull_count
		{
			get
			{
				return this.m_pull_count;
			}
			set
			{
				this.m_pull_count = value;
			}
		}
		
		private int m_pay_item;
		public int pay_item
		{
			get
			{
				return this.m_pay_item;
			}
			set
			{
				this.m_pay_item = value;
			}
		}
		
		private int m_pay_item_count;
		public int pay_item_count
		{
			get
			{
				return this.m_pay_item_count;
			}
			set
			{
				this.m_pay_item_count = value;
			}
		}
		
		/// <summary>
		/// Starts as string.Empty rather than null, so callers can read Length or compare it
		/// without a null check until a setter stores null.
		/// </summary>
		private string m_button_message = string.Empty;
		public string button_message
		{
			get
			{
				return this.m_button_message;
			}
			set
			{
				this.m_button_message = value;
			}
		}
	}
	/// <summary>
	/// Pairs an EquipData with an int id; equip_data starts as a new EquipData, so a freshly built
	/// LotteryPull can be read through equip_data without a null check.
	/// </summary>
	public class LotteryPull : ApiStructBase
	{
		private EquipData m_equip_data = new EquipData();
		public EquipData equip_data
		{
			get
			{
				return this.m_equip_data;
			}
			set
			{
				this.m_equip_data = value;
			}
		}
		
		/// <summary>
		/// Defaults to 0 like every int in this file, so this class alone cannot tell an unset
		/// value from an explicit 0.
		/// </summary>
		private int m_new_still_id;
		public int new_still_id
		{
			get
			{
				return this.m_new_still_id;
			}
			set
			{
				this.m_new_still_id = value;
			}
		}
	}
	/// <summary>
	/// Combines a list of MassData with two int properties and one EnemyData; the list and enemy
	/// are created per instance, so two MapData objects never share them unless a setter assigns
	/// the same reference to both.
	/// </summary>
	public class MapData : ApiStructBase
	{
		/// <summary>
		/// The getter returns the live list, not a copy, so Add or Remove through mass_list changes
		/// this MapData directly.
		/// </summary>
		private List<MassData> m_mass_list = new List<MassData>();
		public List<MassData> mass_list
		{
			get
			{
				return this.m_mass_list;
			}
			set
			{
				this.m_mass_list = value;
			}
		}
		
		private int m_x;
		public int x
		{
			get
			{
				return this.m_x;
			}
			set
			{
				this.m_x = value;
			}
		}
		
		private int m_y;
		public int y
		{
			get
			{
				return this.m_y;
			}
			set
			{
				this.m_y = value;
			}
		}
		
		/// <summary>
		/// Created at construction, so map.enemy can be read right after new MapData() without a
		/// null check.
		/// </summary>
		private EnemyData m_enemy = new EnemyData();
		public EnemyData enemy
		{
			get
			{
				return this.m_enemy;
			}
			set
			{
				this.m_enemy = value;
			}
		}
	}
	/// <summary>
	/// A small record of an int type and a string accese; they default to 0 and string.Empty.
	/// </summary>
	public class MassData : ApiStructBase
	{
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private string m_accese = string.Empty;
		public string accese
		{
			get
			{
				return this.m_accese;
			}
			set
			{
				this.m_accese = value;
			}
		}
	}
	/// <summary>
	/// Unlike the other classes, its four double stats start at 1 rather than 0, so a stat left
	/// unset acts as a neutral factor if a caller multiplies by it; personality and pinch keep the
	/// int default of 0.
	/// </summary>
	public class MasterCharacter : ApiStructBase
	{
		private int m_character_id;
		public int character_id
		{
			get
			{
				return this.m_character_id;
			}
			set
			{
				this.m_character_id = value;
			}
		}
		
		private string m_name = string.Empty;
		public string name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}
		
		private int m_personality;
		public int personality
		{
			get
			{
				return this.m_personality;
			}
			set
			{
				this.m_personality = value;
			}
		}
		
		/// <summary>
		/// Example: new MasterCharacter().str is 1.0, so str * 250 gives 250 until another value is
		/// assigned.
		/// </summary>
		private double m_str = 1;
		public double str
		{
			get
			{
				return this.m_str;
			}
			set
			{
				this.m_str = value;
			}
		}
		
		private double m_def = 1;
		public double def
		{
			get
			{
				return this.m_def;
			}
			set
			{
				this.m_def = value;
			}
		}
		
		private double m_hp = 1;
		public double hp
		{
			get
			{
				return this.m_hp;
			}
			set
			{
				this.m_hp = value;
			}
		}
		
		private double m_speed = 1;
		public double speed
		{
			get
			{
				return this.m_speed;
			}
			set
			{
				this.m_speed = value;
			}
		}
		
		private int m_pinch;
		public int pinch
		{
			get
			{
				return this.m_pinch;
			}
			set
			{
				this.m_pinch = value;
			}
		}
	}
	/// <summary>
	/// Two ints keyed by master_id; nothing here enforces unique master_id values across instances,
	/// so duplicates in a collection must be handled by whoever builds it.
	/// </summary>
	public class MemoriaBookData : ApiStructBase
	{
		private int m_master_id;
		public int master_id
		{
			get
			{
				return this.m_master_id;
			}
			set
			{
				this.m_master_id = value;
			}
		}
		
		private int m_status;
		public int status
		{
			get
			{
				return this.m_status;
			}
			set
			{
				this.m_status = value;
			}
		}
	}
	/// <summary>
	/// Holds an id, an int lv and a list of SymbolData; MissionCharacterData.equip_data stores a
	/// list of these, so one character entry can carry several of them.
	/// </summary>
	public class MemoriaParamData : ApiStructBase
	{
		private int m_master_id;
		public int master_id
		{
			get
			{
				return this.m_master_id;
			}
			set
			{
				this.m_master_id = value;
			}
		}
		
		private int m_lv;
		public int lv
		{
			get
			{
				return this.m_lv;
			}
			set
			{
				this.m_lv = value;
			}
		}
		
		/// <summary>
		/// Despite the singular name, this is a list of whole SymbolData objects, each with its own
		/// instance_id, master_id, level and sub_effect list, not a list of ids.
		/// </summary>
		private List<SymbolData> m_symbol_id = new List<SymbolData>();
		public List<SymbolData> symbol_id
		{
			get
			{
				return this.m_symbol_id;
			}
			set
			{
				this.m_symbol_id = value;
			}
		}
	}
	/// <summary>
	/// Wraps one list of ints; an empty list is its starting state, so a loop over kill_status on a
	/// fresh object runs zero times.
	/// </summary>
	public class MissionActionData : ApiStructBase
	{
		private List<int> m_kill_status = new List<int>();
		public List<int> kill_status
		{
			get
			{
				return this.m_kill_status;
			}
			set
			{
				this.m_kill_status = value;
			}
		}
	}
	/// <summary>
	/// Ties a string user_id and an int character_id to two lists; equip_data is typed as a list of
	/// MemoriaParamData, not EquipData as in LotteryPull and OpponentMemoria, so those EquipData
	/// objects cannot be added to it.
	/// </summary>
	public class MissionCharacterData : ApiStructBase
	{
		private string m_user_id = string.Empty;
		public string user_id
		{
			get
			{
				return this.m_user_id;
			}
			set
			{
				this.m_user_id = value;
			}
		}
		
		private int m_character_id;
		public int character_id
		{
			get
			{
				return this.m_character_id;
			}
			set
			{
				this.m_character_id = value;
			}
		}
		
		private List<MemoriaParamData> m_equip_data = new List<MemoriaParamData>();
		public List<MemoriaParamData> equip_data
		{
			get
			{
				return this.m_equip_data;
			}
			set
			{
				this.m_equip_data = value;
			}
		}
		
		/// <summary>
		/// A list of ints starting empty; nothing here limits its length.
		/// </summary>
		private List<int> m_avater = new List<int>();
		public List<int> avater
		{
			get
			{
				return this.m_avater;
			}
			set
			{
				this.m_avater = value;
			}
		}
	}
	/// <summary>
	/// Keeps six separate int lists with no link between their lengths, so code reading
	/// drop_item_list and drop_item_num side by side must check both counts before indexing; with
	/// three ids and two counts, drop_item_num[2] throws ArgumentOutOfRangeException.
	/// </summary>
	public class MissionEnemyData : ApiStructBase
	{
		private List<int> m_id_list = new List<int>();
		public List<int> id_list
		{
			get
			{
				return this.m_id_list;
			}
			set
			{
				this.m_id_list = value;
			}
		}
		
		private List<int> m_drop_item_list = new List<int>();
		public List<int> drop_item_list
		{
			get
			{
				return this.m_drop_item_list;
			}
			set
			{
				this.m_drop_item_list = value;
			}
		}
		
		private List<int> m_drop_item_num = new List<int>();
		public List<int> drop_item_num
		{
			get
			{
				return this.m_drop_item_num;
			}
			set
			{
				this.m_drop_item_num = value;
			}
		}
		
		/// <summary>
		/// The drive_item pair has the same shape as the drop_item pair, again with no length link
		/// enforced here.
		/// </summary>
		private List<int> m_drive_item_list = new List<int>();
		public List<int> drive_item_list
		{
			get
			{
				return this.m_drive_item_list;
			}
			set
			{
				this.m_drive_item_list = value;
			}
		}
		
		private List<int> m_drive_item_num = new List<int>();
		public List<int> drive_item_num
		{
			get
			{
				return this.m_drive_item_num;
			}
			set
			{
				this.m_drive_item_num = value;
			}
		}
		
		/// <summary>
		/// A list of ints rather than a single int, so any total is computed outside this class.
		/// </summary>
		private List<int> m_drop_gold = new List<int>();
		public List<int> drop_gold
		{
			get
			{
				return this.m_drop_gold;
			}
			set
			{
				this.m_drop_gold = value;
			}
		}
	}
	/// <summary>
	/// Unlike SectionData, which keeps enemies as a List of EnemyInfo and the no-death reward as an
	/// ItemInfo, this class keeps the enemy, boss and drop lists as single strings and the reward
	/// as two ints, so any parsing of those strings happens outside it.
	/// </summary>
	public class MissionInfo : ApiStructBase
	{
		private int m_mission_id;
		public int mission_id
		{
			get
			{
				return this.m_mission_id;
			}
			set
			{
				this.m_mission_id = value;
			}
		}
		
		private string m_name = string.Empty;
		public string name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}
		
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_stamina;
		public int stamina
		{
			get
			{
				return this.m_stamina;
			}
			set
			{
				this.m_stamina = value;
			}
		}
		
		private int m_exp;
		public int exp
		{
			get
			{
				return this.m_exp;
			}
			set
			{
				this.m_exp = value;
			}
		}
		
		/// <summary>
		/// The seven list-named fields here are all strings starting as string.Empty; an empty
		/// string is what a reader sees when nothing was assigned.
		/// </summary>
		private string m_enemy_list = string.Empty;
		public string enemy_list
		{
			get
			{
				return this.m_enemy_list;
			}
			set
			{
				this.m_enemy_list = value;
			}
		}
		
		private string m_rare_enemy_list = string.Empty;
		public string rare_enemy_list
		{
			get
			{
				return this.m_rare_enemy_list;
			}
			set
			{
				this.m_rare_enemy_list = value;
			}
		}
		
		private string m_boss_list = string.Empty;
		public string boss_list
		{
			get
			{
				return this.m_boss_list;
			}
			set
			{
				this.m_boss_list = value;
			}
		}
		
		private string m_rare_boss_list = string.Empty;
		public string rare_boss_list
		{
			get
			{
				return this.m_rare_boss_list;
			}
			set
			{
				this.m_rare_boss_list = value;
			}
		}
		
		private string m_drop_item_list = string.Empty;
		public string drop_item_list
		{
			get
			{
				return this.m_drop_item_list;
			}
			set
			{
				this.m_drop_item_list = value;
			}
		}
		
		private string m_rare_drop_item_list = string.Empty;
		public string rare_drop_item_list
		{
			get
			{
				return this.m_rare_drop_item_list;
			}
			set
			{
				this.m_rare_drop_item_list = value;
			}
		}
		
		private string m_super_rare_drop_item_list = string.Empty;
		public string super_rare_drop_item_list
		{
			get
			{
				return this.m_super_rare_drop_item_list;
			}
			set
			{
				this.m_super_rare_drop_item_list = value;
			}
		}
		
		private int m_rank;
		public int rank
		{
			get
			{
				return this.m_rank;
			}
			set
			{
				this.m_rank = value;
			}
		}
		
		private string m_missioin_detail = string.Empty;
		public string missioin_detail
		{
			get
			{
				return this.m_missioin_detail;
			}
			set
			{
				this.m_missioin_detail = value;
			}
		}
		
		private int m_remain_time;
		public int remain_time
		{
			get
			{
				return this.m_remain_time;
			}
			set
			{
				this.m_remain_time = value;
			}
		}
		
		private string m_fig = string.Empty;
		public string fig
		{
			get
			{
				return this.m_fig;
			}
			set
			{
				this.m_fig = value;
			}
		}
		
		/// <summary>
		/// The no-death reward is split into an id and a count, both defaulting to 0; SectionData
		/// models the same idea as one ItemInfo object.
		/// </summary>
		private int m_nodeath_reward_id;
		public int nodeath_reward_id
		{
			get
			{
				return this.m_nodeath_reward_id;
			}
			set
			{
				this.m_nodeath_reward_id = value;
			}
		}
		
		private int m_nodeath_reward_cnt;
		public int nodeath_reward_cnt
		{
			get
			{
				return this.m_nodeath_reward_cnt;
			}
			set
			{
				this.m_nodeath_reward_cnt = value;
			}
		}
		
		/// <summary>
		/// An int, not a bool, so any integer, not only 0 and 1, can be stored.
		/// </summary>
		private int m_default_open;
		public int default_open
		{
			get
			{
				return this.m_default_open;
			}
			set
			{
				this.m_default_open = value;
			}
		}
	}
	/// <summary>
	/// Five plain values, three of them strings starting empty; no field refers to another class.
	/// </summary>
	public class MissionResource : ApiStructBase
	{
		private int m_target_id;
		public int target_id
		{
			get
			{
				return this.m_target_id;
			}
			set
			{
				this.m_target_id = value;
			}
		}
		
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private string m_title = string.Empty;
		public string title
		{
			get
			{
				return this.m_title;
			}
			set
			{
				this.m_title = value;
			}
		}
		
		private string m_sub_title = string.Empty;
		public string sub_title
		{
			get
			{
				return this.m_sub_title;
			}
			set
			{
				this.m_sub_title = value;
			}
		}
		
		private string m_banner_name = string.Empty;
		public string banner_name
		{
			get
			{
				return this.m_banner_name;
			}
			set
			{
				this.m_banner_name = value;
			}
		}
	}
	/// <summary>
	/// Groups a mission id with a list of GetItemData and two int totals; get_items starts empty,
	/// so iterating a fresh result runs zero times.
	/// </summary>
	public class MissionResumeResult : ApiStructBase
	{
		private int m_mission_id;
		public int mission_id
		{
			get
			{
				return this.m_mission_id;
			}
			set
			{
				this.m_mission_id = value;
			}
		}
		
		private List<GetItemData> m_get_items = new List<GetItemData>();
		public List<GetItemData> get_items
		{
			get
			{
				return this.m_get_items;
			}
			set
			{
				this.m_get_items = value;
			}
		}
		
		private int m_coin;
		public int coin
		{
			get
			{
				return this.m_coin;
			}
			set
			{
				this.m_coin = value;
			}
		}
		
		private int m_exp;
		public int exp
		{
			get
			{
				return this.m_exp;
			}
			set
			{
				this.m_exp = value;
			}
		}
	}
	/// <summary>
	/// Holds two separate EquipData instances created at construction, so changing
	/// costume_equip_data never affects weapon_equip_data unless both are set to the same object.
	/// </summary>
	public class OpponentMemoria : ApiStructBase
	{
		private EquipData m_costume_equip_data = new EquipData();
		public EquipData costume_equip_data
		{
			get
			{
				return this.m_costume_equip_data;
			}
			set
			{
				this.m_costume_equip_data = value;
			}
		}
		
		private EquipData m_weapon_equip_data = new EquipData();
		public EquipData weapon_equip_data
		{
			get
			{
				return this.m_weapon_equip_data;
			}
			set
			{
				this.m_weapon_equip_data = value;
			}
		}
	}
	/// <summary>
	/// Three plain values; icon_id is a string while package_id and limit_time are ints.
	/// </summary>
	public class PackageInfo : ApiStructBase
	{
		private int m_package_id;
		public int package_id
		{
			get
			{
				return this.m_package_id;
			}
			set
			{
				this.m_package_id = value;
			}
		}
		
		private string m_icon_id = string.Empty;
		public string icon_id
		{
			get
			{
				return this.m_icon_id;
			}
			set
			{
				this.m_icon_id = value;
			}
		}
		
		private int m_limit_time;
		public int limit_time
		{
			get
			{
				return this.m_limit_time;
			}
			set
			{
				this.m_limit_time = value;
			}
		}
	}
	/// <summary>
	/// Two ints only; unlike OpponentMemoria, which holds full EquipData objects, this keeps plain
	/// int values for costume and weapon.
	/// </summary>
	public class PartyUnitData : ApiStructBase
	{
		private int m_costume;
		public int costume
		{
			get
			{
				return this.m_costume;
			}
			set
			{
				this.m_costume = value;
			}
		}
		
		private int m_weapon;
		public int weapon
		{
			get
			{
				return this.m_weapon;
			}
			set
			{
				this.m_weapon = value;
			}
		}
	}
	/// <summary>
	/// A pair of ints; the setter stores any status value without checks.
	/// </summary>
	public class ReleaseStatus : ApiStructBase
	{
		private int m_released_id;
		public int released_id
		{
			get
			{
				return this.m_released_id;
			}
			set
			{
				this.m_released_id = value;
			}
		}
		
		private int m_status;
		public int status
		{
			get
			{
				return this.m_status;
			}
			set
			{
				this.m_status = value;
			}
		}
	}
	/// <summary>
	/// Five ints with no relation enforced among them; user_hold_count and comp_val can hold any
	/// int, including negatives.
	/// </summary>
	public class RestorationData : ApiStructBase
	{
		private int m_restoration_id;
		public int restoration_id
		{
			get
			{
				return this.m_restoration_id;
			}
			set
			{
				this.m_restoration_id = value;
			}
		}
		
		private int m_use_item_id;
		public int use_item_id
		{
			get
			{
				return this.m_use_item_id;
			}
			set
			{
				this.m_use_item_id = value;
			}
		}
		
		private int m_user_hold_count;
		public int user_hold_count
		{
			get
			{
				return this.m_user_hold_count;
			}
			set
			{
				this.m_user_hold_count = value;
			}
		}
		
		private int m_change_item_id;
		public int change_item_id
		{
			get
			{
				return this.m_change_item_id;
			}
			set
			{
				this.m_change_item_id = value;
			}
		}
		
		private int m_comp_val;
		public int comp_val
		{
			get
			{
				return this.m_comp_val;
			}
			set
			{
				this.m_comp_val = value;
			}
		}
	}
	/// <summary>
	/// Holds an id, two int lists and an int is_present; item_id and item_num are independent lists
	/// whose lengths nothing here keeps equal.
	/// </summary>
	public class RewardData : ApiStructBase
	{
		private int m_reawrd_id;
		public int reawrd_id
		{
			get
			{
				return this.m_reawrd_id;
			}
			set
			{
				this.m_reawrd_id = value;
			}
		}
		
		private List<int> m_item_id = new List<int>();
		public List<int> item_id
		{
			get
			{
				return this.m_item_id;
			}
			set
			{
				this.m_item_id = value;
			}
		}
		
		private List<int> m_item_num = new List<int>();
		public List<int> item_num
		{
			get
			{
				return this.m_item_num;
			}
			set
			{
				this.m_item_num = value;
			}
		}
		
		/// <summary>
		/// An int, so checks against it are numeric comparisons rather than bool tests.
		/// </summary>
		private int m_is_present;
		public int is_present
		{
			get
			{
				return this.m_is_present;
			}
			set
			{
				this.m_is_present = value;
			}
		}
	}
	/// <summary>
	/// Wraps a List of SectionData under secsion_list; a new SectionArray holds an empty list, not
	/// null.
	/// </summary>
	public class SectionArray : ApiStructBase
	{
		private List<SectionData> m_secsion_list = new List<SectionData>();
		public List<SectionData> secsion_list
		{
			get
			{
				return this.m_secsion_list;
			}
			set
			{
				this.m_secsion_list = value;
			}
		}
	}
	/// <summary>
	/// The most nested type here: enemy_list holds EnemyInfo objects and nodeath_reward is an
	/// ItemInfo created per instance, so nodeath_reward can be read immediately after construction.
	/// </summary>
	public class SectionData : ApiStructBase
	{
		private int m_mission_id;
		public int mission_id
		{
			get
			{
				return this.m_mission_id;
			}
			set
			{
				this.m_mission_id = value;
			}
		}
		
		private string m_name = string.Empty;
		public string name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}
		
		private int m_rank;
		public int rank
		{
			get
			{
				return this.m_rank;
			}
			set
			{
				this.m_rank = value;
			}
		}
		
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_stamina;
		public int stamina
		{
			get
			{
				return this.m_stamina;
			}
			set
			{
				this.m_stamina = value;
			}
		}
		
		private int m_exp;
		public int exp
		{
			get
			{
				return this.m_exp;
			}
			set
			{
				this.m_exp = value;
			}
		}
		
		private List<EnemyInfo> m_enemy_list = new List<EnemyInfo>();
		public List<EnemyInfo> enemy_list
		{
			get
			{
				return this.m_enemy_list;
			}
			set
			{
				this.m_enemy_list = value;
			}
		}
		
		private int m_remain_time;
		public int remain_time
		{
			get
			{
				return this.m_remain_time;
			}
			set
			{
				this.m_remain_time = value;
			}
		}
		
		/// <summary>
		/// Created at construction, so section.nodeath_reward is never null until a setter stores
		/// null.
		/// </summary>
		private ItemInfo m_nodeath_reward = new ItemInfo();
		public ItemInfo nodeath_reward
		{
			get
			{
				return this.m_nodeath_reward;
			}
			set
			{
				this.m_nodeath_reward = value;
			}
		}
		
		private string m_gradation = string.Empty;
		public string gradation
		{
			get
			{
				return this.m_gradation;
			}
			set
			{
				this.m_gradation = value;
			}
		}
		
		private int m_status;
		public int status
		{
			get
			{
				return this.m_status;
			}
			set
			{
				this.m_status = value;
			}
		}
	}
	/// <summary>
	/// Wraps one list of ints; like the other lists it starts empty and is returned by reference.
	/// </summary>
	public class SetSkillLevel : ApiStructBase
	{
		private List<int> m_skill_level = new List<int>();
		public List<int> skill_level
		{
			get
			{
				return this.m_skill_level;
			}
			set
			{
				this.m_skill_level = value;
			}
		}
	}
	/// <summary>
	/// The flags is_new and is_sale are ints, so any integer can be stored in them.
	/// </summary>
	public class ShopInfo : ApiStructBase
	{
		private int m_manage_shop_id;
		public int manage_shop_id
		{
			get
			{
				return this.m_manage_shop_id;
			}
			set
			{
				this.m_manage_shop_id = value;
			}
		}
		
		private int m_shop_type;
		public int shop_type
		{
			get
			{
				return this.m_shop_type;
			}
			set
			{
				this.m_shop_type = value;
			}
		}
		
		private int m_is_new;
		public int is_new
		{
			get
			{
				return this.m_is_new;
			}
			set
			{
				this.m_is_new = value;
			}
		}
		
		private int m_is_sale;
		public int is_sale
		{
			get
			{
				return this.m_is_sale;
			}
			set
			{
				this.m_is_sale = value;
			}
		}
	}
	/// <summary>
	/// Mixes a pair of int lists, item_id and count, with many int and string scalars; no accessor
	/// relates start_time to end_time or checks that pay_count is non-negative.
	/// </summary>
	public class ShopItemData : ApiStructBase
	{
		private int m_sale_item_id;
		public int sale_item_id
		{
			get
			{
				return this.m_sale_item_id;
			}
			set
			{
				this.m_sale_item_id = value;
			}
		}
		
		private int m_manage_shop_id;
		public int manage_shop_id
		{
			get
			{
				return this.m_manage_shop_id;
			}
			set
			{
				this.m_manage_shop_id = value;
			}
		}
		
		/// <summary>
		/// item_id and count are independent lists; nothing here keeps their lengths equal.
		/// </summary>
		private List<int> m_item_id = new List<int>();
		public List<int> item_id
		{
			get
			{
				return this.m_item_id;
			}
			set
			{
				this.m_item_id = value;
			}
		}
		
		private List<int> m_count = new List<int>();
		public List<int> count
		{
			get
			{
				return this.m_count;
			}
			set
			{
				this.m_count = value;
			}
		}
		
		private int m_discount;
		public int discount
		{
			get
			{
				return this.m_discount;
			}
			set
			{
				this.m_discount = value;
			}
		}
		
		private int m_start_time;
		public int start_time
		{
			get
			{
				return this.m_start_time;
			}
			set
			{
				this.m_start_time = value;
			}
		}
		
		private int m_end_time;
		public int end_time
		{
			get
			{
				return this.m_end_time;
			}
			set
			{
				this.m_end_time = value;
			}
		}
		
		private int m_limit_time;
		public int limit_time
		{
			get
			{
				return this.m_limit_time;
			}
			set
			{
				this.m_limit_time = value;
			}
		}
		
		private string m_discount_comment = string.Empty;
		public string discount_comment
		{
			get
			{
				return this.m_discount_comment;
			}
			set
			{
				this.m_discount_comment = value;
			}
		}
		
		private int m_event_flg;
		public int event_flg
		{
			get
			{
				return this.m_event_flg;
			}
			set
			{
				this.m_event_flg = value;
			}
		}
		
		private int m_pay_item_id;
		public int pay_item_id
		{
			get
			{
				return this.m_pay_item_id;
			}
			set
			{
				this.m_pay_item_id = value;
			}
		}
		
		private int m_pay_count;
		public int pay_count
		{
			get
			{
				return this.m_pay_count;
			}
			set
			{
				this.m_pay_count = value;
			}
		}
		
		private int m_sort_value;
		public int sort_value
		{
			get
			{
				return this.m_sort_value;
			}
			set
			{
				this.m_sort_value = value;
			}
		}
		
		private int m_limit_max_pay_count;
		public int limit_max_pay_count
		{
			get
			{
				return this.m_limit_max_pay_count;
			}
			set
			{
				this.m_limit_max_pay_count = value;
			}
		}
		
		private int m_buy_limit_flg;
		public int buy_limit_flg
		{
			get
			{
				return this.m_buy_limit_flg;
			}
			set
			{
				this.m_buy_limit_flg = value;
			}
		}
		
		/// <summary>
		/// product_id and product_name are strings starting empty, while pay_item_id and
		/// sale_item_id are ints.
		/// </summary>
		private string m_product_id = string.Empty;
		public string product_id
		{
			get
			{
				return this.m_product_id;
			}
			set
			{
				this.m_product_id = value;
			}
		}
		
		private string m_product_name = string.Empty;
		public string product_name
		{
			get
			{
				return this.m_product_name;
			}
			set
			{
				this.m_product_name = value;
			}
		}
		
		private int m_loginbonus_count;
		public int loginbonus_count
		{
			get
			{
				return this.m_loginbonus_count;
			}
			set
			{
				this.m_loginbonus_count = value;
			}
		}
		
		private int m_loginbonus_limit;
		public int loginbonus_limit
		{
			get
			{
				return this.m_loginbonus_limit;
			}
			set
			{
				this.m_loginbonus_limit = value;
			}
		}
		
		private int m_status;
		public int status
		{
			get
			{
				return this.m_status;
			}
			set
			{
				this.m_status = value;
			}
		}
	}
	/// <summary>
	/// Shares the manage_shop_id, start_time, end_time, event_flg and sort_value names with
	/// ShopItemData, but the two share no base beyond ApiStructBase, so neither can be assigned to
	/// a variable of the other's type.
	/// </summary>
	public class ShopListData : ApiStructBase
	{
		private int m_manage_shop_id;
		public int manage_shop_id
		{
			get
			{
				return this.m_manage_shop_id;
			}
			set
			{
				this.m_manage_shop_id = value;
			}
		}
		
		private int m_start_time;
		public int start_time
		{
			get
			{
				return this.m_start_time;
			}
			set
			{
				this.m_start_time = value;
			}
		}
		
		private int m_end_time;
		public int end_time
		{
			get
			{
				return this.m_end_time;
			}
			set
			{
				this.m_end_time = value;
			}
		}
		
		private int m_event_flg;
		public int event_flg
		{
			get
			{
				return this.m_event_flg;
			}
			set
			{
				this.m_event_flg = value;
			}
		}
		
		private string m_description = string.Empty;
		public string description
		{
			get
			{
				return this.m_description;
			}
			set
			{
				this.m_description = value;
			}
		}
		
		private int m_sort_value;
		public int sort_value
		{
			get
			{
				return this.m_sort_value;
			}
			set
			{
				this.m_sort_value = value;
			}
		}
	}
	/// <summary>
	/// Holds my_value and comp_value side by side as ints; nothing here compares them.
	/// </summary>
	public class ShopPiecesData : ApiStructBase
	{
		private int m_piece_id;
		public int piece_id
		{
			get
			{
				return this.m_piece_id;
			}
			set
			{
				this.m_piece_id = value;
			}
		}
		
		private int m_item_id;
		public int item_id
		{
			get
			{
				return this.m_item_id;
			}
			set
			{
				this.m_item_id = value;
			}
		}
		
		private int m_my_value;
		public int my_value
		{
			get
			{
				return this.m_my_value;
			}
			set
			{
				this.m_my_value = value;
			}
		}
		
		private int m_comp_value;
		public int comp_value
		{
			get
			{
				return this.m_comp_value;
			}
			set
			{
				this.m_comp_value = value;
			}
		}
		
		private int m_sort_value;
		public int sort_value
		{
			get
			{
				return this.m_sort_value;
			}
			set
			{
				this.m_sort_value = value;
			}
		}
	}
	/// <summary>
	/// Two ints; new_badge is an int, not a bool.
	/// </summary>
	public class SideMenuInfo : ApiStructBase
	{
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_new_badge;
		public int new_badge
		{
			get
			{
				return this.m_new_badge;
			}
			set
			{
				this.m_new_badge = value;
			}
		}
	}
	/// <summary>
	/// Five ints describing one entry; rate and turn have no range checks in their setters.
	/// </summary>
	public class SkillBadStatus : ApiStructBase
	{
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_effect_size;
		public int effect_size
		{
			get
			{
				return this.m_effect_size;
			}
			set
			{
				this.m_effect_size = value;
			}
		}
		
		private int m_action;
		public int action
		{
			get
			{
				return this.m_action;
			}
			set
			{
				this.m_action = value;
			}
		}
		
		private int m_rate;
		public int rate
		{
			get
			{
				return this.m_rate;
			}
			set
			{
				this.m_rate = value;
			}
		}
		
		private int m_turn;
		public int turn
		{
			get
			{
				return this.m_turn;
			}
			set
			{
				this.m_turn = value;
			}
		}
	}
	/// <summary>
	/// A type and param pair of ints, both defaulting to 0.
	/// </summary>
	public class SkillGrowth : ApiStructBase
	{
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_param;
		public int param
		{
			get
			{
				return this.m_param;
			}
			set
			{
				this.m_param = value;
			}
		}
	}
	/// <summary>
	/// Describes one item with an int id, two strings and three ints; active_cnt defaults to 0.
	/// </summary>
	public class SpeedrunActiveItem : ApiStructBase
	{
		private int m_item_id;
		public int item_id
		{
			get
			{
				return this.m_item_id;
			}
			set
			{
				this.m_item_id = value;
			}
		}
		
		private string m_item_name = string.Empty;
		public string item_name
		{
			get
			{
				return this.m_item_name;
			}
			set
			{
				this.m_item_name = value;
			}
		}
		
		private string m_item_txt = string.Empty;
		public string item_txt
		{
			get
			{
				return this.m_item_txt;
			}
			set
			{
				this.m_item_txt = value;
			}
		}
		
		private int m_active_cnt;
		public int active_cnt
		{
			get
			{
				return this.m_active_cnt;
			}
			set
			{
				this.m_active_cnt = value;
			}
		}
		
		private int m_effect_target;
		public int effect_target
		{
			get
			{
				return this.m_effect_target;
			}
			set
			{
				this.m_effect_target = value;
			}
		}
		
		private int m_effect_value;
		public int effect_value
		{
			get
			{
				return this.m_effect_value;
			}
			set
			{
				this.m_effect_value = value;
			}
		}
		
	}
	/// <summary>
	/// Top of the speedrun nesting: floor_data is a SpeedrunFloorData, which in turn holds a
	/// FloorData and an EnemyData, all created at construction, so data.floor_data.floor_data can
	/// be read on a fresh object without null checks.
	/// </summary>
	public class SpeedrunData : ApiStructBase
	{
		private SpeedrunFloorData m_floor_data = new SpeedrunFloorData();
		public SpeedrunFloorData floor_data
		{
			get
			{
				return this.m_floor_data;
			}
			set
			{
				this.m_floor_data = value;
			}
		}
		
		private int m_total_point;
		public int total_point
		{
			get
			{
				return this.m_total_point;
			}
			set
			{
				this.m_total_point = value;
			}
		}
		/// <summary>
		/// A single string, not a list, so any splitting into entries happens outside this class.
		/// </summary>
		private string m_characters = string.Empty;
		public string characters
		{
			get
			{
				return this.m_characters;
			}
			set
			{
				this.m_characters = value;
			}
		}	
	}
	/// <summary>
	/// Its floor_data property has the same name as the one on SpeedrunData but a different type,
	/// FloorData, so the two levels must not be confused when walking the graph.
	/// </summary>
	public class SpeedrunFloorData : ApiStructBase
	{
		private FloorData m_floor_data = new FloorData();
		public FloorData floor_data
		{
			get
			{
				return this.m_floor_data;
			}
			set
			{
				this.m_floor_data = value;
			}
		}
		
		private int m_get_point;
		public int get_point
		{
			get
			{
				return this.m_get_point;
			}
			set
			{
				this.m_get_point = value;
			}
		}
		
		private EnemyData m_enemy_data = new EnemyData();
		public EnemyData enemy_data
		{
			get
			{
				return this.m_enemy_data;
			}
			set
			{
				this.m_enemy_data = value;
			}
		}
		
		private int m_current_floor;
		public int current_floor
		{
			get
			{
				return this.m_current_floor;
			}
			set
			{
				this.m_current_floor = value;
			}
		}
	}
	/// <summary>
	/// Wraps one list of ints; an empty list is its initial state.
	/// </summary>
	public class SpeedrunRemainHp : ApiStructBase
	{
		private List<int> m_remain_hp = new List<int>();
		public List<int> remain_hp
		{
			get
			{
				return this.m_remain_hp;
			}
			set
			{
				this.m_remain_hp = value;
			}
		}
	}
	/// <summary>
	/// Keeps sale_cnt and bought_count as independent ints; nothing here relates bought_count to
	/// sale_cnt.
	/// </summary>
	public class SpeedrunShopItem : ApiStructBase
	{
		private int m_speedrun_item_id;
		public int speedrun_item_id
		{
			get
			{
				return this.m_speedrun_item_id;
			}
			set
			{
				this.m_speedrun_item_id = value;
			}
		}
		
		private int m_sale_item_id;
		public int sale_item_id
		{
			get
			{
				return this.m_sale_item_id;
			}
			set
			{
				this.m_sale_item_id = value;
			}
		}
		
		private string m_sale_item_name = string.Empty;
		public string sale_item_name
		{
			get
			{
				return this.m_sale_item_name;
			}
			set
			{
				this.m_sale_item_name = value;
			}
		}
		
		private string m_sale_item_txt = string.Empty;
		public string sale_item_txt
		{
			get
			{
				return this.m_sale_item_txt;
			}
			set
			{
				this.m_sale_item_txt = value;
			}
		}
		
		private int m_sale_cnt;
		public int sale_cnt
		{
			get
			{
				return this.m_sale_cnt;
			}
			set
			{
				this.m_sale_cnt = value;
			}
		}
		
		private int m_sale_point;
		public int sale_point
		{
			get
			{
				return this.m_sale_point;
			}
			set
			{
				this.m_sale_point = value;
			}
		}
		
		private int m_bought_count;
		public int bought_count
		{
			get
			{
				return this.m_bought_count;
			}
			set
			{
				this.m_bought_count = value;
			}
		}
	}
	/// <summary>
	/// Four ints; the current setter does not clamp to max, so a value above max is stored as
	/// given.
	/// </summary>
	public class StaminaInfo : ApiStructBase
	{
		private int m_current;
		public int current
		{
			get
			{
				return this.m_current;
			}
			set
			{
				this.m_current = value;
			}
		}

		private int m_max;
		public int max
		{
			get
			{
				return this.m_max;
			}
			set
			{
				this.m_max = value;
			}
		}

		private int m_last_recover;
		public int last_recover
		{
			get
			{
				return this.m_last_recover;
			}
			set
			{
				this.m_last_recover = value;
			}
		}
		/// <summary>
		/// An int like the others; this class sets no unit for it.
		/// </summary>
		private int m_revocer_interval;
		public int revocer_interval
		{
			get
			{
				return this.m_revocer_interval;
			}
			set
			{
				this.m_revocer_interval = value;
			}
		}
	
	}
	/// <summary>
	/// A type and value pair of ints.
	/// </summary>
	public class StatusAilment : ApiStructBase
	{
		private int m_type;
		public int type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}
		
		private int m_value;
		public int value
		{
			get
			{
				return this.m_value;
			}
			set
			{
				this.m_value = value;
			}
		}
	}
	/// <summary>
	/// Three strings, a List of ChapterData and a gradation string; SectionData also has a
	/// gradation string, kept as a separate field in each class.
	/// </summary>
	public class StoryData : ApiStructBase
	{
		private string m_title = string.Empty;
		public string title
		{
			get
			{
				return this.m_title;
			}
			set
			{
				this.m_title = value;
			}
		}
		
		private string m_sub_title = string.Empty;
		public string sub_title
		{
			get
			{
				return this.m_sub_title;
			}
			set
			{
				this.m_sub_title = value;
			}
		}
		
		private string m_banner = string.Empty;
		public string banner
		{
			get
			{
				return this.m_banner;
			}
			set
			{
				this.m_banner = value;
			}
		}
		
		private List<ChapterData> m_chapter_list = new List<ChapterData>();
		public List<ChapterData> chapter_list
		{
			get
			{
				return this.m_chapter_list;
			}
			set
			{
				this.m_chapter_list = value;
			}
		}
		
		private string m_gradation = string.Empty;
		public string gradation
		{
			get
			{
				return this.m_gradation;
			}
			set
			{
				this.m_gradation = value;
			}
		}
	}
	/// <summary>
	/// instance_id is the only long in this file while the other ids are int, so copying it into an
	/// int needs an explicit cast and can lose high bits.
	/// </summary>
	public class SymbolData : ApiStructBase
	{
		private long m_instance_id;
		public long instance_id
		{
			get
			{
				return this.m_instance_id;
			}
			set
			{
				this.m_instance_id = value;
			}
		}

		private int m_master_id;
		public int master_id
		{
			get
			{
				return this.m_master_id;
			}
			set
			{
				this.m_master_id = value;
			}
		}

		private int m_level;
		public int level
		{
			get
			{
				return this.m_level;
			}
			set
			{
				this.m_level = value;
			}
		}

		/// <summary>
		/// Each SymbolData owns its own sub_effect list, created per instance and starting empty.
		/// </summary>
		private List<SymbolEffect> m_sub_effect = new List<SymbolEffect> ();
		public List<SymbolEffect> sub_effect
		{
			get
			{
				return this.m_sub_effect;
			}
			set
			{
				this.m_sub_effect = value;
			}
		}
		
		private int m_status;
		public int status
		{
			get
			{
				return this.m_status;
			}
			set
			{
				this.m_status = value;
			}
		}
		
		/// <summary>
		/// item_type and item are two separate ints; nothing here checks that they agree.
		/// </summary>
		private int m_item_type;
		public int item_type
		{
			get
			{
				return this.m_item_type;
			}
			set
			{
				this.m_item_type = value;
			}
		}

		private int m_item;
		public int item
		{
			get
			{
				return this.m_item;
			}
			set
			{
				this.m_item = value;
			}
		}
		
	}
	/// <summary>
	/// Three ints; SymbolData.sub_effect holds a list of these.
	/// </summary>
	public class SymbolEffect : ApiStructBase
	{
		private int m_param_type;
		public int param_type
		{
			get
			{
				return this.m_param_type;
			}
			set
			{
				this.m_param_type = value;
			}
		}

		private int m_value;
		public int value
		{
			get
			{
				return this.m_value;
			}
			set
			{
				this.m_value = value;
			}
		}

		private int m_level;
		public int level
		{
			get
			{
				return this.m_level;
			}
			set
			{
				this.m_level = value;
			}
		}
	}
}
