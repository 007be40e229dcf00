/// <summary>
/// アビリティ条件対象
/// </summary>
public enum ABILITY_CONDITION_TARGET
{
	/// <summary>
	/// Zero is the default of any field of this type that is never assigned, so an unset condition
	/// target reads as eNON.
	/// </summary>
	eNON = 0,
	eALL = 1,
	/// <summary>
	/// The values come in blocks of a hundred: 100 heads the weapon block 101 to 106 and 200 heads
	/// the attribute block 201 to 205, so the hundreds digit tells which block a value is in.
	/// </summary>
	wWEAPON_NON = 100,
	eWEAPON_LARGE_SWORD = 101,
	eWEAPON_KATANA = 102,
	eWEAPON_SPEAR = 103,
	eWEAPON_HAMMER = 104,
	eWEAPON_KNUCKLE = 105,
	eWEAPON_TWO_HAND_GUN = 106,
	/// <summary>
	/// The attribute members equal 200 plus the matching Attribute value, for example Fire is 1
	/// there and 201 here.
	/// </summary>
	eATTRIBUTE_NON = 200,
	eATTRIBUTE_FIRE = 201,
	eATTRIBUTE_WATER = 202,
	eATTRIBUTE_WIND = 203,
	eATTRIBUTE_SHINE = 204,
	eATTRIBUTE_DARK = 205,
	/// <summary>
	/// eMAX_COUNT is one past the highest member, 206, and not the number of members, which is
	/// fifteen before it.
	/// </summary>
	eMAX_COUNT = 206,
}

/// <summary>
/// アビリティパラメータ種別ID
/// </summary>
public enum ABILITY_PARAM_ID_KIND
{
	eNON = 0,
	eNOT_ABILITY = 1,
	/// <summary>
	/// Here the hundreds digit picks the family: 1xx item gain, 2xx condition resistance, 3xx
	/// attribute, 4xx parameter and 5xx battle start, each headed by an xx00 member.
	/// </summary>
	eGET_ITEM_NON = 100,
	eGET_COIN_ADD = 101,
	eGET_STRENGTH_STONE_ADD = 102,
	eCONDITION_RESISTANCE_NON = 200,
	eCONDITION_RESISTANCE_ATTACK_DEBUFF = 201,
	eCONDITION_RESISTANCE_DEFENSE_DEBUFF = 202,
	eCONDITION_RESISTANCE_SPEED_DEBUFF = 203,
	eCONDITION_RESISTANCE_STUN = 204,
	eCONDITION_RESISTANCE_WEAKENED = 205,
	eCONDITION_RESISTANCE_NOGUARD = 206,
	eCONDITION_RESISTANCE_DISABLE_HEALING = 207,
	eCONDITION_RESISTANCE_POISON = 208,
	eCONDITION_RESISTANCE_BURN = 209,
	eCONDITION_RESISTANCE_CURSE = 210,
	eCONDITION_RESISTANCE_DEAD = 211,
	eATTRIBUTE_NON = 300,
	eATTRIBUTE_FIRE = 301,
	eATTRIBUTE_WATER = 302,
	eATTRIBUTE_WIND = 303,
	eATTRIBUTE_SHINE = 304,
	eATTRIBUTE_DARK = 305,
	/// <summary>
	/// The 401 to 408 members follow CHARACTER_PARAMETER in the same order, so each equals 400 plus
	/// that value, for example ePARAM_SPEED is 400 + 4 = 404.
	/// </summary>
	ePARAM_NON = 400,
	ePARAM_MAXHP = 401,
	ePARAM_ATTACK = 402,
	ePARAM_DEFENSE = 403,
	ePARAM_SPEED = 404,
	ePARAM_PENETRATION = 405,
	ePARAM_GUARD_RATE = 406,
	ePARAM_CRITICAL_RATE = 407,
	ePARAM_CRITICAL_POWER = 408,
	ePARAM_BATTLE_START_NON = 500,
	ePARAM_BATTLE_START_HEALING = 501,
	/// <summary>
	/// eMAX_COUNT is 502, one past ePARAM_BATTLE_START_HEALING, so as an upper bound it holds only
	/// while no larger member exists.
	/// </summary>
	eMAX_COUNT = 502,
}

/// <summary>
/// アビリティ発動条件種別
/// </summary>
public enum ABILITY_PARAM_KIND
{
	kNONE = 0,
	kNOT = 1,
	/// <summary>
	/// Kinds in the 100s name measured states, such as HP or member counts going up or down, while
	/// kinds in the 200s name events such as acting, taking damage, a death or the battle start.
	/// </summary>
	kSELF_HP_DOWN = 101,
	kSELF_HP_UP = 102,
	kPARTY_MEMBER_UP = 103,
	kPARTY_DEATH_UP = 104,
	kENEMY_MEMBER_UP = 105,
	kENEMY_DEATH_UP = 106,
	kSELF_ACTION = 201,
	kSELF_DEFENSE_DAMAGE_ONE = 202,
	kSELF_DEFENSE_DAMAGE = 203,
	kSELF_DEATH = 204,
	kPARTY_DEATH = 205,
	kENEMY_DEATH = 206,
	kSELF_ATTACK = 207,
	kBATTLE_START = 208,
}

