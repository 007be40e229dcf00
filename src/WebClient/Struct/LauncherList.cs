namespace WebClient.Struct
{
	/// <summary>
	/// Badge state for one menu entry, made of two int flags.
	/// </summary>
	public class LauncherInfo : ApiStructBase
	{
		public LauncherInfo()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_new_badge;

		/// <summary>
		/// property
		/// </summary>
		public int new_badge
		{
			get
			{ 
				return m_new_badge;
			}
			set
			{ 
				m_new_badge = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_pop_up_flag;

		/// <summary>
		/// property
		/// </summary>
		public int pop_up_flag
		{
			get
			{ 
				return m_pop_up_flag;
			}
			set
			{ 
				m_pop_up_flag = value;
			}
		}
    }

	/// <summary>
	/// Menu badge flags, one LauncherInfo per menu entry.
	/// </summary>
	public class LauncherList : ApiStructBase
	{
		public LauncherList()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_member = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo member
		{
			get
			{ 
				return m_member;
			}
			set
			{ 
				m_member = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_gatsha = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo gatsha
		{
			get
			{ 
				return m_gatsha;
			}
			set
			{ 
				m_gatsha = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_memoria = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo memoria
		{
			get
			{ 
				return m_memoria;
			}
			set
			{ 
				m_memoria = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_arena = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo arena
		{
			get
			{ 
				return m_arena;
			}
			set
			{ 
				m_arena = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_mission = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo mission
		{
			get
			{ 
				return m_mission;
			}
			set
			{ 
				m_mission = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_shop = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo shop
		{
			get
			{ 
				return m_shop;
			}
			set
			{ 
				m_shop = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_challenge = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo challenge
		{
			get
			{ 
				return m_challenge;
			}
			set
			{ 
				m_challenge = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		LauncherInfo m_gift = new LauncherInfo();

		/// <summary>
		/// property
		/// </summary>
		public LauncherInfo gift
		{
			get
			{ 
				return m_gift;
			}
			set
			{ 
				m_gift = value;
			}
		}
    }
}
