/// <summary>
/// 耐え(ガッツ)の状態
/// kPlaying: a guts condition may still save the character; kPlayed: it saved the character from a
/// killing blow this action and its production is due; kInability: spent, it no longer saves.
/// A new character starts at kPlaying.
/// </summary>
public enum GutsFlagsKind
{
	kPlaying = 0,
	kPlayed = 1,
	kInability = 2,
}
