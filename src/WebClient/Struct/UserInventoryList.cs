/*
 * Holds the user's inventory as three lists, costumes and wepons of EquipData and symbols of
 * SymbolData, each paired with an int cap. Lists start empty and caps start at 0. The class never
 * compares a list's Count with its cap, so a list can hold more entries than its max says, and
 * keeping them in line is up to whoever fills it.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
    /// <summary>
    /// <para>所持品情報</para>
    /// </summary>
    public class UserInventoryList : ApiStructBase
    {
        private List<EquipData> m_costumes = new List<EquipData>();

        private int m_max_costume = 0;

        private List<EquipData> m_wepons = new List<EquipData>();

        private int m_max_weapon = 0;

        private List<SymbolData> m_symbols = new List<SymbolData>();

        private int m_max_symbol = 0;

        public List<EquipData> costumes
        {
            get
            {
                return this.m_costumes;
            }
            set
            {
                this.m_costumes = value;
            }
        }

        public int max_costume
        {
            get
            {
                return this.m_max_costume;
            }
            set
            {
                this.m_max_costume = value;
            }
        }

        /// <summary>
        /// The property keeps the wepons spelling of its field, so code must use that exact name to
        /// reach the weapon list.
        /// </summary>
        public List<EquipData> wepons
        {
            get
            {
                return this.m_wepons;
            }
            set
            {
                this.m_wepons = value;
            }
        }

        public int max_weapon
        {
            get
            {
                return this.m_max_weapon;
            }
            set
            {
                this.m_max_weapon = value;
            }
        }

        public List<SymbolData> symbols
        {
            get
            {
                return this.m_symbols;
            }
            set
            {
                this.m_symbols = value;
            }
        }

        public int max_symbol
        {
            get
            {
                return this.m_max_symbol;
            }
            set
            {
                this.m_max_symbol = value;
            }
        }

    }
}
