/*
 * Sends the given character id string with the session id to the reset-new-character endpoint.
 * Success adds no handling of its own beyond the base class.
 */
using UnityEngine;



using WebClient;
using WebClient.API.character;
using WebClient.API;

public class getResetNewCharacterAPI : MenuAPIBase<resetNewCharacterResponse, WebClient.API.character.resetNewCharacterAPI>
{
	public void Request(string in_character_ids)
    {
        Initialize();
        API_.Request(session_id, in_character_ids);
    }

	protected override void Success(resetNewCharacterResponse res)
    {
        base.Success(res);
    }
}
