/*
 * Lists the item entries that a memoria master yields, and copies itself with a separate list.
 */
using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// 分解（売却）で得られるアイテム of a memoria.
/// </summary>
[System.Serializable]
public class DictionaryMemoriaDismantle
{
	public int master_id;
	public List<DicEvolutionCost> item_list = new List<DicEvolutionCost>();

	public DictionaryMemoriaDismantle Clone()
	{
		DictionaryMemoriaDismantle temp = (DictionaryMemoriaDismantle)this.MemberwiseClone();
		// Adding or removing entries in the clone leaves this object's list unchanged.
		temp.item_list = new List<DicEvolutionCost>(item_list);
		return temp;
	}
}
