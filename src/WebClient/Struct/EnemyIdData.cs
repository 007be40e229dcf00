using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// One enemy entry within an enemy set. Its drops arrive as full GetItemData records here,
	/// while EnemyInfo carries ids and EnemySetData carries strings.
	/// </summary>
	public class EnemyIdData : ApiStructBase
	{
		public EnemyIdData()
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
		int m_drop_gold;

		/// <summary>
		/// property
		/// </summary>
		public int drop_gold
		{
			get
			{ 
				return m_drop_gold;
			}
			set
			{ 
				m_drop_gold = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_drop_material;

		/// <summary>
		/// property
		/// </summary>
		public int drop_material
		{
			get
			{ 
				return m_drop_material;
			}
			set
			{ 
				m_drop_material = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<GetItemData> m_drop_item_list = new List<GetItemData>();

		/// <summary>
		/// property
		/// </summary>
		public List<GetItemData> drop_item_list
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

		/// <summary>
		/// field
		/// </summary>
		int m_enemy_num;

		/// <summary>
		/// property
		/// </summary>
		public int enemy_num
		{
			get
			{ 
				return m_enemy_num;
			}
			set
			{ 
				m_enemy_num = value;
			}
		}
    }
}
