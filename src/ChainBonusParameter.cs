using System.Collections.Generic;

/// <summary>
/// チェインボーナス1件とその抽選条件
/// </summary>
[System.Serializable]
public class ChainBonusParameter
{
	/// <summary>ボーナスID (chain_bonus_id)</summary>
	public int bonus_id;
	/// <summary>抽選の重み (lottery_weight)</summary>
	public int priority;
	/// <summary>当選回数の上限 (lottery_limit)</summary>
	public int hit_limit;
	/// <summary>抽選条件: every entry must hold</summary>
	public List<lottery_conditions> lottery = new List<lottery_conditions>();
}
