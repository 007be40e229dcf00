namespace WebClient.Enum
{
	/// <summary>
	/// Release status codes the server sends for missions (ReleaseStatus.status) and speed run areas
	/// (AreaData.status). Constants rather than an enum, so the int fields switch on them directly.
	/// </summary>
	public static class ReleaseType
	{
		/// <summary>Cleared.</summary>
		public const int CLEAR = 0;
		/// <summary>Not released yet (locked).</summary>
		public const int NONE = 1;
		/// <summary>Released and not played yet.</summary>
		public const int NEW = 2;
		/// <summary>Cleared with every goal (the top grade).</summary>
		public const int COMPLETE = 3;
	}
}
