/// <summary>
/// ゲーム全体で使う定義. The numbers are those the master ids and the server use.
/// </summary>
public static class GameDefine
{
	/// <summary>
	/// Kind of a master id: its first two digits when written with nine digits
	/// (Utility.GetDictionaryKind), which is also id / 10000000. The DICTIONARY_ and ITEM_TYPE_
	/// names are the same kinds seen from the dictionaries and from the item lists.
	/// </summary>
	public enum TYPE
	{
		NONE = 0,
		CHARACTER = 1,
		COSTUME = 2,
		WEAPON = 3,
		SYMBOL = 4,
		ABILITY = 5,
		ITEM = 7,
		SKILL = 8,
		ITEM_SELECT = 9,
		ENEMY = 11,
		MISSION = 12,
		FLOOR = 13,
		UNIT = 14,
		PRESENT_ITEM = 15,
		GACHA_BONUS_ITEM = 16,
		SHOP = 17,
		PACKLIST = 18,
		PACKAGE = 19,
		ACCESSORY = 21,
		PASSIVE = 26,
		DIALOG = 27,

		DICTIONARY_CHARACTER = CHARACTER,
		DICTIONARY_COSTUME = COSTUME,
		DICTIONARY_WEAPON = WEAPON,
		DICTIONARY_SYMBOL = SYMBOL,
		DICTIONARY_ABILITY = ABILITY,
		DICTIONARY_ITEM = ITEM,
		DICTIONARY_SKILL = SKILL,
		DICTIONARY_ENEMY = ENEMY,
		DICTIONARY_UNIT = UNIT,
		DICTIONARY_PACKLIST = PACKLIST,
		DICTIONARY_PACKAGE = PACKAGE,
		DICTIONARY_ACCESSORY = ACCESSORY,
		DICTIONARY_PASSIVE_ACTION = PASSIVE,

		ITEM_TYPE_COSTUME = COSTUME,
		ITEM_TYPE_WEAPON = WEAPON,
		ITEM_TYPE_ABILITY = ABILITY,
		ITEM_TYPE_ITEM = ITEM,
		ITEM_TYPE_SUBSKILL = SKILL,
		ITEM_TYPE_PASSIVE_ACTION = PASSIVE,
	}

	/// <summary>
	/// Kind of an item: for item ids, digits three and four of the nine-digit id (070100003 is 1,
	/// the gem; 070600001 is 6, the friend point). Gacha prices and pickups use the same numbers,
	/// and 2 and 3 for costumes and weapons as in TYPE.
	/// </summary>
	public enum ITEM_KIND
	{
		ITEM_KIND_NULL = -1,
		ITEM_KIND_NOT = 0,
		ITEM_KIND_GEM = 1,
		ITEM_KIND_COSTUME = 2,
		ITEM_KIND_WEAPON = 3,
		ITEM_KIND_FRIEND = 6,
		ITEM_KIND_MEDAL = 8,
		ITEM_KIND_TICKET = 5,
	}

	/// <summary>
	/// item_type of a memoria sent by the server.
	/// </summary>
	public enum ITEM_TYPE
	{
		COSTUME = 2,
		WEAPON = 3,
	}

	/// <summary>
	/// Growth table entry types (growth_type of the skill growth master data).
	/// </summary>
	public enum MASTER_SKILL_GROWTH
	{
		SKILL_GROWTH_COMMAND_WAIT = 1,
		SKILL_GROWTH_COMMAND_CHARGE_TIME = 2,
		SKILL_GROWTH_FRIEND_BAD_STATUS_RATE = 3,
		SKILL_GROWTH_FRIEND_SKILL_RATE = 4,
		SKILL_GROWTH_ADD_PARAM_1 = 5,
		SKILL_GROWTH_ADD_PARAM_2 = 6,
		SKILL_GROWTH_ADD_PARAM_3 = 7,
		SKILL_GROWTH_IGNORE_DEFENSE = 8,
		SKILL_GROWTH_SECONDARY_RATE = 9,
		SKILL_GROWTH_HP_CHANGE_VALUE = 10,
		SKILL_GROWTH_DOWN_GUARD_RATE = 11,
		SKILL_GROWTH_CHANGE_ALL_STATE = 12,
		SKILL_GROWTH_CHANGE_STATE_1 = 13,
		SKILL_GROWTH_CHANGE_STATE_2 = 14,
		SKILL_GROWTH_CHANGE_STATE_3 = 15,
		SKILL_GROWTH_CHANGE_STATE_4 = 16,
		SKILL_GROWTH_CHANGE_ALL_STATE_RATE = 17,
		SKILL_GROWTH_CHANGE_STATE_RATE_1 = 18,
		SKILL_GROWTH_CHANGE_STATE_RATE_2 = 19,
		SKILL_GROWTH_CHANGE_STATE_RATE_3 = 20,
		SKILL_GROWTH_CHANGE_STATE_RATE_4 = 21,
		SKILL_GROWTH_ALL_STATE_DURATION_TIME = 22,
		SKILL_GROWTH_STATE_DURATION_TIME_1 = 23,
		SKILL_GROWTH_STATE_DURATION_TIME_2 = 24,
		SKILL_GROWTH_STATE_DURATION_TIME_3 = 25,
		SKILL_GROWTH_STATE_DURATION_TIME_4 = 26,
		SKILL_GROWTH_AUTO_ALL_EFFECT_VALUE = 27,
		SKILL_GROWTH_AUTO_EFFECT_VALUE_1 = 28,
		SKILL_GROWTH_AUTO_EFFECT_VALUE_2 = 29,
		SKILL_GROWTH_AUTO_EFFECT_VALUE_3 = 30,
		SKILL_GROWTH_AUTO_EFFECT_VALUE_4 = 31,
		SKILL_GROWTH_AUTO_CHANGE_ALL_STATE_RATE = 32,
		SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_1 = 33,
		SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_2 = 34,
		SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_3 = 35,
		SKILL_GROWTH_AUTO_CHANGE_STATE_RATE_4 = 36,
		SKILL_GROWTH_AUTO_ALL_STATE_DURATION_TIME = 37,
		SKILL_GROWTH_AUTO_STATE_DURATION_TIME_1 = 38,
		SKILL_GROWTH_AUTO_STATE_DURATION_TIME_2 = 39,
		SKILL_GROWTH_AUTO_STATE_DURATION_TIME_3 = 40,
		SKILL_GROWTH_AUTO_STATE_DURATION_TIME_4 = 41,
	}

