/// <summary>
/// 友情スキルの発動範囲 (the server's invocation_range), seen on the turn order.
/// </summary>
public enum TARGET_SIDE
{
	NONE = 0,
	/// <summary>後ろ: characters that act after the trigger</summary>
	LEFT_SIDE = 1,
	/// <summary>前: characters that acted before the trigger</summary>
	RIGHT_SIDE = 2,
	/// <summary>前後: both, those behind first</summary>
	LEFT_AND_RIGHT_SIDE = 3,
}
