using UnityEngine;

namespace WebClient
{
	/// <summary>
	/// What HttpRequestManager calls on the owner of a job once its HTTP exchange ends:
	/// decode the body, wait for the decoding, take the decoded text, then Success, Failure or TimeOut.
	/// </summary>
	public interface HttpReceiveInterface
	{
		void decode(string w_text);

		bool isDecoding();

		void setJsonData();

		void Success(WWW www_);

		void Failure(WWW www_);

		void TimeOut();
	}
}
