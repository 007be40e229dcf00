/// <summary>
/// 販売の種類. The values run from 1 in the order of the shop tabs (and of the manage shop ids
/// 1701..., 1702..., ...); Lua passes them as numbers.
/// </summary>
public enum SaleKind
{
	None = 0,
	Shop = 1,
	Gem = 2,
	Arena = 3,
	Speedrun = 4,
	Package = 5,
}
