namespace WebClient.Struct
{
	/// <summary>
	/// Notice entry. category and time are ints, while banner is a string.
	/// </summary>
	public class InformationData : ApiStructBase
	{
		public InformationData()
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
		string m_title = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string title
		{
			get
			{ 
				return m_title;
			}
			set
			{ 
				m_title = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_category;

		/// <summary>
		/// property
		/// </summary>
		public int category
		{
			get
			{ 
				return m_category;
			}
			set
			{ 
				m_category = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_banner = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string banner
		{
			get
			{ 
				return m_banner;
			}
			set
			{ 
				m_banner = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_time;

		/// <summary>
		/// property
		/// </summary>
		public int time
		{
			get
			{ 
				return m_time;
			}
			set
			{ 
				m_time = value;
			}
		}
    }
}
