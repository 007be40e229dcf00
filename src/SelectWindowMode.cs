/// <summary>
/// What a selection window lists. Weapon and Costume index the icon window's two grids;
/// Equipment is the memoria screens' name for the weapon list.
/// </summary>
public enum SelectWindowMode
{
	Weapon = 0,
	Equipment = Weapon,
	Costume = 1,
	Back = 2,
	HeadParts = 3,
	Accessorie = 4,
	CostumeSet = 5,
	Effect = 6,
	Emotion = 7,
	Pose = 8,
}
