namespace WebClient.Struct
{
	/// <summary>A boost on missions (target mission id, kind and effect).</summary>
	public class BoostData : ApiStructBase
	{
		public int target_id;
		public int type;
		public int effect_value;
	}
}
