/// <summary>
/// 友情スキル(パッシブ)の種類 (the server's skill_type)
/// </summary>
public enum PassiveActionType
{
	/// <summary>追撃: attacks the last target again</summary>
	Add_attack = 1,
	/// <summary>応援: supports the side (buffs, healing)</summary>
	Cheer = 2,
}
