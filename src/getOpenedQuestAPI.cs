/*
 * Fetches mission release statuses and stores the same list both on the mission system and on this
 * object, where callers read it through mission_status.
 */
using System.Collections.Generic;
using UnityEngine;

using tm;
using WebClient.API.system;
using WebClient.API.quest;
using WebClient.Struct;

public class getOpenedQuestAPI : MenuAPIBase<getOpenedQuestResponse, WebClient.API.quest.getOpenedQuestAPI>
{
	private List<ReleaseStatus> mission_status_ = new List<ReleaseStatus>();

	public List<ReleaseStatus> mission_status
	{
		get { return this.mission_status_; }
	}

	public void Request()	
	{
		Initialize();
		API_.Request(session_id);
	}

	/// 成功したら処理を行う
	protected override void Success(getOpenedQuestResponse res)	
	{
		base.Success(res);

		// A result of 0 is only logged; the ids are still stored.
		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		GameSystem.instance.data_system.mission_system.mission_status = res.mission_ids;		// データをセット
		this.mission_status_ = res.mission_ids;
	}
}
