/*
 * Describes how an enemy looks by keying enemy_id to body, hair, face and weapon ids plus a
 * variable-length accessary id list.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WebClient.Struct
{
	public class DicEnemyAvatar : ApiStructBase
	{
		private int m_enemy_id;
		private int m_body;
		private int m_hair;
		private int m_face;
		private int m_weapon;
        /// <summary>
        /// Unlike the four fixed accesary slots in DicCostumeSet, this list can hold any number of
        /// ids, including none; it starts empty and the getter returns it live.
        /// </summary>
        private List<int> m_accessary = new List<int>();
		public int enemy_id
		{
			get {
				return m_enemy_id;
			}
			set {
				m_enemy_id = value;
			}
		}
		public int body
		{
			get {
				return m_body;
			}
			set {
				m_body = value;
			}
		}
		public int hair
		{
			get {
				return m_hair;
			}
			set {
				m_hair = value;
			}
		}
		public int face
		{
			get {
				return m_face;
			}
			set {
				m_face = value;
			}
		}
		public int weapon
		{
			get {
				return m_weapon;
			}
			set {
				m_weapon = value;
			}
		}
        public List<int> accessary
		{
            get
            {
                return m_accessary;
            }
            set
            {
                m_accessary = value;
            }
		}
	}
}
