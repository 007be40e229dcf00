/*
 * Wraps the mailbox server calls (open one mail as gacha, open all, delete one, delete all) in
 * MenuAPIBase subclasses that reset state with Initialize and then send the session id, plus a
 * mail id when one mail is targeted. Results and errors come back through the base class's
 * response, is_end and events. GiftData and MailData hold list entries as plain properties whose
 * lists start empty, and MailDataExtension turns one EquipData into an ItemInfo.
 */
using UnityEngine;
using System.Collections.Generic;

using WebClient;
using WebClient.API.gift;
using WebClient.Struct;

namespace MailboxAPI{
	public class OpenAsGatshaAPI : MenuAPIBase<openGachaMailResponse,openGachaMailAPI>
	{
		public void Request( int target_mail_id )
		{
			// Initialize must run first: it clears the previous response and error and builds a
			// fresh request object wired to this instance's handlers.
			Initialize();

			API_.Request( session_id, target_mail_id );
		}
	}

	public class OpenAllAPI : MenuAPIBase<getAllResponse,getAllAPI>
	{
		public void Request( int open_count )
		{
			Initialize();

			LogOnRequest();

			API_.Request( session_id );
		}
	}

	public class DeleteSingleAPI : MenuAPIBase<deleteResponse,deleteAPI>
	{
		public void Request( int target_mail_id )
		{
			Initialize();

			LogOnRequest();

			API_.Request( session_id, target_mail_id );
		}
	}

	public class DeleteAllAPI : MenuAPIBase<deleteAllResponse,deleteAllAPI>
	{
		public void Request( int delete_count )
		{
			Initialize();

			LogOnRequest();

			API_.Request( session_id );
		}
	}

	public static class MailDataExtension{
		public static ItemInfo ToItemInfo(this EquipData equip) {
			ItemInfo info = new ItemInfo ();
			info.id = equip.master_id;
			// Each equip counts as exactly one item, whatever its master_id.
			info.cnt = 1;

			return info;
		}
	}

}

namespace WebClient.Struct{

public class GiftData : ApiStructBase
{
		/// <summary>
		/// True only when invalid is exactly 1; any other value, including the default 0, reads as
		/// not new.
		/// </summary>
		public bool is_new{ get{ return invalid == 1;}}

		/// <summary>
		/// A receipt_period of 0 means not expirable; any other value, negative included, counts as
		/// expirable.
		/// </summary>
		public bool is_expirable{ get{ return receipt_period != 0;}}

		public bool has_item{get{ return item_info.Count > 0;}}

		private int m_gift_id = 0;

		public	int				gift_id{
			set{
				m_gift_id = value;
			}
			get{
				return m_gift_id;
			}
		}

		private List<ItemInfo>	m_item_info = new List<ItemInfo>();

		public	List<ItemInfo>	item_info{
			set{
				m_item_info = value;
			}
			get{
				return m_item_info;
			}
		}

		private string			m_title = string.Empty;

		public	string			title{
			set{
				m_title = value;
			}
			get{
				return m_title;
			}
		}
		
		private int	m_receipt_period;
		public	int	receipt_period{
			set{
				m_receipt_period = value;
			}
			get{
				return m_receipt_period;
			}
		}
		
		private int	m_invalid;
		public	int	invalid{
			set{
				m_invalid = value;
			}
			get{
				return m_invalid;
			}
		}
	}

	public class MailData : ApiStructBase
	{
		/// <summary>
		/// Both lists start empty, so a freshly built MailData reports false until either list gets
		/// an entry.
		/// </summary>
		public bool has_item{get{return item_info.Count > 0 || memoria_info.Count > 0;}}

		private int m_mail_id;

		public	int				mail_id{
			set{
				m_mail_id = value;
			}
			get{
				return m_mail_id;
			}
		}

		private string m_message = string.Empty;

		public	string			message{
			set{
				m_message = value;
			}
			get{
				return m_message;
			}
		}


		private List<ItemInfo>	m_item_info = new List<ItemInfo>();

		public	List<ItemInfo>	item_info{
			set{
				m_item_info = value;
			}
			get{
				return m_item_info;
			}
		}

		private List<EquipData>	m_memoria_info = new List<EquipData>();

		public	List<EquipData>	memoria_info{
			set{
				m_memoria_info = value;
			}
			get{
				return m_memoria_info;
			}
		}
	}
}