	/// <summary>
	/// Result of a mission as sent with the quest result.
	/// </summary>
	public enum MISSION_RESULT_TYPE
	{
		RESULT_RETIRE = 0,
		RESULT_CLEAR = 1,
		RESULT_PERFECT_CLEAR = 2,
	}

	/// <summary>
	/// status of a memoria: bit 1 locked, bit 2 main (set on a character).
	/// </summary>
	public enum MY_DATA_FLAG
	{
		MY_DATA_FLAG_MEMORIA_OK = 0,
		MY_DATA_FLAG_MEMORIA_LOCK = 1,
		MY_DATA_FLAG_MEMORIA_MAIN = 2,
		MY_DATA_FLAG_MEMORIA_MAIN_LOCK = 3,
	}

	/// <summary>
	/// main_effect_type and sub effect param_type of a symbol.
	/// </summary>
	public enum SYMBOL_MAIN_PARAM
	{
		SYMBOL_MAIN_PARAM_NONE = 0,
		SYMBOL_MAIN_PARAM_HP_ADD = 1,
		SYMBOL_MAIN_PARAM_ATK_ADD = 2,
		SYMBOL_MAIN_PARAM_DEF_ADD = 3,
		SYMBOL_MAIN_PARAM_SPEED_ADD = 4,
		SYMBOL_MAIN_PARAM_CRITICAL_RATE_ADD = 5,
		SYMBOL_MAIN_PARAM_CRITICAL_ADD = 6,
		SYMBOL_MAIN_PARAM_HP_MULTIPLIER = 7,
		SYMBOL_MAIN_PARAM_ATK_MULTIPLIER = 8,
		SYMBOL_MAIN_PARAM_DEF_MULTIPLIER = 9,
		SYMBOL_MAIN_PARAM_SPEED_MULTIPLIER = 10,
	}

	/// <summary>
	/// set_effect_type of a symbol (also its icon colour).
	/// </summary>
	public enum SYMBOL_SET_PARAM
	{
		SYMBOL_SET_PARAM_NONE = 0,
		SYMBOL_SET_PARAM_HP = 1,
		SYMBOL_SET_PARAM_ATK = 2,
		SYMBOL_SET_PARAM_DEF = 3,
		SYMBOL_SET_PARAM_SPEED = 4,
		SYMBOL_SET_PARAM_CRITICAL_RATE = 5,
		SYMBOL_SET_PARAM_CRITICAL_POWER = 6,
	}

	/// <summary>
	/// The status values that symbols raise.
	/// </summary>
	public enum SYMBOL_PARAM_NUM
	{
		SYMBOL_MAX_HP = 0,
		SYMBOL_ATTACK = 1,
		SYMBOL_DEFENSE = 2,
		SYMBOL_SPEED = 3,
		SYMBOL_CRITICAL_RATE = 4,
		SYMBOL_CRITICAL = 5,
	}

	/// <summary>
	/// Progress of the beginners' tutorial (is_tutorial of the login). Each step adds one from
	/// TUTORIAL_FLAG_START; TUTORIAL_FLAG_END means the tutorial is over.
	/// </summary>
	public enum TUTORIAL_FLAG
	{
		TUTORIAL_FLAG_START = 1,
		TUTORIAL_FLAG_END = 100,
	}
}
