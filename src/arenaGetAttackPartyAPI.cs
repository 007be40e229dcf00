/*
 * Fetches the arena attack party and replaces the menu system's party list with a single party
 * built from the returned weapon and costume pairs.
 */
using System.Collections.Generic;
using WebClient.API.arena;
using UnityEngine;

public class arenaGetAttackPartyAPI : MenuAPIBase<WebClient.API.arena.getAttackPartyResponse, WebClient.API.arena.getAttackPartyAPI>
{
	override protected void Success(WebClient.API.arena.getAttackPartyResponse res)
	{
		base.Success(res);

		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		var party_data_list = GameSystem.instance.data_system.menu_system.party_data_list_;

		// After clearing, the list holds exactly one party, and an empty party_data still adds one
		// empty party.
		party_data_list.Clear();

		var party_memoria_id_list = new List<PartyMemoriaId>();

		foreach (var w in res.party_data)
		{
			var PartyWeapon = new PartyMemoriaId();

			PartyWeapon.weapon_ = w.weapon;
			PartyWeapon.costume_ = w.costume;

			party_memoria_id_list.Add(PartyWeapon);
		}
		party_data_list.Add(party_memoria_id_list);
	}

	public void Request()
	{
		Initialize();

		this.API_.Request(this.session_id);
	}
}
