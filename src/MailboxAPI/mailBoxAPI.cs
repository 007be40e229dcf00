/*
 * Two thin mail request wrappers over MenuAPIBase. One fetches the mail list and sends only the
 * session id. The other opens a single mail by id and overrides response logging to print that
 * mail's id and message.
 */
using UnityEngine;

using WebClient.API.gift;

namespace MailboxAPI
{
	public class MailListAPI : MenuAPIBase<getListResponse, getListAPI>
	{
		
		public void Request(int mail_count_limit)
		{
			Initialize();
			LogOnRequest();
			API_.Request(session_id);
		}	
	}


	public class OpenSingleAPI : MenuAPIBase<openResponse, openAPI>
	{

		public void Request(int target_mail_id)
		{
			Initialize();
			API_.Request(session_id, target_mail_id);
		}
		
		protected override void LogResponse(openResponse response)
		{
			var mail_data = response.mail_data;
			var log = string.Format( "ID:{0} / message:{1}", mail_data.mail_id, mail_data.message );
			Debug.Log( log );
		}
	}
}
