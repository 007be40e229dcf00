using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>
	/// Owned equipment record. master_id is an int, while instance_id is a long, so instance ids
	/// can exceed the int range.
	/// </summary>
	public class EquipData : ApiStructBase
	{
		public EquipData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		int m_master_id;

		/// <summary>
		/// property
		/// </summary>
		public int master_id
		{
			get
			{ 
				return m_master_id;
			}
			set
			{ 
				m_master_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_item_type;

		/// <summary>
		/// property
		/// </summary>
		public int item_type
		{
			get
			{ 
				return m_item_type;
			}
			set
			{ 
				m_item_type = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_item;

		/// <summary>
		/// property
		/// </summary>
		public int item
		{
			get
			{ 
				return m_item;
			}
			set
			{ 
				m_item = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		long m_instance_id;

		/// <summary>
		/// property
		/// </summary>
		public long instance_id
		{
			get
			{ 
				return m_instance_id;
			}
			set
			{ 
				m_instance_id = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_level;

		/// <summary>
		/// property
		/// </summary>
		public int level
		{
			get
			{ 
				return m_level;
			}
			set
			{ 
				m_level = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_rarity;

		/// <summary>
		/// property
		/// </summary>
		public int rarity
		{
			get
			{ 
				return m_rarity;
			}
			set
			{ 
				m_rarity = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_rack;

		/// <summary>
		/// property
		/// </summary>
		public int rack
		{
			get
			{ 
				return m_rack;
			}
			set
			{ 
				m_rack = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<SetSkillLevel> m_skill_level_list = new List<SetSkillLevel>();

		/// <summary>
		/// property
		/// </summary>
		public List<SetSkillLevel> skill_level_list
		{
			get
			{ 
				return m_skill_level_list;
			}
			set
			{ 
				m_skill_level_list = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		int m_status;

		/// <summary>
		/// property
		/// </summary>
		public int status
		{
			get
			{ 
				return m_status;
			}
			set
			{ 
				m_status = value;
			}
		}

		/// <summary>
		/// field
		/// </summary>
		List<SymbolData> m_symbol = new List<SymbolData>();

		/// <summary>
		/// property
		/// </summary>
		public List<SymbolData> symbol
		{
			get
			{ 
				return m_symbol;
			}
			set
			{ 
				m_symbol = value;
			}
		}
    }
}
