using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// One gacha schedule entry. It holds single-pull and ten-pull costs and descriptions, start
	/// and end times, display flags and its pickups.
	/// </summary>
	public class GatshaListData : ApiStructBase
	{
		public GatshaListData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_gatsha_schedule_id;

		/// <summary>
		/// property
		/// </summary>
		public int gatsha_schedule_id
		{
			get
			{ 
				return m_gatsha_schedule_id;
			}
			set
			{ 
				m_gatsha_schedule_id = value;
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
		int m_cost1;

		/// <summary>
		/// property
		/// </summary>
		public int cost1
		{
			get
			{ 
				return m_cost1;
			}
			set
			{ 
				m_cost1 = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_cost10;

		/// <summary>
		/// property
		/// </summary>
		public int cost10
		{
			get
			{ 
				return m_cost10;
			}
			set
			{ 
				m_cost10 = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_ticket;

		/// <summary>
		/// property
		/// </summary>
		public int ticket
		{
			get
			{ 
				return m_ticket;
			}
			set
			{ 
				m_ticket = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_bonus;

		/// <summary>
		/// property
		/// </summary>
		public int bonus
		{
			get
			{ 
				return m_bonus;
			}
			set
			{ 
				m_bonus = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_start_time;

		/// <summary>
		/// property
		/// </summary>
		public int start_time
		{
			get
			{ 
				return m_start_time;
			}
			set
			{ 
				m_start_time = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_end_time;

		/// <summary>
		/// property
		/// </summary>
		public int end_time
		{
			get
			{ 
				return m_end_time;
			}
			set
			{ 
				m_end_time = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description1 = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description1
		{
			get
			{ 
				return m_description1;
			}
			set
			{ 
				m_description1 = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description10 = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description10
		{
			get
			{ 
				return m_description10;
			}
			set
			{ 
				m_description10 = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description_first = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description_first
		{
			get
			{ 
				return m_description_first;
			}
			set
			{ 
				m_description_first = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description_bonus = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description_bonus
		{
			get
			{ 
				return m_description_bonus;
			}
			set
			{ 
				m_description_bonus = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description_b_url = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description_b_url
		{
			get
			{ 
				return m_description_b_url;
			}
			set
			{ 
				m_description_b_url = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_description_s_url = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string description_s_url
		{
			get
			{ 
				return m_description_s_url;
			}
			set
			{ 
				m_description_s_url = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_picup_back_ground_url = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string picup_back_ground_url
		{
			get
			{ 
				return m_picup_back_ground_url;
			}
			set
			{ 
				m_picup_back_ground_url = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_home_flg;

		/// <summary>
		/// property
		/// </summary>
		public int home_flg
		{
			get
			{ 
				return m_home_flg;
			}
			set
			{ 
				m_home_flg = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_active_flg;

		/// <summary>
		/// property
		/// </summary>
		public int active_flg
		{
			get
			{ 
				return m_active_flg;
			}
			set
			{ 
				m_active_flg = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_sort_value;

		/// <summary>
		/// property
		/// </summary>
		public int sort_value
		{
			get
			{ 
				return m_sort_value;
			}
			set
			{ 
				m_sort_value = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<GatshaData> m_gatsha_pickup = new List<GatshaData>();

		/// <summary>
		/// property
		/// </summary>
		public List<GatshaData> gatsha_pickup
		{
			get
			{ 
				return m_gatsha_pickup;
			}
			set
			{ 
				m_gatsha_pickup = value;
			}
		}
    }
}
