/*
 * Holds the cost data for one symbol level: the level, a coin amount and an add_sale_value. All
 * three are plain ints defaulting to 0, with no checks tying level to the other two.
 */
using UnityEngine;
using WebClient.Struct;

namespace WebClient.Struct
{
    public class DicSymbolCost : ApiStructBase
    {
        private int m_level;
        /// <summary>
        /// Stored per level entry; nothing here sums coin across levels.
        /// </summary>
        private int m_coin;
        private int m_add_sale_value;
        public int level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }
        public int coin
        {
            get
            {
                return m_coin;
            }
            set
            {
                m_coin = value;
            }
        }
        /// <summary>
        /// 追加強化素材の売却金額
        /// </summary>
        public int add_sale_value
        {
            get
            {
                return m_add_sale_value;
            }
            set
            {
                m_add_sale_value = value;
            }
        }
    }
}
