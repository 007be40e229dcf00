/*
 * Fetches the parties for a mission and rebuilds the menu system's shared party list as lists of
 * weapon/costume pairs. The first party is always added. A second and third party are added only
 * for speed-run battles or when return_mission_ is 2. Each of those is padded with a single 0/0
 * entry when the server sends none. The property then returns the same list object that the menu
 * system holds.
 */
using System.Collections.Generic;
using UnityEngine;

using tm;
using WebClient.API.system;
using WebClient.API.character;
using WebClient.API.quest;
using WebClient.Struct;

public class getPartyAPI : MenuAPIBase<getPartyResponse, WebClient.API.quest.getPartyAPI>
{
	private List<List<PartyMemoriaId>> party_data_list_ = new List<List<PartyMemoriaId>>();

	public List<List<PartyMemoriaId>> party_data_list
	{
		get { return this.party_data_list_; }
	}

	public void Request(int in_mission_id)
	{
		Initialize();
		API_.Request(session_id, in_mission_id);
	}

	/// 成功したら処理を行う
	protected override void Success(getPartyResponse res)
	{
		base.Success(res);

		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		// The menu system's list is cleared and refilled in place, so anything already holding a
		// reference to it sees the new parties.
		List<List<PartyMemoriaId>> temp_list = GameSystem.instance.data_system.menu_system.party_data_list_;
		temp_list.Clear();
		List<PartyMemoriaId> temp_list2 = new List<PartyMemoriaId>();
		foreach( PartyUnitData data in res.party_data )
		{
			PartyMemoriaId temp = new PartyMemoriaId();
			temp.weapon_ = data.weapon;
			temp.costume_ = data.costume;
			temp_list2.Add(temp);
		}
		temp_list.Add(temp_list2);

		if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN || 
        	GameSystem.instance.data_system.data_param.return_mission_ == 2 )
		{
			// Party2
			List<PartyMemoriaId> temp_list3 = new List<PartyMemoriaId>();
			foreach( PartyUnitData data in res.party_data2 )
			{
				PartyMemoriaId temp5 = new PartyMemoriaId();
				temp5.weapon_ = data.weapon;
				temp5.costume_ = data.costume;
				temp_list3.Add(temp5);
			}
			// An empty party becomes one entry with weapon and costume 0, so indices 1 and 2
			// always hold a non-empty list in this mode.
			if (temp_list3.Count == 0)
			{
				PartyMemoriaId temp5 = new PartyMemoriaId();
				temp5.weapon_ = 0;
				temp5.costume_ = 0;
				temp_list3.Add(temp5);
			}
			temp_list.Add(temp_list3);
			
			// Party3
			List<PartyMemoriaId> temp_list4 = new List<PartyMemoriaId>();
			foreach( PartyUnitData data in res.party_data3 )
			{
				PartyMemoriaId temp5 = new PartyMemoriaId();
				temp5.weapon_ = data.weapon;
				temp5.costume_ = data.costume;
				temp_list4.Add(temp5);
			}
			if (temp_list4.Count == 0)
			{
				PartyMemoriaId temp5 = new PartyMemoriaId();
				temp5.weapon_ = 0;
				temp5.costume_ = 0;
				temp_list4.Add(temp5);
			}
			temp_list.Add(temp_list4);
		}

		this.party_data_list_ = temp_list;
	}
}
