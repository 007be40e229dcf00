/// <summary>
/// What a common icon shows, which decides how a tap on it is handled.
/// </summary>
public enum IconKind
{
	OTHER = 0,
	MEMORIA = 1,
	SKILL = 2,
	ITEM = 3,
}
