namespace WebClient.Struct
{
	/// <summary>Login bonus information (nothing reads its fields).</summary>
	public class LoginbonusInfo : ApiStructBase
	{
	}
}
