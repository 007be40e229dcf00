namespace WebClient.Struct
{
	/// <summary>A room record (nothing reads its fields).</summary>
	public class RoomData : ApiStructBase
	{
	}
}
