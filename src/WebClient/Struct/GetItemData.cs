namespace WebClient.Struct
{
	/// <summary>
	/// Item gained, with a drop id, count, new flag and rarity. It is used by EnemyIdData and
	/// IntimacyResult.
	/// </summary>
	public class GetItemData : ApiStructBase
	{
		public GetItemData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_drop_id;

		/// <summary>
		/// property
		/// </summary>
		public int drop_id
		{
			get
			{ 
				return m_drop_id;
			}
			set
			{ 
				m_drop_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_drop_cnt;

		/// <summary>
		/// property
		/// </summary>
		public int drop_cnt
		{
			get
			{ 
				return m_drop_cnt;
			}
			set
			{ 
				m_drop_cnt = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_is_new;

		/// <summary>
		/// property
		/// </summary>
		public int is_new
		{
			get
			{ 
				return m_is_new;
			}
			set
			{ 
				m_is_new = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_rarity;

		/// <summary>
		/// property
		/// </summary>
		public int rarity
		{
			get
			{ 
				return m_rarity;
			}
			set
			{ 
				m_rarity = value;
			}
		}
    }
}
