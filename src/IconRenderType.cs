/// <summary>
/// How a condition icon shows its value: TURN shows only the turns left, POWER also the power
/// as a percentage.
/// </summary>
public enum IconRenderType
{
	TURN = 0,
	POWER = 1,
}
