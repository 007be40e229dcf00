/// <summary>
/// メモリア一覧の並び順. The eight sort buttons use the values 1 to 8.
/// </summary>
public enum SortType
{
	None = 0,
	Rare = 1,
	Lv = 2,
	HP = 3,
	Atk = 4,
	Def = 5,
	Spd = 6,
	CriticalRate = 7,
	CriticalPower = 8,
}
