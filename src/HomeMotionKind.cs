/// <summary>
/// ホームでのモーション; each name is the animator state played (None plays nothing).
/// </summary>
public enum HomeMotionKind
{
	None = 0,
	idle,
	happy,
	reply,
	shock,
	grown_up,
	overlook,
	item,
	talk,
	C,
}
