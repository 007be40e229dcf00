using System.Collections.Generic;

/// <summary>
/// スキル成長テーブル: growth_list[level - 1] is what a skill gains at that level.
/// </summary>
[System.Serializable]
public class DictionarySkillGrowth
{
	public int growth_id;
	public List<SkillGrowth> growth_list = new List<SkillGrowth>();

	public DictionarySkillGrowth Clone()
	{
		DictionarySkillGrowth temp = (DictionarySkillGrowth)this.MemberwiseClone();
		temp.growth_list = new List<SkillGrowth>(growth_list);
		return temp;
	}
}
