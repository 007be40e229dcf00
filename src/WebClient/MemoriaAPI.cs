/*
 * Response shapes for the regular and tutorial power-up calls; both expose their fields through
 * IPowerupResponse.
 */
using System.Collections.Generic;

using WebClient.Struct;

namespace WebClient
{
	namespace API
	{
		namespace memoria
		{

				public class powerupResponse : ApiStructBase, MemoriaAPI.IPowerupResponse
				{
					/// <summary>
					/// Returns a new copy of item_info on each access, so changes to the returned
					/// list leave the response untouched.
					/// </summary>
					public List<DicEvolutionCost> remained_items {get{return new List<DicEvolutionCost>(item_info);}}

					public EquipData equip_result {get{return equip_data;}}

					public List<DicEvolutionCost>	item_info;

					public EquipData				equip_data;

					public List<string>				bonus_message;
				}
		}

		namespace tutorial
		{

				public class powerupResponse : ApiStructBase, MemoriaAPI.IPowerupResponse
				{
					public List<DicEvolutionCost> remained_items {get{return new List<DicEvolutionCost>(item_info);}}

					public EquipData equip_result {get{return equip_data;}}

					public List<DicEvolutionCost>	item_info;

					public EquipData				equip_data;
					public int 						result;
				}
		}
	}
}
