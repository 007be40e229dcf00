namespace WebClient.Struct
{
	/// <summary>
	/// Mission id and type pair, both ints that default to 0.
	/// </summary>
	public class FloorInfo : ApiStructBase
	{
		public FloorInfo()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_mission_id;

		/// <summary>
		/// property
		/// </summary>
		public int mission_id
		{
			get
			{ 
				return m_mission_id;
			}
			set
			{ 
				m_mission_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_mission_type;

		/// <summary>
		/// property
		/// </summary>
		public int mission_type
		{
			get
			{ 
				return m_mission_type;
			}
			set
			{ 
				m_mission_type = value;
			}
		}
    }
}
