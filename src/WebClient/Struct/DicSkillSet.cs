/*
 * Wraps a single list of skill ids; DicCostume, DicEnemy and DicWeapon each hold a list of these,
 * giving a list of id lists.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
    public class DicSkillSet : ApiStructBase
    {
        private List<int> m_skill_id = new List<int>();
        public List<int> skill_id
        {
            get
            {
                return m_skill_id;
            }
            set
            {
                m_skill_id = value;
            }
        }
    }
}
