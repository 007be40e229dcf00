// Stands in for the Almevan advertising/analytics plug-in (AlmevanPlugin): no advertising id; keeps what it would send.
using System.Collections.Generic;

/// <summary>The plug-in's single instance, and the device's advertising id.</summary>
public class AlmevanPlugin
{
	static readonly AlmevanPlugin instance_ = new AlmevanPlugin();

	readonly List<string> purchases_ = new List<string>();

	public static AlmevanPlugin Instance { get { return instance_; } }

	/// <summary>The device's advertising id (IDFA): none here, so empty.</summary>
	public static string getIDFA()
	{
		return string.Empty;
	}

	/// <summary>The user id last sent.</summary>
	public string user_id { get; private set; }

	/// <summary>The purchases reported, as "user,price,currency".</summary>
	public IList<string> purchases { get { return purchases_.AsReadOnly(); } }

	public void sendUserInfo(string in_user_id)
	{
		user_id = in_user_id;
	}

	public void sendPurchaseInfo(string in_user_id, string in_price, string in_currency)
	{
		purchases_.Add(in_user_id + "," + in_price + "," + in_currency);
	}
}
