/*
 * Places an enemy_id in a set_id group with a boss marker and a list of drop items kept as
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
	public class DicEnemySet : ApiStructBase
	{
		private int m_enemy_id;
		private int m_set_id;
		/// <summary>
		/// Held as an int, not a bool; the setter stores any value.
		/// </summary>
		private int m_is_boss;
        /// <summary>
        /// Entries are raw strings, unlike the typed list in DropEventData; no parsing happens
        /// here.
        /// </summary>
        private List<string> m_drop_item_list = new List<string>();
		public int enemy_id
		{
			get {
				return m_enemy_id;
			}
			set {
				m_enemy_id = value;
			}
		}
		public int set_id
		{
			get {
				return m_set_id;
			}
			set {
				m_set_id = value;
			}
		}
        public List<string> drop_item_list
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
		public int is_boss
		{
			get {
				return m_is_boss;
			}
			set {
				m_is_boss = value;
			}
		}
	}
}
