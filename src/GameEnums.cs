/// <summary>
/// 配置基準
/// </summary>
public enum Anchor
{
	/// <summary>
	/// UI_control 0 stands apart, and 1 to 9 lay out a three-by-three grid row by row from
	/// bottom-left to top-right, so in this numbering the row from the bottom is (value - 1) / 3
	/// and the column is (value - 1) % 3, for example TopRight 9 gives row 2, column 2.
	/// </summary>
	UI_control = 0,
	BottomLeft = 1,
	Bottom = 2,
	BottomRight = 3,
	CentorLeft = 4,
	Centor = 5,
	CentorRight = 6,
	TopLeft = 7,
	Top = 8,
	TopRight = 9,
}

/// <summary>
/// 攻撃属性
/// </summary>
public enum AttackAttribyute
{
	/// <summary>
	/// kNon is the 0 default, so an unset attack attribute reads as no attack type.
	/// </summary>
	kNon = 0,
	CUTTING = 1,
	PIERCE = 2,
	BEAT = 3,
}

/// <summary>
/// 攻撃結果
/// </summary>
public enum AttackResult
{
	Hit = 0,
	Guard = 1,
}

/// <summary>
/// 属性
/// </summary>
public enum Attribute
{
	Non = 0,
	Fire = 1,
	Water = 2,
	Wind = 3,
	Shine = 4,
	Dark = 5,
	/// <summary>
	/// max_count is 6, one past Dark, and equals the number of members before it, so it can size a
	/// 0-based array indexed by Attribute.
	/// </summary>
	max_count = 6,
}

/// <summary>
/// 属性相性
/// </summary>
public enum AttributeAdvantage
{
	Apposition = 0,
	Advantageous = 1,
	Disadvantage = 2,
	Healing = 3,
}

/// <summary>
/// 属性種別
/// </summary>
public enum AttributeType
{
	/// <summary>
	/// AttributeType puts the element names one higher than Attribute, for example Fire is 2 here
	/// and 1 there, and adds Null at -1, Non_attribute and Attacker, so a plain cast between the
	/// two lands on a different member.
	/// </summary>
	Null = -1,
	Non = 0,
	Non_attribute = 1,
	Fire = 2,
	Water = 3,
	Wind = 4,
	Shine = 5,
	Dark = 6,
	Attacker = 7,
}

/// <summary>
/// アバター種別
/// </summary>
public enum AvatarKind
{
	Weapon = 0,
	Accessory = 1,
	Character = 2,
	Enemy = 3,
}

/// <summary>
/// アバター装着部位
/// </summary>
public enum AvatarSetKind
{
	/// <summary>
	/// Each member is a distinct power of two, so each part has its own bit; the enum has no Flags
	/// attribute, so combined values print as numbers rather than names.
	/// </summary>
	Hair = 1,
	Hat = 2,
	Head = 4,
	Barrette = 8,
	Eye = 16,
	Mouth = 32,
	Back = 64,
	Hip = 128,
	R_wrist = 256,
	L_wrist = 512,
}

/// <summary>
/// 軸
/// </summary>
[System.Flags]
public enum Axises
{
	/// <summary>
	/// With Flags, the combined members equal the OR of single axes, for example XZ is X | Z = 1 |
	/// 4 = 5, and ToString names such a combination by its own member.
	/// </summary>
	X = 1,
	Y = 2,
	Z = 4,
	XY = 3,
	XZ = 5,
	YZ = 6,
	XYZ = 7,
}

/// <summary>
/// 復帰シーン
/// </summary>
public enum BACKUP_SCENE
{
	NONE = 0,
	QUEST = 1,
	BATTLE = 2,
	STRATEGY = 3,
}

public enum BuffDeBuffBehaviorType
{
	NONE = 0,
	BEFORE = 1,
	AFTER = 2,
	COMMAND = 3,
	OTHER = 4,
}

public enum BuffDeBuffType
{
	NONE = 0,
	BUFF = 1,
	DEBUFF = 2,
	OTHER = 3,
}

public enum BuffDebuffDetection
{
	/// <summary>
	/// MISS is 0, so an unset detection reads as MISS.
	/// </summary>
	MISS = 0,
	GUARD = 1,
	HIT = 2,
}

