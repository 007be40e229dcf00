/// <summary>
/// 入手物の種別: the kind digits of a master id (id / 10000000).
/// </summary>
public enum ItemKind
{
	None = 0,
	Costume = 2,
	Weapon = 3,
	Costume_Ability = 5,
	Item = 7,
	Weapon_Ability = 8,
}
