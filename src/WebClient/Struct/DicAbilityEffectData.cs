namespace WebClient.Struct
{
	/// <summary>An effect of an ability.</summary>
	public class DicAbilityEffectData : ApiStructBase
	{
		public int effect_type;
		public int effect_size;
		public int turn;
		public int incidence;
	}
}
