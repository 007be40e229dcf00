using System.Collections.Generic;
using WebClient.Struct;

/// <summary>
/// A section (mission) of a chapter: cost, rewards, state and enemies. Adventure sections
/// (type 7) carry their two-digit number within the story.
/// </summary>
[System.Serializable]
public class DictionarySectionData
{
	public int mission_id;
	public string name = string.Empty;
	public int type;
	public int rank;
	public int stamina;
	public int exp;
	public int remain_time;
	public string gradation = string.Empty;
	public int status;
	public ItemInfo nodeath_reward = new ItemInfo();
	public string adventure_number = string.Empty;
	public List<DictionaryEnemyInfo> enemy_list = new List<DictionaryEnemyInfo>();

	public DictionarySectionData Clone()
	{
		DictionarySectionData temp = (DictionarySectionData)this.MemberwiseClone();
		temp.nodeath_reward = new ItemInfo();
		temp.nodeath_reward.id = nodeath_reward.id;
		temp.nodeath_reward.cnt = nodeath_reward.cnt;
		temp.enemy_list = new List<DictionaryEnemyInfo>();
		foreach (DictionaryEnemyInfo enemy in enemy_list)
		{
			temp.enemy_list.Add(enemy.Clone());
		}
		return temp;
	}
}