/// <summary>
/// ボタン状態
/// </summary>
public enum ButtonState
{
	Off = 0,
	Normal = 1,
	Window = 2,
	Popup = 3,
	Tutorial = 4,
	All = 5,
	None = 6,
	Lock = 7,
}

/// <summary>
/// キャラクターパラメータ
/// </summary>
public enum CHARACTER_PARAMETER
{
	/// <summary>
	/// These eight parameters in order match ePARAM 401 to 408 of ABILITY_PARAM_ID_KIND, each minus
	/// 400.
	/// </summary>
	kNONE = 0,
	kMAXHP = 1,
	kATTACK = 2,
	kDEFENSE = 3,
	kSPEED = 4,
	kPENETRATION = 5,
	kGUARD_RATE = 6,
	kCRITICAL_RATE = 7,
	kCRITICAL_POWER = 8,
}

/// <summary>
/// コマンドスキルパラメータ
/// </summary>
public enum COMMAND_SKILL_PARAMETER
{
	kNone = 0,
	kNoneParam = 1,
	kMAX_HP = 2,
	kHP = 3,
	kHP_DECREMENT = 4,
	kATTACK = 5,
	kDEFENSE = 6,
	kSPEED = 7,
	kWAITIME = 8,
	kWAITTIME_Turn = 9,
	kBEFORE_ORDER = 10,
	kAFTER_ORDER = 11,
	kDEAD_COUNT = 12,
	kALIVE_COUNT = 13,
}

/// <summary>
/// コマンドスキルパラメータ対象
/// </summary>
public enum COMMAND_SKILL_PARAMETER_TARGET
{
	kNone = 0,
	kNoneTarget = 1,
	Myself = 2,
	CurrentSide = 3,
	Target = 4,
	DifferentSide = 5,
}

/// <summary>
/// 状態異常耐性種別
/// </summary>
public enum CONDITION_RESIST_KIND
{
	/// <summary>
	/// Both eNON at 0 and kNONE at 1 exist, so the 0 default is eNON, and kNONE has to be set on
	/// purpose.
	/// </summary>
	eNON = 0,
	kNONE = 1,
	/// <summary>
	/// Members 2 to 55 repeat the names of ConditionKind in the same order but are numbered in
	/// sequence rather than by ConditionKind's grouped codes, so converting between the two must go
	/// by name or by table, not by value.
	/// </summary>
	kATTACK_UP = 2,
	kATTACK_DOWN = 3,
	kDEFENSE_UP = 4,
	kDEFENSE_DOWN = 5,
	kSPEED_UP = 6,
	kSPEED_DOWN = 7,
	kCRITICAL_RATE_UP = 8,
	kCRITICAL_RATE_DOWN = 9,
	kCRITICAL_POWER_UP = 10,
	kCRITICAL_POWER_DOWN = 11,
	kATTACK_DAMAGE_UP = 12,
	kATTACK_DAMAGE_DOWN = 13,
	kDEFENSE_DAMAGE_UP = 14,
	kDEFENSE_DAMAGE_DOWN = 15,
	kDEFENSE_CRITICAL_RATE_UP = 16,
	kDEFENSE_CRITICAL_RATE_DOWN = 17,
	kATTACK_DAMAGE_INVALID = 18,
	kDEFENSE_DAMAGE_INVALID = 19,
	kSHIELD = 20,
	kGUARD_ALWAYS = 21,
	kGUARD_IMPOSSIBLE = 22,
	kGUTS = 23,
	kAUTO_HEALING = 24,
	kHEALING_INVALID = 25,
	kREVIVAL_RESERVE = 26,
	kREVIVAL_INVALID = 27,
	kWEAKENING = 28,
	kBUFF_INVALID = 29,
	kDEBUFF_INVALID = 30,
	kWAIT_TIME_UP = 31,
	kWAIT_TIME_DOWN = 32,
	kPOISON = 33,
	kBURN = 34,
	kBOMB = 35,
	kDEAD = 36,
	kDEAD_COUNTDOWN = 37,
	kCOUNTER_ATTACK = 38,
	kREFLECT_DAMAGE = 39,
	kPROVOCATION = 40,
	kSILENCE = 41,
	kCONFUSION = 42,
	kCHARM = 43,
	kSTUN = 44,
	kSLEEP = 45,
	kCURSE = 46,
	kFREEZE = 47,
	kAUTOSKILL_INVALID = 48,
	kBUFF_SHIFT = 49,
	kDEBUFF_SHIFT = 50,
	kBOMB_BOOT = 51,
	kCHAIN_POINT_DOWN = 52,
	kALL_BUFF = 53,
	kALL_DEBUFF = 54,
	kALL_BUFF_DEBUFF = 55,
	/// <summary>
	/// eMAX_COUNT 56 is one past kALL_BUFF_DEBUFF; ConditionKind.kBUFF_DETECT has no counterpart
	/// here.
	/// </summary>
	eMAX_COUNT = 56,
}

