namespace WebClient.Struct
{
	/// <summary>
	/// Followed-user row, the only one of the three follow types that carries reciprocal.
	/// </summary>
	public class FollowUserList : ApiStructBase
	{
		public FollowUserList()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		string m_name = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string name
		{
			get
			{ 
				return m_name;
			}
			set
			{ 
				m_name = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_level;

		/// <summary>
		/// property
		/// </summary>
		public int level
		{
			get
			{ 
				return m_level;
			}
			set
			{ 
				m_level = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_last_login;

		/// <summary>
		/// property
		/// </summary>
		public int last_login
		{
			get
			{ 
				return m_last_login;
			}
			set
			{ 
				m_last_login = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_friend_code = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string friend_code
		{
			get
			{ 
				return m_friend_code;
			}
			set
			{ 
				m_friend_code = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_weapon_item_id;

		/// <summary>
		/// property
		/// </summary>
		public int weapon_item_id
		{
			get
			{ 
				return m_weapon_item_id;
			}
			set
			{ 
				m_weapon_item_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_weapon_level;

		/// <summary>
		/// property
		/// </summary>
		public int weapon_level
		{
			get
			{ 
				return m_weapon_level;
			}
			set
			{ 
				m_weapon_level = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_weapon_rarity;

		/// <summary>
		/// property
		/// </summary>
		public int weapon_rarity
		{
			get
			{ 
				return m_weapon_rarity;
			}
			set
			{ 
				m_weapon_rarity = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_costume_item_id;

		/// <summary>
		/// property
		/// </summary>
		public int costume_item_id
		{
			get
			{ 
				return m_costume_item_id;
			}
			set
			{ 
				m_costume_item_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_costume_level;

		/// <summary>
		/// property
		/// </summary>
		public int costume_level
		{
			get
			{ 
				return m_costume_level;
			}
			set
			{ 
				m_costume_level = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_costume_rarity;

		/// <summary>
		/// property
		/// </summary>
		public int costume_rarity
		{
			get
			{ 
				return m_costume_rarity;
			}
			set
			{ 
				m_costume_rarity = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_reciprocal;

		/// <summary>
		/// property
		/// </summary>
		public int reciprocal
		{
			get
			{ 
				return m_reciprocal;
			}
			set
			{ 
				m_reciprocal = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_point;

		/// <summary>
		/// property
		/// </summary>
		public int point
		{
			get
			{ 
				return m_point;
			}
			set
			{ 
				m_point = value;
			}
		}
    }
}
