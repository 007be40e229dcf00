namespace WebClient.Struct
{
	/// <summary>A home event scenario.</summary>
	public class DemoData : ApiStructBase
	{
		public int demo_id;
		public string adv_name;
	}
}
