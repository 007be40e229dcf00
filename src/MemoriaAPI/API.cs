/*
 * Keeps the cached user memoria lists in step with server results and wraps the memoria menu
 * calls. MemoriaApiUtil picks the costume or weapon list on UserParam by the memoria's kind and
 * adds, replaces or removes entries matched by instance_id. Each request class calls Initialize,
 * logs, works out the list kind from the master id with Utility.GetDictionaryKind and sends it
 * with the session id. SetMainMemoriaAPI and SetFavoriteAPI keep the target memoria in a field
 * during Request and change its flags in Success before the base class raises its events, so
 * listeners see the updated state.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

using WebClient;
using WebClient.Struct;
using WebClient.API;

using WebClient.API.memoria;

namespace MemoriaAPI{
	public class MemoriaApiUtil
	{
		/// <summary>
		/// Overwrites the cached entry with the same instance_id with the given object; if none
		/// matches, an error is logged and the list is left as it was.
		/// </summary>
		public void UpdateUsersMemoria( UserEquipParam latest_memoria_data ){
			
			FindIndexAndModify( latest_memoria_data, 
				(List<UserEquipParam> memoria_list, int index) =>
					{
						memoria_list[index] = latest_memoria_data;
					}
			);
		}

		/// <summary>
		/// The match uses old_memoria's instance_id, so new_memoria may carry a different id and
		/// still takes over the same slot.
		/// </summary>
		public void ReplaceUsersMemoria(UserEquipParam old_memoria, UserEquipParam new_memoria){

			FindIndexAndModify( old_memoria,
				(List<UserEquipParam> memoria_list, int index) =>
					{
						memoria_list[index] = new_memoria;
					}
			);
		}

		public void RemoveUsersMemoria( UserEquipParam removed_memoria ){

			FindIndexAndModify( removed_memoria,
				(List<UserEquipParam> memoria_list, int index) =>{
						memoria_list.RemoveAt(index);
					}
			);
		}

		/// <summary>
		/// Only a Costume kind selects costume_list; every other kind goes to weapon_list. For
		/// example, a weapon-kind memoria with instance_id 42 is searched in weapon_list, and if it
		/// sits at index 3 the action runs with (weapon_list, 3). The action is invoked only on a
		/// match, so it never receives -1.
		/// </summary>
		void FindIndexAndModify (UserEquipParam find_memoria, Action<List<UserEquipParam>,int> list_modification)
		{
			bool is_costume = find_memoria.kind_==MemoriaKind.Costume;

			UserParam user_ = GameSystem.instance.data_system.user_param;

			List<UserEquipParam> relavent_memoria_list = ( is_costume ? user_.costume_list : user_.weapon_list );

			int find_index = relavent_memoria_list.FindIndex (
				                 (UserEquipParam users_memoria) => {
					return users_memoria.instance_id == find_memoria.instance_id;
				}
			);

			if (find_index >= 0) {
				list_modification (relavent_memoria_list, find_index);
			} else {
				Debug.LogError ("Old memoria does not exist. latest instance id = " + find_memoria.instance_id);
			}
		}

		public void AddUsersMemoria( UserEquipParam earned_memoria ){

			// Same list choice as FindIndexAndModify; the entry is appended with no check for an
			// existing instance_id.
			bool is_costume = earned_memoria.kind_ ==  MemoriaKind.Costume;

			UserParam user_ = GameSystem.instance.data_system.user_param;

			List<UserEquipParam> target_list = is_costume ? user_.costume_list : user_.weapon_list;

			target_list.Add (earned_memoria);
		}
	}

	public class SetMainMemoriaAPI : MenuAPIBase<setMainResponse,setMainAPI>
	{
		public void Request(UserEquipParam next_main_equip)
		{
			Initialize();

			LogOnRequest( "instance_id : " + next_main_equip.instance_id );

			int relative_equip_list_kind = Utility.GetDictionaryKind(next_main_equip.id);

			target_equip_ = next_main_equip;

			API_.Request( 
				session_id, 
				next_main_equip.instance_id,
				relative_equip_list_kind
			 );
		}

		protected override void Success(setMainResponse response)
		{
			UserParam user_ = GameSystem.instance.data_system.user_param;

			// The previous main is looked up in the list the target belongs to, so costume and
			// weapon mains are tracked separately.
			List<UserEquipParam> fav_list = (target_equip_.kind_ == MemoriaKind.Costume ? user_.costume_list : user_.weapon_list);

			UserEquipParam pre_main_equip_ = fav_list.Find( (UserEquipParam eq) => eq.is_main );
			// The old flag is cleared first, so if the target was already main it still ends up
			// true.
			pre_main_equip_.is_main = false;
			target_equip_.is_main = true;

			// Flags change before base.Success, so on_end and on_succeeded handlers already see
			// the new main.
			base.Success( response );

		}
		/// <summary>
		/// Set by Request and read in Success; a second Request before the response arrives
		/// replaces it.
		/// </summary>
		UserEquipParam target_equip_;
	}

	public class SkillLevelupAPI : MenuAPIBase<skillLevelResponse,skillLevelAPI>
	{
		public void Request( UserEquipParam base_memoria ){
			Initialize();

			LogOnRequest( "base instance id : " + base_memoria.instance_id, "By Material" );

			int relative_equip_list_kind = Utility.GetDictionaryKind(base_memoria.id);

			// Without a material the call sends 0 as the material id and a level-up count of 1;
			// the overload below sends the material's id with a count of 0.
			API_.Request( session_id, base_memoria.instance_id, 0L /*no material*/, 1/*lvlup_cnt*/, relative_equip_list_kind );
		}

		public void Request( UserEquipParam base_memoria, UserEquipParam material ){
			Initialize();

			LogOnRequest( "base instance id     : " + base_memoria.instance_id,
						  "material instance id : " + material.instance_id );

			int relative_equip_list_kind = Utility.GetDictionaryKind(base_memoria.id);

			API_.Request( session_id, base_memoria.instance_id, material.instance_id, 0/*lvlup_cnt*/ , relative_equip_list_kind);
		}

		protected override void LogResponse(skillLevelResponse response){
			// Builds one multi-line log: the instance id, then one line for each entry of
			// skill_level_list.
			string log = "instance_id: " + response.equip_data.instance_id + "\n";
			foreach (SetSkillLevel SkillLv in response.equip_data.skill_level_list) {
				log += "skill_lv   : " + SkillLv + "\n";
			}
			UnityEngine.Debug.Log (log);
		}
	}

	public class RefreshNewStatusAPI : MenuAPIBase<refreshNewResponse,refreshNewAPI>
	{
		public void Request(){
			Initialize();

			API_.Request( session_id );
		}
	}

	public class DismantleAPI : MenuAPIBase<dismantleResponse,dismantleAPI>
	{
		public void Request(List<int> costume_instance_ids, List<int> weapon_instance_ids ){
			
			// Both id lists become strings through Utility.ToCsvStr before Initialize; the same
			// strings go to the log and to the request.
			var costumes = Utility.ToCsvStr(costume_instance_ids);
			var weapons = Utility.ToCsvStr(weapon_instance_ids);

			Initialize();

			LogOnRequest("costume's instance ids : " + costumes," weapon's instance ids : " + weapons);

			API_.Request( session_id, costumes, weapons );
		}
	}

	public class EvolutionAPI : MenuAPIBase<evolutionResponse,evolutionAPI>
	{
		public void Request(UserEquipParam base_memoria){
			Initialize();

			LogOnRequest("instance id : " + base_memoria.instance_id);

			int relative_equip_list_kind = Utility.GetDictionaryKind(base_memoria.id);

			API_.Request( session_id, base_memoria.instance_id, relative_equip_list_kind );
		}
	}

	public class AwakeAPI : MenuAPIBase<awakeResponse,awakeAPI>
	{
		public void Request(UserEquipParam base_memoria, List<UserEquipParam> materials){

			Initialize();


			int relative_equip_list_kind = Utility.GetDictionaryKind(base_memoria.id);

			// Each material is reduced to its instance_id text before joining, so only ids reach
			// the request.
			string material_ids = Utility.ToCsvStr(materials,(UserEquipParam memoria)=>memoria.instance_id.ToString());

			LogOnRequest("instance id : " + base_memoria.instance_id, "Material = " + material_ids);

			API_.Request( session_id, base_memoria.instance_id, material_ids, relative_equip_list_kind );
		}
	}

	public class SymbolPowerupAPI : MenuAPIBase<symbolPowerUpResponse,symbolPowerUpAPI>
	{
		public void Request(SymbolParam target_symbol, int powerup_times)
		{
			Initialize();

			LogOnRequest( "Symbol Instance id : " + target_symbol.instance_id );

			// The kind is fixed to Symbol rather than derived from the master id as the other
			// calls do.
			int equip_kind = (int)MemoriaKind.Symbol;

			API_.Request( session_id, target_symbol.instance_id, powerup_times, equip_kind);
		}
	}

	public class SetFavoriteAPI : MenuAPIBase<setFavoriteResponse,setFavoriteAPI>
	{
		public void Request(UserEquipParam target_memoria){
			Initialize();

			LogOnRequest("instance id : " + target_memoria.instance_id);

			int relative_equip_list_kind = Utility.GetDictionaryKind(target_memoria.id);

			target_memoria_ = target_memoria;

			API_.Request( session_id, target_memoria.instance_id,relative_equip_list_kind );
		}

		protected override void Success(setFavoriteResponse response)
		{
			// The local is_lock is flipped once for each successful response; the request itself
			// sends only the id and list kind, not a target state.
			target_memoria_.is_lock = !target_memoria_.is_lock;

			base.Success( response );
		}

		UserEquipParam target_memoria_;


	}

}
