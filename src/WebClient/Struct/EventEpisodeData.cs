namespace WebClient.Struct
{
	/// <summary>
	/// Event episode record. adv_id is a string, whereas FloorData refers to its adv values as
	/// ints.
	/// </summary>
	public class EventEpisodeData : ApiStructBase
	{
		public EventEpisodeData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_episode_id;

		/// <summary>
		/// property
		/// </summary>
		public int episode_id
		{
			get
			{ 
				return m_episode_id;
			}
			set
			{ 
				m_episode_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_status;

		/// <summary>
		/// property
		/// </summary>
		public int status
		{
			get
			{ 
				return m_status;
			}
			set
			{ 
				m_status = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_adv_id = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string adv_id
		{
			get
			{ 
				return m_adv_id;
			}
			set
			{ 
				m_adv_id = value;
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
		string m_text = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string text
		{
			get
			{ 
				return m_text;
			}
			set
			{ 
				m_text = value;
			}
		}
    }
}
