namespace WebClient.Struct
{
	/// <summary>A pose opened for a character.</summary>
	public class CharacterPauseData : ApiStructBase
	{
		public int pause_id;
	}
}
