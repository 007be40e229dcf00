using WebClient.Struct;

/// <summary>
/// 秘石の強化コスト (per level): the server row.
/// </summary>
[System.Serializable]
public class DictionarySymbolCost
{
	public DicSymbolCost symbol_cost = new DicSymbolCost();

	public DictionarySymbolCost Clone()
	{
		return (DictionarySymbolCost)this.MemberwiseClone();
	}
}
