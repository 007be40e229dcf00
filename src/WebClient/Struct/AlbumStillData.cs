namespace WebClient.Struct
{
	/// <summary>One still of the album list.</summary>
	public class AlbumStillData : ApiStructBase
	{
		public int id;
		public int type;
		public string play_target;
		public int is_new;
		public string text;
		public int next_open;
	}
}
