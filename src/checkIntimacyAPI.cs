/*
 * Requests an intimacy check with the stored session and exposes the returned add_result list
 * through result.
 */
using System.Collections.Generic;
using WebClient.API.character;
using UnityEngine;
using WebClient.Struct;

public class checkIntimacyAPI : MenuAPIBase<WebClient.API.character.checkIntimacyResponse, WebClient.API.character.checkIntimacyAPI>
{
	List<IntimacyResult> result_ = new List<IntimacyResult>();
	public List<IntimacyResult> result { get { return this.result_; } }

	override protected void Success(WebClient.API.character.checkIntimacyResponse res)
	{
		base.Success(res);
		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		// The response list replaces result_, so result shows only the latest entries; before any
		// success it is an empty list.
		this.result_ = res.add_result;
	}

	public void Request()
	{
		Initialize();
		this.API_.Request(this.session_id);
	}
}
