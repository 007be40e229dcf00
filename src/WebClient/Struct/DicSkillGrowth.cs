/*
 * Keys a growth table by skill_growth_id, an id name that DicPassiveAction and DicSubSkill also
 * carry, and holds its rows as a list of SkillGrowth entries.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicSkillGrowth : ApiStructBase
    {
        private int m_skill_growth_id;
        /// <summary>
        /// Starts empty and is returned live; its order is whatever was stored.
        /// </summary>
        private List<SkillGrowth> m_growth_table = new List<SkillGrowth>();
        public int skill_growth_id
        {
            get
            {
                return m_skill_growth_id;
            }
            set
            {
                m_skill_growth_id = value;
            }
        }
        public List<SkillGrowth> growth_table
        {
            get
            {
                return m_growth_table;
            }
            set
            {
                m_growth_table = value;
            }
        }
    }
}
