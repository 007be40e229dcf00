/*
 * Wraps one list of max_level ints; it starts empty, and the getter returns the live list, so
 * edits through it change this record.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicRarity : ApiStructBase
    {
        private List<int> m_max_level = new List<int>();
        public List<int> max_level
        {
            get
            {
                return m_max_level;
            }
            set
            {
                m_max_level = value;
            }
        }
	}
}
