/// <summary>
/// A strategy team window finished showing a shop item's effect on its party.
/// </summary>
public delegate void StrategyShopEndCallBack(int party_number);
