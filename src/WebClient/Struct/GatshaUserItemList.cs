namespace WebClient.Struct
{
	/// <summary>
	/// Player balances shown on the gacha screen, one int per currency.
	/// </summary>
	public class GatshaUserItemList : ApiStructBase
	{
		public GatshaUserItemList()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_gem_count;

		/// <summary>
		/// property
		/// </summary>
		public int gem_count
		{
			get
			{ 
				return m_gem_count;
			}
			set
			{ 
				m_gem_count = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_friend_point_count;

		/// <summary>
		/// property
		/// </summary>
		public int friend_point_count
		{
			get
			{ 
				return m_friend_point_count;
			}
			set
			{ 
				m_friend_point_count = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_ticket_count;

		/// <summary>
		/// property
		/// </summary>
		public int ticket_count
		{
			get
			{ 
				return m_ticket_count;
			}
			set
			{ 
				m_ticket_count = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_coin_count;

		/// <summary>
		/// property
		/// </summary>
		public int coin_count
		{
			get
			{ 
				return m_coin_count;
			}
			set
			{ 
				m_coin_count = value;
			}
		}
    }
}
