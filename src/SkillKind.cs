/// <summary>
/// スキルの種類 (the type of a sub skill in the master data).
/// </summary>
public enum SkillKind
{
	Normal = 0,
	Damage = 1,
	Efficacy = 2,
	KizunaAttack = 3,
}
