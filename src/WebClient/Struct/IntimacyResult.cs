using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Result of an affection change for one master_id: the new value, a rank-up flag and the items
	/// gained.
	/// </summary>
	public class IntimacyResult : ApiStructBase
	{
		public IntimacyResult()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_master_id;

		/// <summary>
		/// property
		/// </summary>
		public int master_id
		{
			get
			{ 
				return m_master_id;
			}
			set
			{ 
				m_master_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_intimacy;

		/// <summary>
		/// property
		/// </summary>
		public int intimacy
		{
			get
			{ 
				return m_intimacy;
			}
			set
			{ 
				m_intimacy = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_is_rankup;

		/// <summary>
		/// property
		/// </summary>
		public int is_rankup
		{
			get
			{ 
				return m_is_rankup;
			}
			set
			{ 
				m_is_rankup = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<GetItemData> m_item = new List<GetItemData>();

		/// <summary>
		/// property
		/// </summary>
		public List<GetItemData> item
		{
			get
			{ 
				return m_item;
			}
			set
			{ 
				m_item = value;
			}
		}
    }
}
