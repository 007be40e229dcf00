/// <summary>
/// 武器種別 (the server's weapon_type; ability targets 101-106 are 100 + this value)
/// </summary>
public enum Weapon
{
	/// <summary>武器なし</summary>
	Non = 0,
	/// <summary>大剣</summary>
	LargeSword = 1,
	/// <summary>刀</summary>
	Katana = 2,
	/// <summary>槍</summary>
	Spear = 3,
	/// <summary>槌</summary>
	Hammer = 4,
	/// <summary>拳</summary>
	Knuckle = 5,
	/// <summary>双銃</summary>
	TwoHandGun = 6,
}
