/*
 * Holds one symbol's dictionary data: an id, a rarity, and two effect pairs, each an effect type
 * code with an int value. The set and main pairs are independent, so a symbol may name the same
 * stat in both, and nothing here combines or applies either value.
 */
using UnityEngine;
using WebClient.Struct;

namespace WebClient.Struct
{
    public class DicSymbol : ApiStructBase
    {
        private int m_symbol_id;
        private int m_rarity;
    	/// <summary>
    	/// 1:HP,2:CRI,3:ATK,4:GRD,5:DEF,6:THR,7:AGI
    	/// </summary>
        private int m_set_effect_type;
        /// <summary>
        /// Paired with m_set_effect_type; the value is stored as given, with no scaling or range
        /// check tied to the type.
        /// </summary>
        private int m_set_effect_value;
    	/// <summary>
    	/// 1:HP,2:CRI,3:ATK,4:GRD,5:DEF,6:THR,7:AGI
    	/// </summary>
        private int m_main_effect_type;
        private int m_main_effect_value;
        public int symbol_id
        {
            get
            {
                return m_symbol_id;
            }
            set
            {
                m_symbol_id = value;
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
        /// <summary>
        /// Any int is accepted; codes outside the documented one-to-seven range are stored
        /// unchanged.
        /// </summary>
        public int set_effect_type
        {
            get
            {
                return m_set_effect_type;
            }
            set
            {
                m_set_effect_type = value;
            }
        }
        public int set_effect_value
        {
            get
            {
                return m_set_effect_value;
            }
            set
            {
                m_set_effect_value = value;
            }
        }
        public int main_effect_type
        {
            get
            {
                return m_main_effect_type;
            }
            set
            {
                m_main_effect_type = value;
            }
        }
        public int main_effect_value
        {
            get
            {
                return m_main_effect_value;
            }
            set
            {
                m_main_effect_value = value;
            }
        }
    }
}
