/// <summary>
/// 装備品を付ける場所; each name is the locator (child transform) of the model the part goes
/// under. The first four are the ones a weapon uses; the rest are for accessories.
/// </summary>
public enum LocatorKind
{
	init = 0,
	hand_r = 1,
	calf_r = 2,
	ankle_r = 3,
	Head = 4,
	Neck = 5,
	Chest = 6,
	Spine = 7,
	Hip = 8,
	hand_l = 9,
	calf_l = 10,
	ankle_l = 11,
}
