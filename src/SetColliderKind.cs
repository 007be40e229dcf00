/// <summary>
/// 揺れものの当たり判定の種類: a spring bone collides only with colliders of its own kind.
/// </summary>
public enum SetColliderKind
{
	/// <summary>体(髪・スカート・装飾が当たる)</summary>
	Body = 0,
	/// <summary>髪</summary>
	Hair = 1,
	/// <summary>スカート</summary>
	Skirt = 2,
	/// <summary>装飾品</summary>
	Accessory = 3,
}
