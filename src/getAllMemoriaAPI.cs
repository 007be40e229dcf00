/*
 * Wraps the debug getAllMemoriaAPI call without MenuAPIBase. Init attaches the handlers and resets
 * the flags, Request sends session_id and friend_id, and either handler sets is_end, with Failure
 * also setting is_error.
 */
using WebClient.API.debug;
using UnityEngine;

public class getAllMemoriaAPI
{
	private string session_id_ = string.Empty;
	public string session_id { get { return this.session_id_; } set { this.session_id_ = value; } }

	private string friend_id_ = string.Empty;
	public string friend_id { get { return this.friend_id_; } set { this.friend_id_ = value; } }

	private bool is_end_ = false;
	public bool is_end { get { return this.is_end_; } }

	////////////エラー
	private bool is_error_ = false;
	public bool is_error { get { return this.is_error_; } }

	WebClient.API.debug.getAllMemoriaAPI API_ = new WebClient.API.debug.getAllMemoriaAPI();

	public void Init()
	{
		// Init must run before Request so the handlers are attached, and calling it again clears
		// is_end and is_error for a new request.
		this.API_.success_handler = this.Success;
		this.API_.failure_handler = this.Failure;
		this.is_end_ = false;
		this.is_error_ = false;
	}

	public void Request()
	{
		API_.Request(session_id_, friend_id_);
	}

	public void Success(WebClient.API.debug.getAllMemoriaResponse res)
	{
		if (res.result == 0)
		{
			Debug.Log("データにエラーがありそうです");
		}

		this.is_end_ = true;
	}

	public void Failure(WebClient.API.ErrorClass in_error)
	{
		Debug.Log("API Error code = " + in_error.code + " / msg = " + in_error.message);
		is_error_ = true;
		is_end_ = true;
	}
}
