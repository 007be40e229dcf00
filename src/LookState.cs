/// <summary>
/// 視線の追従対象
/// </summary>
public enum LookState
{
	/// <summary>指定なし: leave the look as it is</summary>
	Nothing = 0,
	/// <summary>追従しない: look straight ahead</summary>
	Non = 1,
	/// <summary>指定角度</summary>
	Angle = 2,
	/// <summary>メインカメラ</summary>
	MainCamera = 3,
}
