namespace WebClient.Struct
{
	/// <summary>A formation entry (nothing reads its fields).</summary>
	public class FormationList : ApiStructBase
	{
	}
}
