namespace WebClient
{
	/// <summary>
	/// Called when a request could not be carried out (HTTP error after every retry).
	/// </summary>
	public delegate void DelegateFailure(HttpJobParam in_job_param);
}
