/*
 * Sends the quest/buySpeedrunShopItem call. buySpeedrunShopItemAPI.Request builds a request from a
 * session id and an item id, wraps it in a buySpeedrunShopItem call with the inherited Success,
 * Failure and TimeOut handlers, and calls Send. The answer carries only a result code, so any item
 * or point changes are not returned by this call.
 */
using WebClient.Struct;

namespace WebClient.API.quest
{
	/// <summary>POST parameters of quest/buySpeedrunShopItem.</summary>
	public class buySpeedrunShopItemRequest
	{
		public string session_id;
		public int item_id;

		/// <summary>
		/// Copies both values unchanged; nothing here checks the item id.
		/// </summary>
		public buySpeedrunShopItemRequest(string session_id, int item_id)
		{
			this.session_id = session_id;
			this.item_id = item_id;
		}
	}

	/// <summary>The call quest/buySpeedrunShopItem.</summary>
	public class buySpeedrunShopItem : ApiRequest<buySpeedrunShopItemRequest, buySpeedrunShopItemResponse>
	{
		public buySpeedrunShopItem(buySpeedrunShopItemRequest in_request, DelegateSuccess<buySpeedrunShopItemResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "quest/buySpeedrunShopItem"; } }
	}

	/// <summary>Request of quest/buySpeedrunShopItem, answered with a buySpeedrunShopItemResponse.</summary>
	public class buySpeedrunShopItemAPI : AppAPIRequest<buySpeedrunShopItemResponse>
	{
		public void Request(string session_id, int item_id)
		{
			Send(new buySpeedrunShopItem(new buySpeedrunShopItemRequest(session_id, item_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of quest/buySpeedrunShopItem.</summary>
	public class buySpeedrunShopItemResponse : ApiStructBase
	{
		public int result;
	}
}
