namespace WebClient.Struct
{
	/// <summary>A room list (nothing reads its fields).</summary>
	public class RoomList : ApiStructBase
	{
	}
}
