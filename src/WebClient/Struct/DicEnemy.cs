/*
 * Holds an enemy's record: identity, AI and avatar ids, level, element, stat pairs for current and
 * default values, rates, and four lists for attack types, type matches, skill sets and status
 * ailments. The class only stores values; no property derives from another, so hp, atk and def are
 * not reset from their default_ counterparts here and must be set directly. The name and every
 * list start non-null, but every setter accepts null or out-of-range values.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
	public class DicEnemy : ApiStructBase
	{
		private int m_enemy_id;
		/// <summary>
		/// Starts as string.Empty so a fresh instance has a non-null name; the setter can still
		/// store null.
		/// </summary>
		private string m_name = string.Empty;
		private int m_ai_id;
		private int m_characteristic;
		private int m_avatar_id;
		private int m_level;
		private int m_element;
		/// <summary>
		/// Backs hp; nothing in the class keeps it between 0 and default_hp, so a value above
		/// default_hp or below zero is stored as given.
		/// </summary>
		private int m_hp;
		private int m_default_hp;
		/// <summary>
		/// atk and def each have a default_ twin while agi and the rate fields do not, so only
		/// those two stats plus hp carry a separate baseline here.
		/// </summary>
		private int m_atk;
		private int m_default_atk;
		private int m_def;
		private int m_default_def;
		private int m_agi;
		private int m_through_rate;
		private int m_guard_rate;
		private int m_critical_rate;
		private int m_critical;
        /// <summary>
        /// Same shape as attack_type in DicWeapon; the getter returns this list itself, not a copy.
        /// </summary>
        private List<int> m_attack_type = new List<int>();
        private List<TypeMatchData> m_type_match_list = new List<TypeMatchData>();
        private List<DicSkillSet> m_skill_list = new List<DicSkillSet>();
        /// <summary>
        /// Starts empty; like the other lists, replacing it through the setter swaps the reference,
        /// so anything still holding the old list no longer sees this object's updates.
        /// </summary>
        private List<StatusAilment> m_status_ailment_list = new List<StatusAilment>();
		public int enemy_id
		{
			get {
				return m_enemy_id;
			}
			set {
				m_enemy_id = value;
			}
		}
		public string name
		{
			get {
				return m_name;
			}
			set {
				m_name = value;
			}
		}
		public int ai_id
		{
			get {
				return m_ai_id;
			}
			set {
				m_ai_id = value;
			}
		}
		public int characteristic
		{
			get {
				return m_characteristic;
			}
			set {
				m_characteristic = value;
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
		public int level
		{
			get {
				return m_level;
			}
			set {
				m_level = value;
			}
		}
		public int element
		{
			get {
				return m_element;
			}
			set {
				m_element = value;
			}
		}
        /// <summary>
        /// 現在HP
        /// </summary>
		public int hp
		{
			get {
				return m_hp;
			}
			set {
				m_hp = value;
			}
		}
        /// <summary>
        /// 最大HP
        /// </summary>
		public int default_hp
		{
			get {
				return m_default_hp;
			}
			set {
				m_default_hp = value;
			}
		}
        /// <summary>
        /// 攻撃
        /// </summary>
		public int atk
		{
			get {
				return m_atk;
			}
			set {
				m_atk = value;
			}
		}
		public int default_atk
		{
			get {
				return m_default_atk;
			}
			set {
				m_default_atk = value;
			}
		}
		public int def
		{
			get {
				return m_def;
			}
			set {
				m_def = value;
			}
		}
		public int default_def
		{
			get {
				return m_default_def;
			}
			set {
				m_default_def = value;
			}
		}
		public int agi
		{
			get {
				return m_agi;
			}
			set {
				m_agi = value;
			}
		}
		public int through_rate
		{
			get {
				return m_through_rate;
			}
			set {
				m_through_rate = value;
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
        public List< TypeMatchData> type_match_list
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
        public List< DicSkillSet> skill_list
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
        public List<StatusAilment> status_ailment_list
		{
            get
            {
                return m_status_ailment_list;
            }
            set
            {
                m_status_ailment_list = value;
            }
		}
	}
}
