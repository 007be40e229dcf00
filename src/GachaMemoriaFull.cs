/// <summary>
/// Which memoria box is too full to draw (Null_: none).
/// </summary>
public enum GachaMemoriaFull
{
	Null_ = 0,
	Costume_ = 1,
	Weapon_ = 2,
}
