/*
 * Sends the arena defense party as four costume and weapon id pairs with the stored session;
 * Success only logs a data-error message when the result is 0.
 */
using WebClient.API.arena;
using UnityEngine;

public class arenaSetDefensePartyAPI : MenuAPIBase<WebClient.API.arena.setDefensePartyResponse, WebClient.API.arena.setDefensePartyAPI>
{
	override protected void Success(WebClient.API.arena.setDefensePartyResponse res)
	{
		base.Success(res);

		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}
	}

	public void Request(
		int member1_cos,
		int member1_weapon,
		int member2_cos,
		int member2_weapon,
		int member3_cos,
		int member3_weapon,
		int member4_cos,
		int member4_weapon
		)
	{
		Initialize();

		// Arguments go in member order, with the costume before the weapon for each member.
		this.API_.Request(
			session_id ,
			member1_cos,
			member1_weapon,
			member2_cos,
			member2_weapon,
			member3_cos,
			member3_weapon,
			member4_cos,
			member4_weapon
			);
	}
}
