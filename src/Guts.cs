/// <summary>
/// 耐え(ガッツ)の状態を問う側の呼び名: kON is the GutsFlagsKind in which a guts condition will
/// still save its holder from a killing blow.
/// </summary>
public static class Guts
{
	public const GutsFlagsKind kON = GutsFlagsKind.kPlaying;
}
