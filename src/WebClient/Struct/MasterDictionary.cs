/*
 * Holds every master table of the dictionary reply in one object, each as a list of its own row
 * type. Nothing here indexes or links the tables; they are plain public fields.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>Every master data table sent by master/getDictionary.</summary>
	public class MasterDictionary : ApiStructBase
	{
		public List<DicUserRank> user_rank;
		public List<StoryData> main_story;
		public List<DicWeapon> weapon;
		public List<DicCostume> costume;
		public List<DicAccesary> accesary;
		public List<DicCostumeSet> costume_set;
		public List<DicCharacter> character;
		public List<DicItem> item;
		public List<DicAbility> ability;
		public List<DicBattleDialog> battle_dialog;
		public List<DicPauseData> pause;
		public List<DicEnemy> enemy;
		public List<DicSubSkill> skill;
		public List<DicPassiveAction> passive_action;
		public List<DicExchangeRecipe> exchange;
		public List<DicMemoriaDismantle> dismantle;
		public List<DicPowerUp> powerup;
		public List<DicEvolution> evolution;
		public List<DicAwakeCost> awake;
		public List<DicRarity> rarity_list;
		public List<DicSymbol> symbol;
		public List<DicSymbolCost> symbol_cost;
		public List<DicCharacterIntimacyRank> character_intimacy_rank;
		public List<DicChainBonusPackage> chain_bonus_package;
		public List<DicChainBonus> chain_bonus;
		/// <summary>
		/// This is the only member that holds a single object rather than a list.
		/// </summary>
		public DicArena arena;
		/// <summary>
		/// This is a list of plain ints rather than rows.
		/// </summary>
		public List<int> magic_num;
		public List<DicSkillGrowth> skill_growth;
		public List<DicEnemyAvatar> enemy_avatar;
	}
}
