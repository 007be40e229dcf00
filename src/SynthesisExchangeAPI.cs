/// <summary>
/// Sends an exchange-from-recipe request with the session id and a recipe id string, and logs
/// nothing on response.
/// </summary>
public class SynthesisExchangeAPI : MenuAPIBase< WebClient.API.user.exchangeFromRecipeResponse , WebClient.API.user.exchangeFromRecipeAPI >
{
	public void Request( string recipe_id )
	{
		Initialize();
		API_.Request( session_id , recipe_id );
	}

	protected override void LogResponse( WebClient.API.user.exchangeFromRecipeResponse response )
	{
	}
}
