/*
 * Fetches per-mission-type new-icon flags and hands the list to the MissionMain component on the
 * scene object at /MissionMain, which must exist.
 */
using UnityEngine;



using WebClient;
using WebClient.API.mission;

public class getMissionTopNewIconAPI : MenuAPIBase<getNewIconResponse, getNewIconAPI>
{
	public void Request()
    {
        Initialize();
        API_.Request(session_id);
    }

	protected override void Success(getNewIconResponse res)
    {
        base.Success(res);

		if (res.mission_list.Count == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		// While open-status index 1 is 0, the flag at index 3 is forced to 0; the list needs at
		// least four entries.
		if(GameSystem.instance.data_system.user_param.content_open_status[1] == 0)
		{
			res.mission_list[3] = 0;
		}

		GameObject.Find("/MissionMain").GetComponent<MissionMain>().mission_type_status = res.mission_list;
    }
}
