/*
 * Flat record of a user's account totals: name, level, exp, coin, two gem counts, friend points,
 * three caps, last login and friend id. Ints start at 0 and strings at string.Empty, so no member
 * reads null until a caller assigns null. Every property stores and returns its value with no
 * checks, so any range rule has to be kept by the code that fills it.
 */
namespace WebClient.Struct
{
	/// <summary>
	/// ユーザデータ情報
	/// </summary>
	public class UserDataTable : ApiStructBase
	{
		/// <summary>
		/// ユーザ名
		/// </summary>
		private string m_name = string.Empty;

		/// <summary>
		/// レベル
		/// </summary>
		private int m_level = 0;

		/// <summary>
		/// 経験値
		/// </summary>
		private int m_exp = 0;

		/// <summary>
		/// コイン
		/// </summary>
		private int m_coin = 0;

		/// <summary>
		/// フリージェム
		/// </summary>
		private int m_free_gem = 0;

		/// <summary>
		/// Paid gems are kept apart from free_gem, and nothing in this class adds the two together.
		/// </summary>
		private int m_pay_gem = 0;
		
		private int m_friend_point = 0;

		
		/// <summary>
		/// No list in this class goes with these three caps, so comparing a count against them is
		/// left to callers.
		/// </summary>
		private int m_max_costume = 0;
		private int m_max_weapon = 0;
		private int m_max_symbol = 0;
		/// <summary>
		/// last_login is a string here, while UserInfo keeps its login time as an int.
		/// </summary>
		private string m_last_login = string.Empty;

		/// <summary>
		/// フレンドＩＤ
		/// </summary>
		private string m_friend_id = string.Empty;
		
		public string name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}
		/// <summary>
		/// レベル
		/// </summary>
		public int level
		{
			get
			{
				return this.m_level;
			}
			set
			{
				this.m_level = value;
			}
		}

		/// <summary>
		/// 経験値
		/// </summary>
		public int exp
		{
			get
			{
				return this.m_exp;
			}
			set
			{
				this.m_exp = value;
			}
		}

		/// <summary>
		/// コイン
		/// </summary>
		public int coin
		{
			get
			{
				return this.m_coin;
			}
			set
			{
				this.m_coin = value;
			}
		}
		/// <summary>
		/// フリージェム
		/// </summary>
		public int free_gem
		{
			get
			{
				return this.m_free_gem;
			}
			set
			{
				this.m_free_gem = value;
			}
		}

		
		public int pay_gem
		{
			get
			{
				return this.m_pay_gem;
			}
			set
			{
				this.m_pay_gem = value;
			}
		}
		
			

	public int max_costume
	{

		get
		{
			return this.m_max_costume;
		}

		set
		{
			this.m_max_costume = value;
		}

	}

	public int max_weapon
	{

		get
		{
			return this.m_max_weapon;
		}

		set
		{
			this.m_max_weapon = value;
		}

	}

        public int max_symbol
        {

            get
            {
                return this.m_max_symbol;
            }

            set
            {
                this.m_max_symbol = value;
            }

        }

        /// <summary>
        /// 最終ログイン時間
        /// </summary>
        public string last_login
        {
            get
            {
                return this.m_last_login;
            }
            set
            {
                this.m_last_login = value;
            }
        }



		/// <summary>
		/// friend_point returns the field declared next to pay_gem and has no bound.
		/// </summary>
		public int friend_point
        {
            get
            {
                return this.m_friend_point;
            }
            set
            {
                this.m_friend_point = value;
            }
        }
        
		/// <summary>
		/// フレンドＩＤ
		/// </summary>
		public string friend_id
		{
			get
			{
				return this.m_friend_id;
			}
			set
			{
				this.m_friend_id = value;
			}
		}
	}
}
