using WebClient.API.user;

/// <summary>
/// Tells the server the symbol (emblem) feature is now open; nothing is stored locally.
/// </summary>
public class updateOpenSymbolFlagAPI : MenuAPIBase<updateOpenSymbolFlagResponse, WebClient.API.user.updateOpenSymbolFlagAPI>
{
	public void Request()
	{
		Initialize();
		API_.Request(session_id);
	}
}
