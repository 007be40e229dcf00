/*
 * Data shapes for the achievement info call: getInfoRequest holds the session and achievement
 * values that are sent, and getInfoResponse holds the result code and progress parsed from the
 * reply.
 */
using LitJson;
using UnityEngine;
using WebClient.Struct;

namespace WebClient.API.achievement
{
	//API
	public class getInfoRequest
	{
		public string session_id;
		public int achievement_id;
		public int achievement_type;

		public getInfoRequest(string session_id, int achievement_id, int achievement_type) 
		{
			this.session_id  = session_id;
			this.achievement_id = achievement_id;
			this.achievement_type = achievement_type;
        }
    }

	//Http結果データ
	public class getInfoResponse : ApiStructBase
	{
		public int result;
		public AchievementProgressData progress;
	}
}
