/*
 * Wraps the debug openAllMissionAPI call without MenuAPIBase. Init attaches the handlers and
 * resets both flags, Request sends session_id and shard_id, and Success or Failure sets is_end.
 */
using WebClient.API.debug;
using UnityEngine;

public class openAllMissionAPI
{
	private string session_id_ = string.Empty;
	public string session_id { get { return this.session_id_; } set { this.session_id_ = value; } }

	private int shard_id_;
	public int shard_id { get { return this.shard_id_; } set { this.shard_id_ = value; } }

	private bool is_end_ = false;
	public bool is_end { get { return this.is_end_; } }

	////////////エラー
	private bool is_error_ = false;
	public bool is_error { get { return this.is_error_; } }

	WebClient.API.debug.openAllMissionAPI API_ = new WebClient.API.debug.openAllMissionAPI();

	public void Init()
	{
		this.API_.success_handler = this.Success;
		this.API_.failure_handler = this.Failure;
		this.is_end_ = false;
		this.is_error_ = false;
	}

	public void Request()
	{
		API_.Request(session_id_, shard_id_);
	}

	public void Success(WebClient.API.debug.openAllMissionResponse res)
	{
		this.is_end_ = true;
	}

	/// <summary>
	/// Failure logs the error code and message and also sets is_error, so is_end alone does not
	/// mean the call succeeded.
	/// </summary>
	public void Failure(WebClient.API.ErrorClass in_error)
	{
		Debug.Log("API Error code = " + in_error.code + " / msg = " + in_error.message);
		is_error_ = true;
		is_end_ = true;
	}
}
