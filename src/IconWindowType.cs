/// <summary>
/// Kind of the equipment icon window. Skill (MagicStone on the memoria screens) puts the held
/// magic stone item in front of the list.
/// </summary>
public enum IconWindowType
{
	Normal = 0,
	Skill = 1,
	MagicStone = Skill,
}
