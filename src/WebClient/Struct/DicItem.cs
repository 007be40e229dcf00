/*
 * Holds one item's dictionary entry: ids, a name, rarity, an icon id and a kind code, all as plain
 * properties over private fields. The name starts as string.Empty and the ints at 0, and none of
 * the setters check their input.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicItem : ApiStructBase
    {
        private int m_item_id;
        private string m_name = string.Empty;
        private int m_rarity;
        private int m_icon_id;
        /// <summary>
        /// Any int is stored; the setter does not restrict it to the documented codes.
        /// </summary>
        private int m_kind;
		/// <summary>
		/// Stored alongside item_id as a second int identifier; nothing here keeps the two equal or
		/// relates one to the other.
		/// </summary>
		private int m_id;
        public int item_id
        {
            get
            {
                return m_item_id;
            }
            set
            {
                m_item_id = value;
            }
        }
        public string name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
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
        public int icon_id
        {
            get
            {
                return m_icon_id;
            }
            set
            {
                m_icon_id = value;
            }
        }
		/// <summary>
		/// 1:普通のアイテム、2:進化素材
		/// </summary>
        public int kind
        {
            get
            {
                return m_kind;
            }
            set
            {
                m_kind = value;
            }
        }
        public int id
		{
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
		}
    }
}
