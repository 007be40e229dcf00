/// <summary>
/// ガチャの種類
/// </summary>
public enum GachaCategory
{
	Null_ = 0,
	Rare_ = 1,
	Free_ = 2,
}
