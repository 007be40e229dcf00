public partial class GachaSystem
{
	/// <summary>
	/// What a gacha button is paid with: the item kind of the paid item (GameDefine.ITEM_KIND),
	/// the values of MenuGachaButtonParam.price_type_.
	/// </summary>
	public enum GachaPriceType
	{
		NONE = 0,
		JEWEL = 1,
		TICKET = 5,
		BOND_POINT = 6,
	}
}
