namespace WebClient
{
	/// <summary>
	/// Called when a request got no answer within its time-out, after every retry.
	/// </summary>
	public delegate void DelegateTimeOut(HttpJobParam in_job_param);
}
