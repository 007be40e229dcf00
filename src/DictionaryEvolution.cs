using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// 進化コスト of a memoria (or of a common cost id) at one rarity.
/// </summary>
[System.Serializable]
public class DictionaryEvolution
{
	public int memoria_id;
	public int rarity;
	public int cost_coin;
	public List<DicEvolutionCost> cost_item_list = new List<DicEvolutionCost>();

	public DictionaryEvolution Clone()
	{
		DictionaryEvolution temp = (DictionaryEvolution)this.MemberwiseClone();
		temp.cost_item_list = new List<DicEvolutionCost>(cost_item_list);
		return temp;
	}
}
