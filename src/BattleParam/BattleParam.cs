/*
 * Serializable data holders for battle setup: costume and weapon stats with symbol and per-level
 * lists for a PvP opponent, the motion set a character uses in battle, and a character number
 * paired with a wait time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace BattleParam
{
	/* プレイヤーパラメータ */
	[Serializable]
	public class CharacterEnemyPvp
	{
		public int costume_id;
		public int costume_lv;
		public int costume_rarity;
		public List<SymbolParam> costume_symbol = new List<SymbolParam>();
		public List<int> costume_level_list = new List<int>();
		public int weapon_id;
		public int weapon_lv;
		public int weapon_rarity;
		public List<SymbolParam> weapon_symbol = new List<SymbolParam>();
		public List<int> weapon_level_list = new List<int>();
	}

	[Serializable]
	public class BattleParameter
	{
		public MotionParam attack_param;
		public MotionParam kizuna_attack_param;
		public MotionParam main_kizuna_attack_param;
		/// <summary>
		/// Skill motions are kept in a list, apart from the normal and kizuna attack motions.
		/// </summary>
		public List<MotionParam> skill_list = new List<MotionParam>();
		public PassiveActionSkillMotionParam passive_param;
	}

	[Serializable]
	public class BackupWaitTimeParam
	{
		public int character_number;
		public int wait_time;
	}
}