/// <summary>
/// チャレンジカテゴリ
/// </summary>
public enum ChallengeCategoryType
{
	/// <summary>
	/// Numbering starts at 1, so the 0 default of an unset field matches no member.
	/// </summary>
	Daily = 1,
	Event_ = 2,
	Main_ = 3,
}

public enum ChallengeSortType
{
	Category = 0,
}

/// <summary>
/// キャラクター種別
/// </summary>
public enum CharacterKind
{
	/// <summary>
	/// Value 3 is unused, so kBoss is 4 and kPvpEnemy is 5, and a loop over 0 to 5 would meet an
	/// unnamed 3.
	/// </summary>
	kPlayer = 0,
	kFriend = 1,
	kEnemy = 2,
	kBoss = 4,
	kPvpEnemy = 5,
}

/// <summary>
/// キャラクター性格
/// </summary>
public enum CharacterPersonality
{
	Adult = 1,
	Active = 2,
	Cool = 3,
	Laziness = 4,
	Childish = 5,
	Quiet = 6,
}

/// <summary>
/// キャラクター反応
/// </summary>
public enum CharacterReaction
{
	Normal = 0,
	Like = 1,
	Hate = 2,
	Shy = 3,
}

public enum CharacterSimpleKind
{
	/// <summary>
	/// Unlike CharacterKind, this enum puts kEnemy at 1 and kFriend at 2, so the two cannot be
	/// converted by value.
	/// </summary>
	kNone = -1,
	kPlayer = 0,
	kEnemy = 1,
	kFriend = 2,
}

/// <summary>
/// 状態付与方法
/// </summary>
public enum ConditionAddType
{
	NONE = 0,
	NONE_ADD = 1,
	PARAM_ADD = 2,
	TURN_ADD = 3,
}

/// <summary>
/// 状態種別
/// </summary>
public enum ConditionKind
{
	kNONE = 0,
	/// <summary>
	/// The thousands part groups the condition, and in the 1xxx and 2xxx groups the last digit is 1
	/// for up and 2 for down, for example kSPEED_UP 1031 and kSPEED_DOWN 1032.
	/// </summary>
	kATTACK_UP = 1011,
	kATTACK_DOWN = 1012,
	kDEFENSE_UP = 1021,
	kDEFENSE_DOWN = 1022,
	kSPEED_UP = 1031,
	kSPEED_DOWN = 1032,
	kCRITICAL_RATE_UP = 1041,
	kCRITICAL_RATE_DOWN = 1042,
	kCRITICAL_POWER_UP = 1051,
	kCRITICAL_POWER_DOWN = 1052,
	kATTACK_DAMAGE_UP = 2011,
	kATTACK_DAMAGE_DOWN = 2012,
	kDEFENSE_DAMAGE_UP = 2021,
	kDEFENSE_DAMAGE_DOWN = 2022,
	kDEFENSE_CRITICAL_RATE_UP = 2031,
	kDEFENSE_CRITICAL_RATE_DOWN = 2032,
	kATTACK_DAMAGE_INVALID = 3001,
	kDEFENSE_DAMAGE_INVALID = 3002,
	kSHIELD = 3003,
	kGUARD_ALWAYS = 3004,
	kGUARD_IMPOSSIBLE = 3005,
	kGUTS = 3006,
	kAUTO_HEALING = 4001,
	kHEALING_INVALID = 4002,
	kREVIVAL_RESERVE = 4003,
	kREVIVAL_INVALID = 4004,
	kWEAKENING = 5001,
	kBUFF_INVALID = 5002,
	kDEBUFF_INVALID = 5003,
	kWAIT_TIME_UP = 6001,
	kWAIT_TIME_DOWN = 6002,
	kPOISON = 7001,
	kBURN = 7002,
	kBOMB = 7003,
	kDEAD = 7004,
	kDEAD_COUNTDOWN = 7005,
	kCOUNTER_ATTACK = 7006,
	kREFLECT_DAMAGE = 7007,
	kPROVOCATION = 8001,
	kSILENCE = 8002,
	kCONFUSION = 8003,
	kCHARM = 8004,
	kSTUN = 9001,
	kSLEEP = 9002,
	kCURSE = 9003,
	kFREEZE = 9004,
	kAUTOSKILL_INVALID = 10001,
	kBUFF_SHIFT = 11001,
	kDEBUFF_SHIFT = 11002,
	kBOMB_BOOT = 12001,
	kCHAIN_POINT_DOWN = 13001,
	/// <summary>
	/// The 99xxx members name whole sets of conditions rather than a single one.
	/// </summary>
	kALL_BUFF = 99001,
	kALL_DEBUFF = 99002,
	kALL_BUFF_DEBUFF = 99003,
	/// <summary>Shows a buff or debuff hit, guard or miss rather than a condition.</summary>
	kBUFF_DETECT = 99004,
}

