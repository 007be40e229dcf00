namespace WebClient.Struct
{
	/// <summary>
	/// A notice of the home screen's black board, as the user data carries it.
	/// </summary>
	public class BlackBoardInfo : ApiStructBase
	{
	}
}
