namespace WebClient.Struct
{
	/// <summary>
	/// Entry in a lottery box: an item id and an int flag recording whether it has been acquired.
	/// </summary>
	public class LotteryBoxItem : ApiStructBase
	{
		public LotteryBoxItem()
		{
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
		int m_is_acquired;

		/// <summary>
		/// property
		/// </summary>
		public int is_acquired
		{
			get
			{ 
				return m_is_acquired;
			}
			set
			{ 
				m_is_acquired = value;
			}
		}
    }
}
