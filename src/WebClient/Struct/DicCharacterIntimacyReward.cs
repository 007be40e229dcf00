/*
 * Describes one reward entry tied to an intimacy record: an intimacy_id and intimacy value paired
 * with an item id and count. All four are plain ints that start at 0 and are stored without
 * checks.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicCharacterIntimacyReward : ApiStructBase
    {
        private int m_intimacy_id;
        private int m_intimacy;
        private int m_item_id;
        /// <summary>
        /// Count for item_id; a zero or negative count is kept as given, since the setter does no
        /// validation.
        /// </summary>
        private int m_item_cnt;
        public int intimacy_id
        {
            get
            {
                return m_intimacy_id;
            }
            set
            {
                m_intimacy_id = value;
            }
        }
        public int intimacy
        {
            get
            {
                return m_intimacy;
            }
            set
            {
                m_intimacy = value;
            }
        }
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
        public int item_cnt
        {
            get
            {
                return m_item_cnt;
            }
            set
            {
                m_item_cnt = value;
            }
        }
    }
}
