/// <summary>
/// 敵AIのターゲット優先条件; enemy AI ids carry it as one decimal digit.
/// </summary>
public enum TargetPriorityState
{
	NONE = 0,
	HP = 1,
	ATTACK = 2,
	SPEED = 3,
	DEFENSE = 4,
	/// <summary>属性: prefers targets the attacker's attribute is strong against</summary>
	ATTRIBUTE = 5,
}
