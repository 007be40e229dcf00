namespace WebClient
{
	/// <summary>
	/// Parameters of the web layer held by APIManager; it carries no values of its own yet.
	/// </summary>
	public class WebParameter
	{
	}
}
