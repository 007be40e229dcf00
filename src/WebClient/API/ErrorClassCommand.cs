namespace WebClient.API
{
	public partial class ErrorClass
	{
		/// <summary>
		/// The command field of an error: what the client does next. The values are those of
		/// APIRequest.ClientCommand, which the server sends.
		/// </summary>
		public enum Command
		{
			NONE = 0,
			/// <summary>A failed exchange that may be sent again (the menu offers a retry).</summary>
			RELOAD = 1,
			/// <summary>An error of this API: fail without retry.</summary>
			CANCEL = 2,
			/// <summary>Back to the title.</summary>
			TITLE = 3,
			MAINTENANCE = 4,
			UPDATE = 5,
			RESOURCE = 6,
		}
	}
}
