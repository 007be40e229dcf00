using System.Collections.Generic;

/// <summary>
/// 敵セット: an enemy of a set, whether it is the boss and what it may drop.
/// </summary>
[System.Serializable]
public class DictionaryEnemySet
{
	public int set_id;
	public int enemy_id;
	public int is_boss;
	public List<string> drop_item_list = new List<string>();

	public DictionaryEnemySet Clone()
	{
		DictionaryEnemySet temp = (DictionaryEnemySet)this.MemberwiseClone();
		temp.drop_item_list = new List<string>(drop_item_list);
		return temp;
	}
}
