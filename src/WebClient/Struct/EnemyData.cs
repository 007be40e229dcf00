namespace WebClient.Struct
{
	/// <summary>
	/// Enemy stat record. Max_hp is a string while every other stat is an int, so code that uses it
	/// as a number has to parse it first.
	/// </summary>
	public class EnemyData : ApiStructBase
	{
		public EnemyData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		string m_Max_hp = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string Max_hp
		{
			get
			{ 
				return m_Max_hp;
			}
			set
			{ 
				m_Max_hp = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_Max_skill;

		/// <summary>
		/// property
		/// </summary>
		public int Max_skill
		{
			get
			{ 
				return m_Max_skill;
			}
			set
			{ 
				m_Max_skill = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_Attack;

		/// <summary>
		/// property
		/// </summary>
		public int Attack
		{
			get
			{ 
				return m_Attack;
			}
			set
			{ 
				m_Attack = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_Skill_attack;

		/// <summary>
		/// property
		/// </summary>
		public int Skill_attack
		{
			get
			{ 
				return m_Skill_attack;
			}
			set
			{ 
				m_Skill_attack = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_Speed_;

		/// <summary>
		/// property
		/// </summary>
		public int Speed_
		{
			get
			{ 
				return m_Speed_;
			}
			set
			{ 
				m_Speed_ = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_Defense_;

		/// <summary>
		/// property
		/// </summary>
		public int Defense_
		{
			get
			{ 
				return m_Defense_;
			}
			set
			{ 
				m_Defense_ = value;
			}
		}
		
    }
}
