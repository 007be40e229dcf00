namespace WebClient.Struct
{
	/// <summary>
	/// <para>ユーザ固有情報</para>
	/// </summary>
	public class UserInfo : ApiStructBase
	{
		/// <summary>
		/// <para>ユーザ名</para>
		/// </summary>
		private string m_name = string.Empty;

		/// <summary>
		/// <para>レベル</para>
		/// </summary>
		private int m_level = 0;

		/// <summary>
		/// <para>経験値</para>
		/// </summary>
		private int m_exp = 0;

		/// <summary>
		/// <para>最終ログイン時間</para>
		/// </summary>
		private int m_login_time = 0;

		/// <summary>
		/// <para>一言メッセージ</para>
		/// </summary>
		private string m_intro = string.Empty;

		
		/// <summary>
		/// フレンドＩＤ
		/// </summary>
		private string m_friend_id = string.Empty;
		
		/// <summary>
		/// <para>ユーザ名</para>
		/// </summary>
		public string name
		{
			// UserInfo repeats name, level, exp and friend_id from UserDataTable; the two are
			// separate objects and nothing here syncs them.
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
		/// <para>一言メッセージ</para>
		/// </summary>
		public string intro
		{
			get
			{
				return this.m_intro;
			}
			set
			{
				this.m_intro = value;
			}
		}

		/// <summary>
		/// <para>レベル</para>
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
		/// <para>経験値</para>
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
		/// <para>最終ログイン時間</para>
		/// </summary>
		public int login_time
		{
			get
			{
				// Stored as an int, unlike the string last_login in UserDataTable, so the two
				// formats must not be mixed.
				return this.m_login_time;
			}
			set
			{
				this.m_login_time = value;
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
