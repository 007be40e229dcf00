/// <summary>
/// 敵のサイズ
/// Ordered by size: code compares sizes (LARGE and up change the camera, 2 and up scale the death
/// effect), so new sizes keep the order.
/// </summary>
public enum EnemySize
{
	SMALL = 0,
	MEDIUM = 1,
	/// <summary>
	/// Same size as MEDIUM, under the name the motion code uses.
	/// </summary>
	Middle = MEDIUM,
	LARGE = 2,
	LL = 3,
}
