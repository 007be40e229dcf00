using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Reward tier: the intimacy value it is tied to and the UserItem entries it grants.
	/// </summary>
	public class IntimacyReward : ApiStructBase
	{
		public IntimacyReward()
		{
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
		List<UserItem> m_item_list = new List<UserItem>();

		/// <summary>
		/// property
		/// </summary>
		public List<UserItem> item_list
		{
			get
			{ 
				return m_item_list;
			}
			set
			{ 
				m_item_list = value;
			}
		}
    }
}
