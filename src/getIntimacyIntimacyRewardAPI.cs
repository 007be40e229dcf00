/*
 * Fetches intimacy reward info for one character and passes the response to call_back_ before base
 * success handling runs. call_back_ must be set before Request, because it is invoked without a
 * null check.
 */
using UnityEngine;

using System;


using WebClient;
using WebClient.API.character;
using WebClient.Struct;

public class getIntimacyIntimacyRewardAPI : MenuAPIBase<getIntimacyRewardInfoResponse, getIntimacyRewardInfoAPI>
{
	public Action<getIntimacyRewardInfoResponse> call_back_;
	
	public void Request(string character_id)
    {
        Initialize();
        API_.Request(session_id, character_id);
    }

	protected override void Success(getIntimacyRewardInfoResponse response)
    {
		call_back_(response);
		base.Success(response);
    }
}
