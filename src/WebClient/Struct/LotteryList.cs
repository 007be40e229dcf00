using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Lottery offer with prices, a time limit, banners, pickup item ids and display text.
	/// </summary>
	public class LotteryList : ApiStructBase
	{
		public LotteryList()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_lottery_id;

		/// <summary>
		/// property
		/// </summary>
		public int lottery_id
		{
			get
			{ 
				return m_lottery_id;
			}
			set
			{ 
				m_lottery_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_lottery_type;

		/// <summary>
		/// property
		/// </summary>
		public int lottery_type
		{
			get
			{ 
				return m_lottery_type;
			}
			set
			{ 
				m_lottery_type = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<LotteryPriceInfo> m_price_info = new List<LotteryPriceInfo>();

		/// <summary>
		/// property
		/// </summary>
		public List<LotteryPriceInfo> price_info
		{
			get
			{ 
				return m_price_info;
			}
			set
			{ 
				m_price_info = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_time_limit;

		/// <summary>
		/// property
		/// </summary>
		public int time_limit
		{
			get
			{ 
				return m_time_limit;
			}
			set
			{ 
				m_time_limit = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_main_banner = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string main_banner
		{
			get
			{ 
				return m_main_banner;
			}
			set
			{ 
				m_main_banner = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_sub_banner = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string sub_banner
		{
			get
			{ 
				return m_sub_banner;
			}
			set
			{ 
				m_sub_banner = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_pickup_back_ground = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string pickup_back_ground
		{
			get
			{ 
				return m_pickup_back_ground;
			}
			set
			{ 
				m_pickup_back_ground = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<int> m_pickup_item = new List<int>();

		/// <summary>
		/// property
		/// </summary>
		public List<int> pickup_item
		{
			get
			{ 
				return m_pickup_item;
			}
			set
			{ 
				m_pickup_item = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_lottery_name = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string lottery_name
		{
			get
			{ 
				return m_lottery_name;
			}
			set
			{ 
				m_lottery_name = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_lottery_detail = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string lottery_detail
		{
			get
			{ 
				return m_lottery_detail;
			}
			set
			{ 
				m_lottery_detail = value;
			}
		}
    }
}
