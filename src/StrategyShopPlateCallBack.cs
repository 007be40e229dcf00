/// <summary>
/// A strategy shop plate was tapped.
/// </summary>
public delegate void StrategyShopPlateCallBack(StrategyShopData data);
