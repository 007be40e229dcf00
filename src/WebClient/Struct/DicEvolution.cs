/*
 * Describes an evolution cost: a coin amount plus a list of DicEvolutionCost entries, each naming
 * a master_id and a num, along with a memoria_id and rarity. The list starts empty, so a new
 * instance with no items set reads as an empty list rather than null.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicEvolution : ApiStructBase
    {
        private int m_coin;
        /// <summary>
        /// Returned live by the getter; adding entries through it changes this record directly.
        /// </summary>
        private List<DicEvolutionCost> m_cost_item_list = new List<DicEvolutionCost>();
        private int m_memoria_id;
        private int m_rarity;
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
        public List<DicEvolutionCost> cost_item_list
        {
            get
            {
                return m_cost_item_list;
            }
            set
            {
                m_cost_item_list = value;
            }
        }
        public int memoria_id
        {
            get
            {
                return m_memoria_id;
            }
            set
            {
                m_memoria_id = value;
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
	}
}
