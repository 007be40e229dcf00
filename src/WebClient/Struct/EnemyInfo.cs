using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Enemy summary whose drops are plain int ids. It has no counts and no rarity.
	/// </summary>
	public class EnemyInfo : ApiStructBase
	{
		public EnemyInfo()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_enemy_id;

		/// <summary>
		/// property
		/// </summary>
		public int enemy_id
		{
			get
			{ 
				return m_enemy_id;
			}
			set
			{ 
				m_enemy_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<int> m_drop_item_list = new List<int>();

		/// <summary>
		/// property
		/// </summary>
		public List<int> drop_item_list
		{
			get
			{ 
				return m_drop_item_list;
			}
			set
			{ 
				m_drop_item_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_is_boss;

		/// <summary>
		/// property
		/// </summary>
		public int is_boss
		{
			get
			{ 
				return m_is_boss;
			}
			set
			{ 
				m_is_boss = value;
			}
		}
    }
}
