/// <summary>
/// How a speedrun ended before its result screen.
/// </summary>
public enum SpeedrunResultType
{
	None = 0,
	Retire = 1,
	Return = 2,
}
