using System.Collections.Generic;
using LitJson;
using WebClient.API.quest;

/// <summary>
/// Stores the state of a running speed run on the server after a floor: the HP left to every
/// member of every speed run party and the parties' bond gauges, so that returnSpeedrunAPI can
/// resume the run (HomeGetReturnSpeedrunData reads remain_hp back as a RemainHpData).
/// </summary>
public class updateSpeedrunAPI : MenuAPIBase<updateSpeedrunResponse, WebClient.API.quest.updateSpeedrunAPI>
{
	/// <summary>
	/// Remaining HP, one list per party in party order, one value per member in member order.
	/// Sent as a JSON string.
	/// </summary>
	public class RemainHpData
	{
		public List<List<int>> hp_list = new List<List<int>>();
	}

	public void Request()
	{
		Initialize();

		DataSystem data_system = GameSystem.instance.data_system;
		BattleDataSystem battle_system = data_system.battle_data_system;

		RemainHpData remain_hp = new RemainHpData();
		int party_count = data_system.user_param.party_speed_run.Count;
		for (int i = 0; i < party_count; i++)
		{
			List<int> hp_list = new List<int>();
			foreach (BattleParam.CharacterParam member in battle_system.GetPartyData(i).param_list)
			{
				hp_list.Add(member.hp_);
			}
			remain_hp.hp_list.Add(hp_list);
		}

		List<int> kizuna_gage = new List<int>(data_system.speedrun_system.is_party_kizuna_point);

		API_.Request(session_id, JsonMapper.ToJson(remain_hp), kizuna_gage);
	}
}
