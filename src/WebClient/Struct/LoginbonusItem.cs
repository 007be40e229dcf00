namespace WebClient.Struct
{
	/// <summary>
	/// Reward for one day of a login bonus.
	/// </summary>
	public class LoginbonusItem : ApiStructBase
	{
		public LoginbonusItem()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_day;

		/// <summary>
		/// property
		/// </summary>
		public int day
		{
			get
			{ 
				return m_day;
			}
			set
			{ 
				m_day = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_item_id;

		/// <summary>
		/// property
		/// </summary>
		public int item_id
		{
			get
			{ 
				return m_item_id;
			}
			set
			{ 
				m_item_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_cnt;

		/// <summary>
		/// property
		/// </summary>
		public int cnt
		{
			get
			{ 
				return m_cnt;
			}
			set
			{ 
				m_cnt = value;
			}
		}
    }
}
