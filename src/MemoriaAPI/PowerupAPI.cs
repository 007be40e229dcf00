/*
 * Sends a memoria power-up request with the session id, instance id, repeat count and list kind,
 * and logs the returned equip state and item counts. It implements IPowerupAPI alongside
 * TutorialPowerupAPI, which uses the tutorial namespace's types and adds tutorial bookkeeping.
 */
using UnityEngine;

using WebClient;
using WebClient.API.memoria;
using Memory = WebClient.Struct.Memory;
using MemoriaAPI;

using tm.Extensions;
using System;

namespace MemoriaAPI
{
	public class PowerupAPI : MenuAPIBase<powerupResponse,powerupAPI>,IPowerupAPI,I_APICommon
	{
		//=============================[Public Methods]=========================================
		public void Request(UserEquipParam base_memoria, int powerup_times)
		{
			Initialize();

			LogOnRequest("instance_id : " + base_memoria.instance_id,
				"cnt : " + powerup_times);

			int equip_kind = Utility.GetDictionaryKind(base_memoria.id);

			API_.Request( session_id, base_memoria.instance_id, powerup_times, equip_kind );
		}

		protected override void LogResponse(powerupResponse response)
		{
			string log = string.Empty;

			log += "instance_id : " + response.equip_data.instance_id +"\n";
			log += "master_id   : " + response.equip_data.master_id+"\n";
			log += "level       : " + response.equip_data.level+"\n";

			// Writes one pair of lines for each item_info entry: the item's master id and the
			// count reported as remaining.
			foreach(var RemainedItem in response.item_info)
			{
				log += "use_item_id : " + RemainedItem.master_id+"\n";
				log += "remained_num: " + RemainedItem.num+"\n";
			}

			Debug.Log(log);
		}

		protected override void Success(powerupResponse response)
		{
			base.Success(response);
		}

		//=============================[Public Properties]=========================================
		public IPowerupResponse powerup_response{get{return response;}}
	}
}
