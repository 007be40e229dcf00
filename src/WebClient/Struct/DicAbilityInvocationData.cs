namespace WebClient.Struct
{
	/// <summary>A trigger condition of an ability.</summary>
	public class DicAbilityInvocationData : ApiStructBase
	{
		public int cond;
		public int value;
	}
}
