/*
 * Holds one character's base stat record as plain mutable properties over private backing fields,
 * with no logic beyond storing and returning values. Every int starts at 0 and the list starts
 * empty, so an instance that is never filled reads as zeros rather than failing. The setters
 * accept any value, including negatives or a null list, without checks.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WebClient.Struct
{
    public class DicCharacter : ApiStructBase
    {
        /// <summary>
        /// Key value for the record; nothing here enforces uniqueness across instances.
        /// </summary>
        private int m_character_id;
        private int m_personality;
        private int m_hp;
        private int m_str;
        private int m_def;
        private int m_agi;
        private int m_through_rate;
        private int m_guard_rate;
        private int m_critical_rate;
        private int m_critical;
        /// <summary>
        /// Starts as an empty list so a new instance never returns null here; the setter can still
        /// replace it with null.
        /// </summary>
        private List<int> m_passive_action_rate = new List<int>();
        public int character_id
        {
            get
            {
                return m_character_id;
            }
            set
            {
                m_character_id = value;
            }
        }
        public int personality
        {
            get
            {
                return m_personality;
            }
            set
            {
                m_personality = value;
            }
        }
        
        public int hp
        {
            get {
                return m_hp;
            }
            set {
                m_hp = value;
            }
        }
        public int str
        {
            get {
                return m_str;
            }
            set {
                m_str = value;
            }
        }
        public int def
        {
            get {
                return m_def;
            }
            set {
                m_def = value;
            }
        }
        public int agi
        {
            get {
                return m_agi;
            }
            set {
                m_agi = value;
            }
        }
        public int through_rate
        {
            get {
                return m_through_rate;
            }
            set {
                m_through_rate = value;
            }
        }
        public int guard_rate
        {
            get {
                return m_guard_rate;
            }
            set {
                m_guard_rate = value;
            }
        }
        public int critical_rate
        {
            get {
                return m_critical_rate;
            }
            set {
                m_critical_rate = value;
            }
        }
        public int critical
        {
            get {
                return m_critical;
            }
            set {
                m_critical = value;
            }
        }
        /// <summary>
        /// The getter hands out the stored list itself, so adding or removing entries through it
        /// changes this object's state; the setter keeps the caller's reference rather than copying
        /// it.
        /// </summary>
        public List<int> passive_action_rate
        {
            get
            {
                return m_passive_action_rate;
            }
            set
            {
                m_passive_action_rate = value;
            }
        }
    }
}
