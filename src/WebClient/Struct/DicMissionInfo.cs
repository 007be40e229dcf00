/*
 * Holds one mission's dictionary data: id, name, type, stamina and exp values, enemy, boss and
 * drop lists in base and rarer tiers, a stage rank, detail and figure text, a no-death reward, and
 * an adv_number. Each list-like field is kept as a single string rather than a collection, and the
 * class does no splitting or parsing of it. Every string starts as string.Empty and every int at
 * 0, so an unfilled mission reads as blank text and zeros.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicMissionInfo : ApiStructBase
    {
        private int m_mission_id;
        private string m_mission_name = string.Empty;
        private int m_type;
        private int m_stamina;
        private int m_exp;
        /// <summary>
        /// Held as one string, so an empty list and an unset field both read as string.Empty and
        /// cannot be told apart here.
        /// </summary>
        private string m_enemy_list = string.Empty;
		/// <summary>
		/// A rare_ variant sits beside each base list field; the class keeps them as independent
		/// strings and does not merge or cross-check them.
		/// </summary>
		private string m_rare_enemy_list = string.Empty;
        private string m_boss_list = string.Empty;
		private string m_rare_boss_list = string.Empty;
        /// <summary>
        /// A single string here, while DicEnemySet holds drop items as a List of strings and
        /// DropEventData as a typed list; nothing here converts between these shapes.
        /// </summary>
        private string m_drop_item_list = string.Empty;
		private string m_rare_drop_item_list = string.Empty;
		/// <summary>
		/// A third tier exists only for drop items; the enemy and boss fields stop at the rare_
		/// variant.
		/// </summary>
		private string m_super_rare_drop_item_list = string.Empty;
        /// <summary>
        ///  1は初心者 
        /// 2は低レベル
        ///  3は中レベル 
        /// 4は高レベル
        /// </summary>
        private int m_stage_rank;
        private string m_mission_detail = string.Empty;
        /// <summary>
        /// Raw text, stored without any lookup or format check.
        /// </summary>
        private string m_fig = string.Empty;
        /// <summary>
        /// Pairs with m_nodeath_reward_cnt as an item id and count; both default to 0, so an unset
        /// reward reads as id 0 with count 0.
        /// </summary>
        private int m_nodeath_reward_id;
        private int m_nodeath_reward_cnt;
        /// <summary>
        /// A string, not an int, so any text, including leading zeros, is kept exactly as set.
        /// </summary>
        private string m_adv_number = string.Empty;
        public int mission_id
        {
            get
            {
                return m_mission_id;
            }
            set
            {
                m_mission_id = value;
            }
        }
        public string mission_name
        {
            get
            {
                return m_mission_name;
            }
            set
            {
                m_mission_name = value;
            }
        }
        public int type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        /// <summary>
        /// No range check, so zero or negative values are stored as given.
        /// </summary>
        public int stamina
        {
            get
            {
                return m_stamina;
            }
            set
            {
                m_stamina = value;
            }
        }
        public int exp
        {
            get
            {
                return m_exp;
            }
            set
            {
                m_exp = value;
            }
        }
        public string enemy_list
        {
            get
            {
                return m_enemy_list;
            }
            set
            {
                m_enemy_list = value;
            }
        }
		public string rare_enemy_list
        {
            get
            {
                return m_rare_enemy_list;
            }
            set
            {
                m_rare_enemy_list = value;
            }
        }
        public string boss_list
        {
            get
            {
                return m_boss_list;
            }
            set
            {
                m_boss_list = value;
            }
        }
		public string rare_boss_list
        {
            get
            {
                return m_rare_boss_list;
            }
            set
            {
                m_rare_boss_list = value;
            }
        }
        public string drop_item_list
        {
            get
            {
                return m_drop_item_list;
            }
            set
            {
                m_drop_item_list = value;
            }
        }
		public string rare_drop_item_list
        {
            get
            {
                return m_rare_drop_item_list;
            }
            set
            {
                m_rare_drop_item_list = value;
            }
        }
		public string super_rare_drop_item_list
        {
            get
            {
                return m_super_rare_drop_item_list;
            }
            set
            {
                m_super_rare_drop_item_list = value;
            }
        }
		/// <summary>
		///  1は初心者 
		/// 2は低レベル
		///  3は中レベル 
		/// 4は高レベル
		/// </summary>
		public int stage_rank
        {
            get
            {
                return m_stage_rank;
            }
            set
            {
                m_stage_rank = value;
            }
        }
        public string mission_detail
        {
            get
            {
                return m_mission_detail;
            }
            set
            {
                m_mission_detail = value;
            }
        }
        public string fig
        {
            get
            {
                return m_fig;
            }
            set
            {
                m_fig = value;
            }
        }
        public int nodeath_reward_id
        {
            get
            {
                return m_nodeath_reward_id;
            }
            set
            {
                m_nodeath_reward_id = value;
            }
        }
        public int nodeath_reward_cnt
        {
            get
            {
                return m_nodeath_reward_cnt;
            }
            set
            {
                m_nodeath_reward_cnt = value;
            }
        }
        public string adv_number
        {
            get
            {
                return m_adv_number;
            }
            set
            {
                m_adv_number = value;
            }
        }
    }
}
