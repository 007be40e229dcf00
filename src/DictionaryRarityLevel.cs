using System.Collections.Generic;

/// <summary>
/// 最大レベル per rarity of one kind of item (type: 2 costume, 3 weapon, 4 symbol...):
/// max_level[rarity - 1].
/// </summary>
[System.Serializable]
public class DictionaryRarityLevel
{
	public int type;
	public List<int> max_level = new List<int>();

	public DictionaryRarityLevel Clone()
	{
		DictionaryRarityLevel temp = (DictionaryRarityLevel)this.MemberwiseClone();
		temp.max_level = new List<int>(max_level);
		return temp;
	}
}
