/*
 * Builds the skill list of one owned equipment by pairing each stored skill level with the
 * earnable skills its dictionary lists across all rarity groups, in order. Dummy entries are
 * dropped, and the list is then padded with dummy skills up to four. The filtered getters build a
 * new list on every read.
 */
using System.Collections.Generic;
using System.Linq;

public class EquipSkillList {

	public List<SkillStatus> all_skills { get ; private set ;}

	public EquipSkillList( UserEquipParam source )
	{
		all_skills = new List<SkillStatus>();
		int DUMMY_SKILL_ID = this.DUMMY_SKILL_ID;
		DictionaryEquipBase equip_dictinary = source.GetDictionaryData();
		// Flattens the rarity groups into one sequence, so index i pairs with
		// source.skill_level[i].
		List<EarnSkillData.RarityIDPair> earn_skills =equip_dictinary.earn_skills_by_rarity_.SelectMany( ( earn_data ) => earn_data.rarity_id_pair ).ToList();

		for ( int i = 0 ; i < source.skill_level.Count ; i++ )
		{
			// Levels beyond the earnable list have no skill to pair with and are skipped.
			if ( i >= earn_skills.Count )
				continue;
			
			EarnSkillData.RarityIDPair rarity_id_pair = earn_skills[i];
			if ( rarity_id_pair.master_id == DUMMY_SKILL_ID )
				continue;

			all_skills.Add( new SkillStatus( source.rare , rarity_id_pair.earn_rarity , rarity_id_pair.master_id , source.skill_level[i] ) );
		}
		// Pads only up to four; with four or more real skills nothing is added.
		for ( int i = all_skills.Count; i < 4 ; i++ )
		{
			// These padding entries count as unlocked only when the equipment's rarity is at least
			// 7.
			all_skills.Add( new SkillStatus( source.rare , 7 /* >= 7*/ , DUMMY_SKILL_ID , 1 ) );
		}
	}

	/// <summary>
	/// ダミーを除いた全スキル
	/// </summary>
	public List<SkillStatus> all_skills_but_dummy
	{
		get
		{
			return all_skills.Where( ( SkillStatus skill ) => skill.skill_master_id != DUMMY_SKILL_ID).ToList();
		}
	}

	public List<SkillStatus> sub_skills
	{
		get
		{ 
			// Keeps unlocked skills whose id divided by 10000000 is 8; the passive and ability
			// lists do the same with 26 and 5.
			return all_skills
				.Where( ( earnable_skill ) => earnable_skill.is_unlocked )
				.Where( ( usable_skill ) => ( usable_skill.skill_master_id / 10000000 ) == 8 )
				.ToList() ;
		}
	}


	public List<SkillStatus> passive_skills
	{
		get
		{
			return all_skills
				.Where( ( earnable_skill ) => earnable_skill.is_unlocked )
				.Where( ( usable_skill ) => ( usable_skill.skill_master_id / 10000000 ) == 26 )
				.ToList();
		}
	}

	public List<SkillStatus> ability_skills
	{
		get
		{
			return all_skills
				.Where( ( earnable_skill ) => earnable_skill.is_unlocked )
				.Where( ( usable_skill ) => ( usable_skill.skill_master_id / 10000000 ) == 5 )
				.ToList();
		}
	}

	/// <summary>
	/// プロパティ
	/// </summary>
	public int DUMMY_SKILL_ID
	{
		get{ return GameSystem.instance.data_system.dictionary_data_system.DUMMY_SKILL_ID ; }
	}

}
