using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Enemy entry keyed by set_id. Its drop list holds strings, unlike the sibling enemy types.
	/// </summary>
	public class EnemySetData : ApiStructBase
	{
		public EnemySetData()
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
		int m_set_id;

		/// <summary>
		/// property
		/// </summary>
		public int set_id
		{
			get
			{ 
				return m_set_id;
			}
			set
			{ 
				m_set_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<string> m_drop_item_list = new List<string>();

		/// <summary>
		/// property
		/// </summary>
		public List<string> drop_item_list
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
