namespace WebClient.Struct
{
	/// <summary>An incantation list entry (nothing reads its fields).</summary>
	public class PlayIncantationList : ApiStructBase
	{
	}
}
