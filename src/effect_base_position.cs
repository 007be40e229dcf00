/// <summary>
/// キャラクターに付けるエフェクトの高さの基準
/// </summary>
public enum effect_base_position
{
	/// <summary>足元</summary>
	foot = 0,
	/// <summary>胴 (the Spine bone)</summary>
	center = 1,
	/// <summary>頭上</summary>
	head = 2,
}
