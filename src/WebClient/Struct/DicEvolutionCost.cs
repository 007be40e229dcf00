/*
 * Pairs a master_id with a num count; DicEvolution and DicMemoriaDismantle both build their item
 * lists from these entries, and both values default to 0.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicEvolutionCost : ApiStructBase
    {
        private int m_master_id;
        private int m_num;
        public int master_id
        {
            get
            {
                return m_master_id;
            }
            set
            {
                m_master_id = value;
            }
        }
        public int num
        {
            get
            {
                return m_num;
            }
            set
            {
                m_num = value;
            }
        }
    }
}
