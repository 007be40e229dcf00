using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>What awakening a memoria costs and what it becomes.</summary>
	public class DicAwakeCost : ApiStructBase
	{
		public int memoria_id;
		public int after_memoria_id;
		public List<DicAwakeMaterialData> material_datas;
	}
}
