using WebClient.Struct;

/// <summary>
/// The monthly login bonus the player has now (the first of the received monthly data, null
/// when there is none).
/// </summary>
public static class MonthlyLoginBonusDataFacade
{
	public static LoginbonusData Source
	{
		get
		{
			var list = GameSystem.instance.data_system.data_param.LoginbonusMonthlyData;
			return (list != null && list.Count > 0) ? list[0] : null;
		}
	}
}
