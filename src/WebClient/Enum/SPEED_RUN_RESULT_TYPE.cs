namespace WebClient.Enum
{
	/// <summary>
	/// How a speed run floor ended, in the terms of the result request: NORMAL is a floor played to
	/// its end, neither retired nor left to return later (SpeedrunResultType.None).
	/// </summary>
	public static class SPEED_RUN_RESULT_TYPE
	{
		public const SpeedrunResultType NORMAL = SpeedrunResultType.None;
	}
}
