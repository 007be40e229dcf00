namespace WebClient.Struct
{
	/// <summary>
	/// Entry for an episode or a still image. The int type field tells the two apart, and status
	/// plus next_open track its unlock state.
	/// </summary>
	public class EpisodeAndStillData : ApiStructBase
	{
		public EpisodeAndStillData()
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
		int m_type;

		/// <summary>
		/// property
		/// </summary>
		public int type
		{
			get
			{ 
				return m_type;
			}
			set
			{ 
				m_type = value;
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
		string m_play_target = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string play_target
		{
			get
			{ 
				return m_play_target;
			}
			set
			{ 
				m_play_target = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_next_open;

		/// <summary>
		/// property
		/// </summary>
		public int next_open
		{
			get
			{ 
				return m_next_open;
			}
			set
			{ 
				m_next_open = value;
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
