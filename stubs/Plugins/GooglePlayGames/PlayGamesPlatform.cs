// Stands in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): one local player, who signs in at once.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	/// <summary>The Play Games platform: Authenticate signs the local player in and reports success.</summary>
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance_;

		bool authenticated_;

		public static bool DebugLogEnabled { get; set; }

		/// <summary>Makes the platform the active one and returns it (the same object every time).</summary>
		public static PlayGamesPlatform Activate()
		{
			if (instance_ == null) {
				instance_ = new PlayGamesPlatform();
			}
			return instance_;
		}

		/// <summary>Signs the local player in and calls back with true.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated_ = true;
			if (callback != null) {
				callback(true);
			}
		}

		/// <summary>"Authenticated" while signed in, else "Unauthenticated".</summary>
		public string GetAuthState()
		{
			return authenticated_ ? AuthState.Authenticated : AuthState.Unauthenticated;
		}

		/// <summary>The status of the last sign-in: "SUCCESS" once signed in, else "NOT_SIGNED_IN" (never a timeout here).</summary>
		public string GetAuthStatus()
		{
			return authenticated_ ? AuthState.StatusSuccess : AuthState.StatusNotSignedIn;
		}

		public void SignOut()
		{
			authenticated_ = false;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>The words PlayGamesPlatform reports its sign-in state and status with.</summary>
	public static class AuthState
	{
		public const string Authenticated = "Authenticated";
		public const string Unauthenticated = "Unauthenticated";
		public const string StatusSuccess = "SUCCESS";
		public const string StatusNotSignedIn = "NOT_SIGNED_IN";
	}
}
