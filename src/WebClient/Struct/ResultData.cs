namespace WebClient.Struct
{
	/// <summary>A result record (nothing reads its fields).</summary>
	public class ResultData : ApiStructBase
	{
	}
}
