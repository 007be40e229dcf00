namespace WebClient
{
	/// <summary>
	/// <para>通信設定</para>
	/// </summary>
	public class WebConfig
	{
		/// <summary>
		/// <para>サーバパス</para>
		/// </summary>
		private static string m_server_path = "http://game-server.example/";

		/// <summary>
		/// <para>サーバパス</para>
		/// </summary>
		public static string SERVER_PATH
		{
			get
			{
				// A static setting shared by every caller; changing it affects all later requests.
				return m_server_path;
			}
			set
			{
				m_server_path = value;
			}
		}
	}
}
