/// <summary>
/// スキルのHP変化種別 (the server's hp_effect_type)
/// </summary>
public enum HP_EFFECT_TYPE
{
	/// <summary>HPを変化させない</summary>
	kNONE = 0,
	/// <summary>固定値回復: heals the skill's Healing_Hp</summary>
	kFIXED_HITPOINT = 1,
	/// <summary>ステータス参照回復: heals a rate of the first skill parameter's stat</summary>
	kFIXED_STATUS = 2,
	/// <summary>吸収: the attacker heals from the damage dealt</summary>
	kDRAIN_HITPOINT = 3,
	/// <summary>自爆: the attacker dies after the attack</summary>
	kSUICIDE = 4,
}
