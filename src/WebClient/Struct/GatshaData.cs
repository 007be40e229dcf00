namespace WebClient.Struct
{
	/// <summary>
	/// Pickup entry within a gacha listing, linked to it by gatsha_lottery_id.
	/// </summary>
	public class GatshaData : ApiStructBase
	{
		public GatshaData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_gatsha_id;

		/// <summary>
		/// property
		/// </summary>
		public int gatsha_id
		{
			get
			{ 
				return m_gatsha_id;
			}
			set
			{ 
				m_gatsha_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_gatsha_lottery_id;

		/// <summary>
		/// property
		/// </summary>
		public int gatsha_lottery_id
		{
			get
			{ 
				return m_gatsha_lottery_id;
			}
			set
			{ 
				m_gatsha_lottery_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_sale_item_id;

		/// <summary>
		/// property
		/// </summary>
		public int sale_item_id
		{
			get
			{ 
				return m_sale_item_id;
			}
			set
			{ 
				m_sale_item_id = value;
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

		/// <summary>
		/// field
		/// </summary>
		int m_lineup_list;

		/// <summary>
		/// property
		/// </summary>
		public int lineup_list
		{
			get
			{ 
				return m_lineup_list;
			}
			set
			{ 
				m_lineup_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_first_gatsha;

		/// <summary>
		/// property
		/// </summary>
		public int first_gatsha
		{
			get
			{ 
				return m_first_gatsha;
			}
			set
			{ 
				m_first_gatsha = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_get_still_id;

		/// <summary>
		/// property
		/// </summary>
		public int get_still_id
		{
			get
			{ 
				return m_get_still_id;
			}
			set
			{ 
				m_get_still_id = value;
			}
		}
    }
}
