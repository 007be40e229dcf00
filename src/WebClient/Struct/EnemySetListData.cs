/*
 * Holds one list of EnemyIdData entries; it starts empty, so set_list reads as non-null until a
 * caller assigns null.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
	public class EnemySetListData : ApiStructBase
	{
		public EnemySetListData()
		{
		}

		/// <summary>
		/// field
		/// </summary>
		List<EnemyIdData> m_set_list = new List<EnemyIdData>();

		/// <summary>
		/// property
		/// </summary>
		public List<EnemyIdData> set_list
		{
			get
			{ 
				return m_set_list;
			}
			set
			{ 
				// Stores the caller's list reference, not a copy, so later edits to that list show
				// through here.
				m_set_list = value;
			}
		}
    }
}
