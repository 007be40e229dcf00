using System.Collections.Generic;

/// <summary>
/// The skills a weapon or costume earns when it reaches one rarity.
/// </summary>
[System.Serializable]
public class EarnSkillData
{
	/// <summary>
	/// One earned skill with the rarity that unlocks it.
	/// </summary>
	public class RarityIDPair
	{
		public int earn_rarity;
		public int master_id;

		public RarityIDPair()
		{
		}

		public RarityIDPair(int earn_rarity, int master_id)
		{
			this.earn_rarity = earn_rarity;
			this.master_id = master_id;
		}
	}

	public int earn_rarity;
	public List<int> skill_master_ids = new List<int>();

	/// <summary>
	/// Each skill of skill_master_ids paired with earn_rarity, in list order (a new list on each
	/// read).
	/// </summary>
	public List<RarityIDPair> rarity_id_pair
	{
		get
		{
			List<RarityIDPair> pairs = new List<RarityIDPair>(skill_master_ids.Count);
			foreach (int master_id in skill_master_ids)
			{
				pairs.Add(new RarityIDPair(earn_rarity, master_id));
			}
			return pairs;
		}
	}

	public EarnSkillData Clone()
	{
		EarnSkillData temp = (EarnSkillData)this.MemberwiseClone();
		temp.skill_master_ids = new List<int>(skill_master_ids);
		return temp;
	}
}
