using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// One floor's full battle setup: waves, enemy sets, event drops, sound, seed and turn limit.
	/// </summary>
	public class FloorData : ApiStructBase
	{
		public FloorData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_info_id;

		/// <summary>
		/// property
		/// </summary>
		public int info_id
		{
			get
			{ 
				return m_info_id;
			}
			set
			{ 
				m_info_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		string m_hash = string.Empty;

		/// <summary>
		/// property
		/// </summary>
		public string hash
		{
			get
			{ 
				return m_hash;
			}
			set
			{ 
				m_hash = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<WaveData> m_wavedata_list = new List<WaveData>();

		/// <summary>
		/// property
		/// </summary>
		public List<WaveData> wavedata_list
		{
			get
			{ 
				return m_wavedata_list;
			}
			set
			{ 
				m_wavedata_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_start_adv;

		/// <summary>
		/// property
		/// </summary>
		public int start_adv
		{
			get
			{ 
				return m_start_adv;
			}
			set
			{ 
				m_start_adv = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_end_adv;

		/// <summary>
		/// property
		/// </summary>
		public int end_adv
		{
			get
			{ 
				return m_end_adv;
			}
			set
			{ 
				m_end_adv = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_kizuna_ratio;

		/// <summary>
		/// property
		/// </summary>
		public int kizuna_ratio
		{
			get
			{ 
				return m_kizuna_ratio;
			}
			set
			{ 
				m_kizuna_ratio = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_before_boss_adv;

		/// <summary>
		/// property
		/// </summary>
		public int before_boss_adv
		{
			get
			{ 
				return m_before_boss_adv;
			}
			set
			{ 
				m_before_boss_adv = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_after_boss_adv;

		/// <summary>
		/// property
		/// </summary>
		public int after_boss_adv
		{
			get
			{ 
				return m_after_boss_adv;
			}
			set
			{ 
				m_after_boss_adv = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<EnemySetListData> m_enemy_list = new List<EnemySetListData>();

		/// <summary>
		/// property
		/// </summary>
		public List<EnemySetListData> enemy_list
		{
			get
			{ 
				return m_enemy_list;
			}
			set
			{ 
				m_enemy_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<DropEventData> m_event_item_list = new List<DropEventData>();

		/// <summary>
		/// property
		/// </summary>
		public List<DropEventData> event_item_list
		{
			get
			{ 
				return m_event_item_list;
			}
			set
			{ 
				m_event_item_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_bg_id;

		/// <summary>
		/// property
		/// </summary>
		public int bg_id
		{
			get
			{ 
				return m_bg_id;
			}
			set
			{ 
				m_bg_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_battle_bgm;

		/// <summary>
		/// property
		/// </summary>
		public int battle_bgm
		{
			get
			{ 
				return m_battle_bgm;
			}
			set
			{ 
				m_battle_bgm = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_boss_bgm;

		/// <summary>
		/// property
		/// </summary>
		public int boss_bgm
		{
			get
			{ 
				return m_boss_bgm;
			}
			set
			{ 
				m_boss_bgm = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_floor_bgm;

		/// <summary>
		/// property
		/// </summary>
		public int floor_bgm
		{
			get
			{ 
				return m_floor_bgm;
			}
			set
			{ 
				m_floor_bgm = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_exp;

		/// <summary>
		/// property
		/// </summary>
		public int exp
		{
			get
			{ 
				return m_exp;
			}
			set
			{ 
				m_exp = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_seed;

		/// <summary>
		/// property
		/// </summary>
		public int seed
		{
			get
			{ 
				return m_seed;
			}
			set
			{ 
				m_seed = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_chainbonus_id;

		/// <summary>
		/// property
		/// </summary>
		public int chainbonus_id
		{
			get
			{ 
				return m_chainbonus_id;
			}
			set
			{ 
				m_chainbonus_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_boss_chainbonus_id;

		/// <summary>
		/// property
		/// </summary>
		public int boss_chainbonus_id
		{
			get
			{ 
				return m_boss_chainbonus_id;
			}
			set
			{ 
				m_boss_chainbonus_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_limit_turn;

		/// <summary>
		/// property
		/// </summary>
		public int limit_turn
		{
			get
			{ 
				return m_limit_turn;
			}
			set
			{ 
				m_limit_turn = value;
			}
		}
    }
}
