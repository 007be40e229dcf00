namespace WebClient.Struct
{
	/// <summary>One character of the member list.</summary>
	public class CharacterListData : ApiStructBase
	{
		public int master_id;
		public int intimacy;
		public int status;
		public int new_episode_num;
	}
}
