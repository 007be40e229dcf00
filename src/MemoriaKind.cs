/// <summary>
/// メモリア種別. The values are the kind digits of a master id (id / 10000000) and are sent to the
/// server as equip kinds.
/// </summary>
public enum MemoriaKind
{
	Other = 0,
	Costume = 2,
	Weapon = 3,
	Symbol = 4,
}
