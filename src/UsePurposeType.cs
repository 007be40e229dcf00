/// <summary>
/// 状態変化の使用目的 (the action of a skill state in the master data).
/// </summary>
public enum UsePurposeType
{
	Non = 0,
	Add = 1,
	Remove = 2,
	bad_status_effective = 3,
}
