/// <summary>
/// 特性の効果1件 (one entry of the server's ability effect_list)
/// </summary>
[System.Serializable]
public class AbilityData
{
	/// <summary>効果の種類 (effect_type, e.g. 10001 max HP, 80001 strengthen stones)</summary>
	public int kind;
	/// <summary>効果量 (effect_size)</summary>
	public int value;
	/// <summary>継続ターン数 (turn)</summary>
	public int turn;
	/// <summary>発動率 (incidence, percent)</summary>
	public int rate;
}
