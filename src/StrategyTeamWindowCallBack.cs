/// <summary>
/// A strategy team window was tapped.
/// </summary>
public delegate void StrategyTeamWindowCallBack(MenuStrategyTeamWindow window);