/// <summary>
/// 衣装カテゴリ
/// </summary>
public enum CostumeCategory
{
	General = 1,
	Cool = 2,
	Cute = 3,
	Passion = 4,
	Sexy = 5,
	Mysterious = 6,
	Libido = 7,
	Favorite = 8,
}

/// <summary>
/// 戦闘不能種別
/// </summary>
public enum DEAD_TYPE
{
	kNON = 0,
	kNORMAL = 1,
	kKIZUNA_DRIVE = 2,
	kSUICIDE = 3,
}

/// <summary>
/// ダイアログログ種別
/// </summary>
public enum DIALOG_LOG_TYPE_ID
{
	kNON = 0,
	kACTION_PLAYER_TO_ENEMY = 1,
	kRECEIVE_PLAYER_TO_ENEMY = 2,
	kRECEIVE_SKILL_HEALING = 3,
	kRECEIVE_PLAYER_TO_PLAYER = 4,
	kACTION_ENEMY_TO_ENEMY = 5,
	kBATTLE_START = 6,
	/// <summary>
	/// kMAX 7 is one past the last log type.
	/// </summary>
	kMAX = 7,
}

/// <summary>
/// ドロップカプセル
/// </summary>
public enum DROP_ITEM_CAPSULE
{
	eNON = 0,
	eSILVER = 1,
	eGOLD = 2,
	eRAINBOW = 3,
	eMAX = 4,
}

/// <summary>
/// ダメージ種別
/// </summary>
public enum DamageKind
{
	/// <summary>
	/// The members after Default are powers of two from 1 to 32, each on its own bit, with small,
	/// middle and large slash and then strike in that order.
	/// </summary>
	Default = 0,
	S_Slash = 1,
	M_Slash = 2,
	L_Slash = 4,
	S_Strike = 8,
	M_Strike = 16,
	L_Strike = 32,
}

public enum DecrementTurnType
{
	NONE = 0,
	ACTION_TURN = 1,
	NONE_TURN = 2,
	OTHER = 3,
}

public enum DecrementType
{
	NONE = 0,
	Before = 1,
	After = 2,
}

/// <summary>
/// 敵パラメータ種別
/// </summary>
public enum ENEMY_PARAMETER_TYPE
{
	kNON = 0,
	kCOMMON = 1,
	kHIGH_ATTACK_POWER = 2,
	kHIGH_DEFENSE_POWER = 3,
	kHIGH_SPEED_POWER = 4,
	kHIGH_RECOVERY = 5,
	kHARRY_KILL = 6,
	kHOSHIBAMI = 7,
	kCONDITION_CHANGER = 8,
	kHIGH_GUARD = 9,
	/// <summary>
	/// The 10 to 17 members are boss variants, set apart from the 1 to 9 ordinary kinds.
	/// </summary>
	kBOSS_COMMON = 10,
	kBOSS_ATK = 11,
	kBOSS_DEF = 12,
	kBOSS_SPEED = 13,
	kBOSS_RECOVERY = 14,
	kBOSS_BUFF = 15,
	kBOSS_DEBUFF = 16,
	kBOSS_CONDITION = 17,
}
