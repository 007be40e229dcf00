using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>One speed run area: its floors, enemies and cost.</summary>
	public class AreaData : ApiStructBase
	{
		public int area_id;
		public string name;
		public int status;
		public int max_floor;
		public int stamina;
		public List<FloorInfo> floor_list;
		public List<EnemyInfo> enemy_list;
	}
}
