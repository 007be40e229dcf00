namespace WebClient.Struct
{
	/// <summary>A material memoria an awakening needs (master id and rack).</summary>
	public class DicAwakeMaterialData : ApiStructBase
	{
		public int master_id;
		public int ruck;
	}
}
