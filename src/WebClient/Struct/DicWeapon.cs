/*
 * Holds one weapon's dictionary data: ids and grouping, rarity, a weapon_type and element code,
 * max stat values, through, guard and critical values, and three lists for attack types, type
 * matches and skill sets. It shares most of its stat fields with DicCostume; it lacks the avatar,
 * category and character ids that DicCostume carries, and adds weapon_type, element and
 * attack_type. All values are stored as given and every list starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicWeapon : ApiStructBase
    {
        private int m_weapon_id;
        /// <summary>
        /// Stored as a plain int with 0 as default; nothing here resolves it to another DicWeapon
        /// or checks that it differs from weapon_id.
        /// </summary>
        private int m_parent_id;
        private int m_rarity;
        /// <summary>
        /// An int code with no documented range here; the setter stores any value.
        /// </summary>
        private int m_weapon_type;
        /// <summary>
        /// The max_ fields are single values; the class holds no current-level stats and computes
        /// none from rarity.
        /// </summary>
        private int m_max_hp;
        private int m_max_atk;
        private int m_max_def;
        private int m_max_agi;
        /// <summary>
        /// Named through as in DicCostume, while DicEnemy and DicCharacter use through_rate.
        /// </summary>
        private int m_through;
        private int m_guard_rate;
		/// <summary>
		/// Same name and type as DicEnemy.element; this class applies no matching against it.
		/// </summary>
		private int m_element;
        private int m_critical_rate;
        private int m_critical;
        /// <summary>
        /// A list rather than a single int, so a weapon may carry several attack type codes or
        /// none; it starts empty.
        /// </summary>
        private List<int> m_attack_type = new List<int>();
        private List<TypeMatchData> m_type_match_list = new List<TypeMatchData>();
        /// <summary>
        /// Each entry is a DicSkillSet wrapping its own id list; both the outer and inner lists are
        /// returned live, so edits through either change this weapon's data.
        /// </summary>
        private List<DicSkillSet> m_skill_list = new List<DicSkillSet>();
        public int weapon_id
        {
            get
            {
                return m_weapon_id;
            }
            set
            {
                m_weapon_id = value;
            }
        }
        public int parent_id
        {
            get
            {
                return m_parent_id;
            }
            set
            {
                m_parent_id = value;
            }
        }
        public int rarity
        {
            get
            {
                return m_rarity;
            }
            set
            {
                m_rarity = value;
            }
        }
        public int weapon_type
        {
            get
            {
                return m_weapon_type;
            }
            set
            {
                m_weapon_type = value;
            }
        }
		public int element
        {
            get
            {
                return m_element;
            }
            set
            {
                m_element = value;
            }
        }
        public int max_hp
        {
            get
            {
                return m_max_hp;
            }
            set
            {
                m_max_hp = value;
            }
        }
        public int max_atk
        {
            get
            {
                return m_max_atk;
            }
            set
            {
                m_max_atk = value;
            }
        }
        public int max_def
        {
            get
            {
                return m_max_def;
            }
            set
            {
                m_max_def = value;
            }
        }
        public int max_agi
        {
            get
            {
                return m_max_agi;
            }
            set
            {
                m_max_agi = value;
            }
        }
        public int through
        {
            get
            {
                return m_through;
            }
            set
            {
                m_through = value;
            }
        }
        public int guard_rate
        {
            get
            {
                return m_guard_rate;
            }
            set
            {
                m_guard_rate = value;
            }
        }
        public int critical_rate
        {
            get
            {
                return m_critical_rate;
            }
            set
            {
                m_critical_rate = value;
            }
        }
        public int critical
        {
            get
            {
                return m_critical;
            }
            set
            {
                m_critical = value;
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
        public List<int> attack_type
        {
            get
            {
                return m_attack_type;
            }
            set
            {
                m_attack_type = value;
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
    }
}