/// <summary>
/// アビリティ条件の組み合わせ方
/// </summary>
public enum ABILITY_PARAM_MODE
{
	kNONE = 0,
	kAND = 1,
	kOR = 2,
}

/// <summary>
/// アビリティ有効場所
/// </summary>
public enum ABILITY_PARAM_PLACE
{
	kNONE = 0,
	/// <summary>
	/// kALL is 1 and each place has its own value from 2 to 4; these are plain values, not bits, so
	/// one member names one place.
	/// </summary>
	kALL = 1,
	kMISSION = 2,
	kSPEEDRUN = 3,
	kARENA = 4,
}

/// <summary>
/// アビリティ効果対象
/// </summary>
public enum ABILITY_PARAM_TARGET
{
	kNONE = 0,
	kTARGET_NOT = 1,
	/// <summary>
	/// The 101 to 106 weapon members and 201 to 205 attribute members use the same numbers and
	/// order as in ABILITY_CONDITION_TARGET, for example the spear is 103 in both.
	/// </summary>
	kPARTY_WEAPON_SWORD = 101,
	kPARTY_WEAPON_KATANA = 102,
	kPARTY_WEAPON_SPEAR = 103,
	kPARTY_WEAPON_HAMMER = 104,
	kPARTY_WEAPON_KNUCKLE = 105,
	kPARTY_WEAPON_HANDGUN = 106,
	kPARTY_WEAPON_FIRE = 201,
	kPARTY_WEAPON_WATER = 202,
	kPARTY_WEAPON_WIND = 203,
	kPARTY_WEAPON_SHINE = 204,
	kPARTY_WEAPON_DARK = 205,
	/// <summary>
	/// From 301 on the targets are broader: the whole party, self at 401, self attack and damage in
	/// the 500s, and all enemies at 601.
	/// </summary>
	kPARTY_ALL = 301,
	kSELF = 401,
	kSELF_ATTACK = 501,
	kSELF_DAMAGE = 502,
	kENEMY_ALL = 601,
}

