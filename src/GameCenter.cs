/*
 * Wraps Unity's Social API for sign-in, showing the leaderboard and posting scores. The results of
 * the asynchronous calls are only logged, so callers get no success flag back.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using tm;
using tm.Extensions;

public class GameCenter
{
	public void Authenticate()
	{
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	private void ProcessAuthentication (bool success) {
		if (success)
		{
			string str = "Authenticated Success!!";
			Debug.Log( str.Red() );
		}
		else
		{
			string str = "Authenticated Failed!!";
			Debug.Log( str.Red() );
		}
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	public void ReportScore( long score )
	{
		string id = "score";

		string str = "ReportScore:" + score;
		Debug.Log( str.Red() );

		// Scores always go to the board with id "score". The callback runs later and only logs the
		// outcome.
		Social.ReportScore( score, id, (bool success) => {

			string result = !success ? "ReportScore Failed!!" : "ReportScore Succsess!!";
			Debug.Log( result.Red() );
		});
	}
}
