/*
 * Holds the dictionary data for one user rank: the rank number, an exp value, stamina, arena and
 * friend values, and an item_list string. Each row is independent; nothing here orders rows by
 * user_rank or compares exp between ranks. The item list stays a single string that this class
 * never parses.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicUserRank : ApiStructBase
    {
        private int m_user_rank;
        private int m_exp;
        private int m_stamina;
        /// <summary>
        /// Arena value for the rank, stored as a bare int with no bound.
        /// </summary>
        private int m_arena;
        private int m_friend;
        /// <summary>
        /// Starts as string.Empty, so a rank with no items set reads as empty text rather than
        /// null.
        /// </summary>
        private string m_item_list = string.Empty;
        public int user_rank
        {
            get
            {
                return m_user_rank;
            }
            set
            {
                m_user_rank = value;
            }
        }
        /// <summary>
        /// 必要経験値
        /// </summary>
        public int exp
        {
            get
            {
                return m_exp;
            }
            set
            {
                m_exp = value;
            }
        }
        /// <summary>
        /// スタミナ
        /// </summary>
        public int stamina
        {
            get
            {
                return m_stamina;
            }
            set
            {
                m_stamina = value;
            }
        }
        public int arena
        {
            get
            {
                return m_arena;
            }
            set
            {
                m_arena = value;
            }
        }
        /// <summary>
        /// 所有フレンド上限
        /// </summary>
        public int friend
        {
            get
            {
                return m_friend;
            }
            set
            {
                m_friend = value;
            }
        }
        /// <summary>
        /// ランクアップ報酬額
        /// </summary>
        public string item_list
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
