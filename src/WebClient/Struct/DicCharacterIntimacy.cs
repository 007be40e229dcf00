/*
 * Holds a single intimacy_id value for a character intimacy record; the property stores and
 * returns it unchanged, defaulting to 0.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicCharacterIntimacy : ApiStructBase
    {
        private int m_intimacy_id;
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
	}
}
