/// <summary>
/// ショップ画面の開き方（どこから開かれたか）
/// </summary>
public enum ShopKind
{
	Full = 0,
	Simple = 1,
	Restriction = 2,
	Home = 3,
	Menu = 4,
	Lua = 5,
}