/// <summary>
/// アビリティ効果種別
/// </summary>
public enum ABILITY_PARAM_TYPE
{
	kNONE = 0,
	/// <summary>
	/// The ten-thousands digit groups the effect: 1 flat raises, 2 gain raises, 3 wait, 4
	/// attribute, 5 resistance, 6 turn enchant, 7 healing and condition, 8 item gain.
	/// </summary>
	kUP_HP = 10001,
	kUP_ATTACK = 10002,
	kUP_DEFENSE = 10003,
	kUP_SPEED = 10004,
	kUP_CRITICAL_RATE = 10005,
	kUP_CRITICAL_POWER = 10006,
	kUP_GAIN_ATTACK = 20001,
	kUP_GAIN_DEFENSE = 20002,
	kUP_GAIN_SPEED = 20003,
	kUP_GAIN_CRITICAL_RATE = 20004,
	kUP_GAIN_CRITICAL_POWER = 20005,
	kDOWN_WAIT = 30001,
	/// <summary>
	/// The five attribute members equal 40000 plus the Attribute value, so kDOWN_WATER is 40000 +
	/// 2.
	/// </summary>
	kDOWN_FIRE = 40001,
	kDOWN_WATER = 40002,
	kDOWN_WIND = 40003,
	kDOWN_SHINE = 40004,
	kDOWN_DARK = 40005,
	/// <summary>
	/// Across many names, a resistance code is the enchant code of the same name minus 10000, for
	/// example kUP_RESIST_POISON 50701 against kENCHANT_TURN_POISON 60701.
	/// </summary>
	kUP_RESIST_ATTACK = 50112,
	kUP_RESIST_DEFENSE = 50122,
	kUP_RESIST_SLOW = 50132,
	kUP_RESIST_CRITICAL_RATE = 50142,
	kUP_RESIST_CRITICAL_POWER = 50152,
	kUP_RESIST_ATTACK_DAMAGE = 50212,
	kUP_RESIST_DEFENSE_DAMAGE = 50221,
	kUP_RESIST_DEFENSE_CRITICAL_RATE = 50231,
	kUP_RESIST_MISS = 50301,
	kUP_RESIST_GUARD = 50305,
	kUP_RESIST_HEALING = 50402,
	kUP_RESIST_REVIVAL = 50404,
	kUP_RESIST_WEAKENED = 50501,
	kUP_RESIST_BUFF = 50502,
	kUP_RESIST_WAIT = 50601,
	kUP_RESIST_POISON = 50701,
	kUP_RESIST_BURN = 50702,
	kUP_RESIST_BOMB = 50703,
	kUP_RESIST_DEAD = 50704,
	kUP_RESIST_DEAD_COUNTDOWN = 50705,
	kUP_RESIST_PROVOCATION = 50801,
	kUP_RESIST_SILENCE = 50802,
	kUP_RESIST_CONFUSION = 50803,
	kUP_RESIST_kCHARM = 50804,
	kUP_RESIST_STUN = 50901,
	kUP_RESIST_SLEEP = 50902,
	kUP_RESIST_CURSE = 50903,
	kUP_RESIST_FREEZE = 50904,
	kUP_RESIST_AUTO_SKILL = 51001,
	kUP_RESIST_STEAL_BUFF = 51101,
	kUP_RESIST_DEBUFF = 51102,
	kUP_RESIST_NOW_BOMB = 51201,
	kUP_RESIST_ALL_DEBUFF = 59902,
	/// <summary>
	/// The last digits follow ConditionKind: a four-digit kind such as kPOISON 7001 appears as
	/// 60000 + 700 + 1 = 60701, and kATTACK_DOWN 1012 appears as 60112.
	/// </summary>
	kENCHANT_TURN_ATTACK_UP = 60111,
	kENCHANT_TURN_ATTACK = 60112,
	kENCHANT_TURN_DEFENSE_UP = 60121,
	kENCHANT_TURN_DEFENSE = 60122,
	kENCHANT_TURN_HASTE = 60131,
	kENCHANT_TURN_SLOW = 60132,
	kENCHANT_TURN_CRITICAL_RATE_UP = 60141,
	kENCHANT_TURN_CRITICAL_RATE = 60142,
	kENCHANT_TURN_CRITICAL_POWER_UP = 60151,
	kENCHANT_TURN_CRITICAL_POWER = 60152,
	kENCHANT_TURN_ATTACK_DAMAGE_UP = 60211,
	kENCHANT_TURN_ATTACK_DAMAGE = 60212,
	kENCHANT_TURN_DEFENSE_DAMAGE = 60221,
	kENCHANT_TURN_DEFENSE_DAMAGE_UP = 60222,
	kENCHANT_TURN_DEFENSE_CRITICAL_RATE = 60231,
	kENCHANT_TURN_DEFENSE_CRITICAL_RATE_UP = 60232,
	kENCHANT_TURN_MISS_UP = 60301,
	kENCHANT_TURN_DAMAGE_NOT = 60302,
	kENCHANT_TURN_SHIELD = 60303,
	kENCHANT_TURN_GUARD = 60304,
	kENCHANT_TURN_GUARD_NOT = 60305,
	kENCHANT_TURN_GUTS = 60306,
	kENCHANT_TURN_HEALING = 60401,
	kENCHANT_TURN_HEALING_NOT = 60402,
	kENCHANT_TURN_HEALING_RESERVE = 60403,
	kENCHANT_TURN_REVIVAL = 60404,
	kENCHANT_TURN_WEAKENED = 60501,
	kENCHANT_TURN_BUFF = 60502,
	kENCHANT_TURN_DEBUFF = 60503,
	kENCHANT_TURN_POISON = 60701,
	kENCHANT_TURN_BURN = 60702,
	kENCHANT_TURN_BOMB = 60703,
	kENCHANT_TURN_DEAD = 60705,
	kENCHANT_TURN_COUNTER_ATTACK = 60706,
	kENCHANT_TURN_DAMAGE_REFLECTION = 60707,
	kENCHANT_TURN_PROVOCATION = 60801,
	kENCHANT_TURN_SILENCE = 60802,
	kENCHANT_TURN_CONFUSION = 60803,
	kENCHANT_TURN_CHARM = 60804,
	kENCHANT_TURN_STUN = 60901,
	kENCHANT_TURN_SLEEP = 60902,
	kENCHANT_TURN_CURSE = 60903,
	kENCHANT_TURN_FREEZE = 60904,
	kENCHANT_TURN_AUTO_SKILL = 61001,
	kUP_HEALING = 70001,
	kUP_CONDITION = 70002,
	kUP_STRENGTH_STONE = 80001,
	kUP_DROP = 80002,
}

/// <summary>
/// アビリティ対象
/// </summary>
public enum ABILITY_TARGET
{
	eNON = 0,
	eMYSELF = 1,
	eCURRENT_SIDE = 2,
	/// <summary>
	/// eMAX_COUNT 3 is one past eCURRENT_SIDE and equals the number of members before it.
	/// </summary>
	eMAX_COUNT = 3,
}
