namespace WebClient.Struct
{
	/// <summary>
	/// A minimal pair of item id and count, both ints.
	/// </summary>
	public class ItemInfo : ApiStructBase
	{
		public ItemInfo()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_id;

		/// <summary>
		/// property
		/// </summary>
		public int id
		{
			get
			{ 
				return m_id;
			}
			set
			{ 
				m_id = value;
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
