using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// One login-bonus campaign: its per-day rewards, the current get_day and a banner.
	/// </summary>
	public class LoginbonusData : ApiStructBase
	{
		public LoginbonusData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_loginbonus_id;

		/// <summary>
		/// property
		/// </summary>
		public int loginbonus_id
		{
			get
			{ 
				return m_loginbonus_id;
			}
			set
			{ 
				m_loginbonus_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_loginbonus_name = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string loginbonus_name
		{
			get
			{ 
				return m_loginbonus_name;
			}
			set
			{ 
				m_loginbonus_name = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<LoginbonusItem> m_items = new List<LoginbonusItem>();

		/// <summary>
		/// property
		/// </summary>
		public List<LoginbonusItem> items
		{
			get
			{ 
				return m_items;
			}
			set
			{ 
				m_items = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_get_day;

		/// <summary>
		/// property
		/// </summary>
		public int get_day
		{
			get
			{ 
				return m_get_day;
			}
			set
			{ 
				m_get_day = value;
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
    }
}
