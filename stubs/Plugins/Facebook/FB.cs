// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): initialises at once; nobody is logged in.
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	/// <summary>The SDK's entry point: Init marks it initialised and reports so; there is no Facebook login here.</summary>
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>Always false: the stand-in has no Facebook account to log in with.</summary>
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) {
				onInitComplete();
			}
		}
	}
}
