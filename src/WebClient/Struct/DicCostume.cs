/*
 * Holds a costume's record: identity and grouping ids, rarity, the owning character_id, max stat
 * values, rates, and two nested lists for type matches and skill sets. The int fields default to 0
 * and both lists start empty, so unfilled data reads as zeros and empty collections. Its shape is
 * close to DicWeapon, which carries the same stat fields plus element and attack_type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WebClient.Struct
{
	public class DicCostume : ApiStructBase
	{
		private int m_costume_id;
		private int m_parent_id;
		private int m_avatar_id;
		private int m_category_id;
		private int m_rarity;
		/// <summary>
		/// Same name and type as the key in DicCharacter; this class does not check that the id
		/// exists there.
		/// </summary>
		private int m_character_id;
		private int m_max_hp;
		private int m_max_atk;
		private int m_max_def;
		private int m_max_agi;
		/// <summary>
		/// Named through here, while DicCharacter and DicEnemy name their field through_rate.
		/// </summary>
		private int m_through;
		private int m_guard_rate;
		private int m_critical_rate;
		private int m_critical;
        private List<TypeMatchData> m_type_match_list = new List<TypeMatchData>();
        /// <summary>
        /// Each DicSkillSet itself holds a list of skill ids, so this is a list of id lists; both
        /// getters return the live lists, so edits through them change this object.
        /// </summary>
        private List<DicSkillSet> m_skill_list = new List<DicSkillSet>();
		public int costume_id
		{
			get {
				return m_costume_id;
			}
			set {
				m_costume_id = value;
			}
		}
		public int parent_id
		{
			get {
				return m_parent_id;
			}
			set {
				m_parent_id = value;
			}
		}
		public int avatar_id
		{
			get {
				return m_avatar_id;
			}
			set {
				m_avatar_id = value;
			}
		}
		public int category_id
		{
			get {
				return m_category_id;
			}
			set {
				m_category_id = value;
			}
		}
		public int rarity
		{
			get {
				return m_rarity;
			}
			set {
				m_rarity = value;
			}
		}
		public int character_id
		{
			get {
				return m_character_id;
			}
			set {
				m_character_id = value;
			}
		}
		public int max_hp
		{
			get {
				return m_max_hp;
			}
			set {
				m_max_hp = value;
			}
		}
		public int max_atk
		{
			get {
				return m_max_atk;
			}
			set {
				m_max_atk = value;
			}
		}
		public int max_def
		{
			get {
				return m_max_def;
			}
			set {
				m_max_def = value;
			}
		}
		public int max_agi
		{
			get {
				return m_max_agi;
			}
			set {
				m_max_agi = value;
			}
		}
		public int through
		{
			get {
				return m_through;
			}
			set {
				m_through = value;
			}
		}
		public int guard_rate
		{
			get {
				return m_guard_rate;
			}
			set {
				m_guard_rate = value;
			}
		}
		public int critical_rate
		{
			get {
				return m_critical_rate;
			}
			set {
				m_critical_rate = value;
			}
		}
		public int critical
		{
			get {
				return m_critical;
			}
			set {
				m_critical = value;
			}
		}
        public List<TypeMatchData> type_match_list
        {
            get
            {
                return m_type_match_list;
            }
            set
            {
                m_type_match_list = value;
            }
        }
        public List<DicSkillSet> skill_list
        {
            get
            {
                return m_skill_list;
            }
            set
            {
                m_skill_list = value;
            }
        }
	}
}
