/*
 * Holds one ability master row. invocation_list and effect_list hold nested rows, while
 * target_list holds plain ints.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>Master row of an ability.</summary>
	public class DicAbility : ApiStructBase
	{
		public int ability_id;
		public string icon_type;
		public int place;
		public List<DicAbilityInvocationData> invocation_list;
		public int target_cond;
		public List<int> target_list;
		public List<DicAbilityEffectData> effect_list;
		public int skill_growth_id;
	}
}
