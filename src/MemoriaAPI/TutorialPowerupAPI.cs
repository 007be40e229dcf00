/*
 * Tutorial variant of the power-up call: it makes the same request and logs the same way as
 * PowerupAPI, but is bound to the tutorial namespace's powerup types and advances the tutorial
 * counter when a power-up succeeds.
 */
using UnityEngine;

using WebClient;
using WebClient.API.tutorial;
using Memory = WebClient.Struct.Memory;
using MemoriaAPI;

using tm.Extensions;
using System;

namespace MemoriaAPI
{
	public class TutorialPowerupAPI : MenuAPIBase<powerupResponse,powerupAPI>,IPowerupAPI,I_APICommon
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

		protected override void Success(powerupResponse response)
		{
			// base.Success runs first, so on_end and on_succeeded listeners run before
			// newbie_tutorial_flag is incremented; each success adds exactly 1.
			base.Success(response);

			Tutorial.TutorialSystem tutorial = GameSystem.instance.tutorial_system;

			tutorial.newbie_tutorial_flag += 1;
		}

		protected override void LogResponse(powerupResponse response)
		{
			string log = string.Empty;

			log += "instance_id : " + response.equip_data.instance_id +"\n";
			log += "master_id   : " + response.equip_data.master_id+"\n";
			log += "level       : " + response.equip_data.level+"\n";

			foreach(var RemainedItem in response.item_info)
			{
				log += "use_item_id : " + RemainedItem.master_id+"\n";
				log += "remained_num: " + RemainedItem.num+"\n";
			}

			Debug.Log(log);
		}
		//=============================[Public Properties]=========================================
		public IPowerupResponse powerup_response{get{return response;}}
	}
}
