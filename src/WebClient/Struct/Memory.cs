namespace WebClient.Struct
{
	/// <summary>A memoria record (nothing reads its fields).</summary>
	public class Memory : ApiStructBase
	{
	}
}
