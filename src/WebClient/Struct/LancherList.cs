namespace WebClient.Struct
{
	/// <summary>
	/// Has the same eight badge slots as LauncherList but is a separate type, so a slot added to
	/// one is not added to the other.
	/// </summary>
	public class LancherList : ApiStructBase
	{
		public LancherList()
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
