using System.Collections.Generic;

/// <summary>
/// チェインボーナスのパッケージ: the bonuses a battle may draw, each with its weight, limit and
/// conditions.
/// </summary>
[System.Serializable]
public class DictionaryChainBonusPackage
{
	public int id;
	public List<ChainBonusParameter> bonus_parameter = new List<ChainBonusParameter>();
}
