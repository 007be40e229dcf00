using System.Collections.Generic;

/// <summary>
/// An enemy of a mission section, whether it is the boss (1) and the items it may drop.
/// </summary>
[System.Serializable]
public class DictionaryEnemyInfo
{
	public int enemy_id;
	public int is_boss;
	public List<int> drop_item_list = new List<int>();

	public DictionaryEnemyInfo Clone()
	{
		DictionaryEnemyInfo temp = (DictionaryEnemyInfo)this.MemberwiseClone();
		temp.drop_item_list = new List<int>(drop_item_list);
		return temp;
	}
}
