/// <summary>
/// ガチャの支払い種別. The values are the item kinds of the paid item (GameDefine.ITEM_KIND).
/// </summary>
public enum PriceType
{
	Gem_ = 1,
	Kizuna_ = 6,
	Ticket_ = 5,
}
