/*
 * Shared limits and text keys for the memoria screens: skill level, rack and rarity caps, the
 * number of earnable skills and cost kinds, the rarity that triggers a loss warning, and the
 * loss-agreement popup keys.
 */
using UnityEngine;

namespace MenuMemoria
{
    public class MemoriaSettings
    {
        /// <summary>
        /// スキルの最大レベル
        /// </summary>
        public const int k_max_skill_level = 5;
        
        /// <summary>
        /// レベルの最大収納数
        /// </summary>
        public const int k_max_rack = 10;
        
        /// <summary>
        /// レアリティの最大値
        /// </summary>
        public const int k_max_rarity = 6;
        
        /// <summary>
        /// 獲得可能な覚醒スキル数
        /// </summary>
        public const int k_max_earnable_skill = 4;
        
        /// <summary>
        /// 警告を出すレアリティ
        /// </summary>
        public const int k_notifiy_rarity = 3;
        
        /// <summary>
        /// 消費素材で変化するレベルの最大数
        /// </summary>
        public const int k_max_levelup_unit = 10;
        
        /// <summary>
        /// 増強時に消費するアイテムの種類数
        /// </summary>
        public const int k_max_kinds_of_cost = 4;
        
        /// <summary>
        /// The symbol level cap grows five per rarity step: rarity 3 gives 15, and k_max_rarity (6)
        /// gives 30.
        /// </summary>
        public static int k_max_symbol_level( int symbol_rarity )
        {
            return symbol_rarity * 5 ;
        }
    }
    
    public class MemoriaTextKeys
    {
        /// <summary>
        /// Text keys for the popup headers and bodies that ask the player to accept losing
        /// materials or progress.
        /// </summary>
        public class LostAgreement
        {
            public const string header_sell = "memoria_header_agreement_sell" ;
            
            /// <summary>
            /// MemoriaAwakeState pairs this header with agreement_high_rare for its high-rarity
            /// material confirmation.
            /// </summary>
            public const string header_material = "memoria_header_agreement_material" ;
            
            public const string agreement_high_rare = "memoria_agreement_high_rare" ;
            
            public const string agreement_high_rack = "memoria_agreement_high_rack" ;
            
            public const string agreement_high_skill = "memoria_agreement_high_skill" ;
            
            public const string agreement_rack_overflow = "memoria_agreement_rack_overflow" ;
            
            public const string agreement_awaken = "memoria_agreement_awaken" ;
        }
    }
}
