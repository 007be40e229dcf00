namespace WebClient.Struct
{
	/// <summary>Master row of an accessory: the places it covers (1 = covered).</summary>
	public class DicAccesary : ApiStructBase
	{
		public int accesary_id;
		public int hat;
		public int hair;
		public int face;
		public int mouth;
		public int back;
		public int hip;
		public int wrist;
		public int hair_style;
		public int equip_place;
	}
}
