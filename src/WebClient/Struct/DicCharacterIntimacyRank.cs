/*
 * Pairs a rank_id with an intimacy value as plain settable properties, both starting at 0.
 */
using UnityEngine;

namespace WebClient.Struct
{
    public class DicCharacterIntimacyRank : ApiStructBase
    {
        private int m_rank_id;
        /// <summary>
        /// Stored as given; nothing here orders ranks by this value or checks it against other
        /// ranks.
        /// </summary>
        private int m_intimacy;
        public int rank_id
        {
            get
            {
                return m_rank_id;
            }
            set
            {
                m_rank_id = value;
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
    }
}
