/*
 * Maps a master_id to a list of DicEvolutionCost entries, each a master_id and num pair, the same
 * shape DicEvolution uses for cost_item_list.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicMemoriaDismantle : ApiStructBase
    {
        private int m_master_id;
        /// <summary>
        /// Starts empty and is returned live.
        /// </summary>
        private List<DicEvolutionCost> m_item_list = new List<DicEvolutionCost>();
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
        public List<DicEvolutionCost> item_list
        {
            get
            {
                return m_item_list;
            }
            set
            {
                m_item_list = value;
            }
        }
	}
}
