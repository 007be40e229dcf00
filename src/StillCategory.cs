/// <summary>
/// アルバムのスチルの分類 (one album tab each, numbered from 1).
/// </summary>
public enum StillCategory
{
	main = 1,
	speed_run = 2,
	event1 = 3,
}
