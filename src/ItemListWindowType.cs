/// <summary>
/// Which items the strategy item list window shows.
/// </summary>
public enum ItemListWindowType
{
	//これまでに手に入れたもの
	All = 0,
	//今回手に入れたもの
	NowGet = 1,
}
