using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WebClient
{
	/// <summary>
	/// Sends the queued HTTP jobs one after another through WWW. Each job gets its time-out and its
	/// retries; its receiver then decodes the answer and gets Success, Failure or TimeOut. When the
	/// queue runs dry the jobs finished in this run are handed to the completion callback.
	/// </summary>
	public class HttpRequestManager : MonoBehaviour
	{
		public delegate void CompleteFunc(Queue<HttpJobParam> in_complete_list);

		/// <summary>Seconds waited before a failed or timed-out job is sent again.</summary>
		public const float RETRY_INTERVAL = 1.0f;

		private Queue<HttpJobParam> job_queue_ = new Queue<HttpJobParam>();
		private Queue<HttpJobParam> complete_queue_ = new Queue<HttpJobParam>();
		private CompleteFunc complete_func_ = null;

		private bool is_running_ = false;
		private HttpJobParam current_job_ = null;
		private WWW current_www_ = null;
		// Raised by DisConnection; a running loop that sees a newer value stops at once.
		private int generation_ = 0;

		/// <summary>The job being sent now, or null.</summary>
		public HttpJobParam current_job { get { return current_job_; } }

		public void setCompleteFunc(CompleteFunc in_func)
		{
			complete_func_ = in_func;
		}

		/// <summary>Queues a job; Begin sends it.</summary>
		public void JobOrder(HttpJobParam in_param)
		{
			if (in_param == null) {
				return;
			}
			job_queue_.Enqueue(in_param);
		}

		/// <summary>Starts sending the queued jobs, unless a run is already going.</summary>
		public void Begin()
		{
			if (is_running_) {
				return;
			}
			if (job_queue_.Count == 0) {
				return;
			}
			is_running_ = true;
			StartCoroutine(RunJobs(generation_));
		}

		/// <summary>True while a job is queued or being sent.</summary>
		public bool IsConnect()
		{
			return is_running_ || job_queue_.Count > 0;
		}

		/// <summary>
		/// Drops every queued job and abandons the one being sent; no receiver hears of them.
		/// </summary>
		public void DisConnection()
		{
			generation_++;
			job_queue_.Clear();
			complete_queue_.Clear();
			if (current_www_ != null) {
				current_www_.Dispose();
				current_www_ = null;
			}
			current_job_ = null;
			is_running_ = false;
		}

		private IEnumerator RunJobs(int in_generation)
		{
			while (generation_ == in_generation && job_queue_.Count > 0) {
				HttpJobParam job = job_queue_.Dequeue();
				current_job_ = job;

				// Jobs queued straight from APIManager.AddOrder may not be encrypted yet.
				if (!job.IsReady) {
					if (!job.IsEncodeStarted) {
						job.setPostParameter();
					}
					while (job.IsEncoding) {
						yield return null;
						if (generation_ != in_generation) yield break;
					}
					job.SetEncryptRequestParam();
				}

				job.retry_count = 0;
				bool is_finished = false;
				while (!is_finished) {
					WWW www = new WWW(job.url, job.form);
					current_www_ = www;

					float elapsed = 0f;
					bool is_timeout = false;
					// An answer comes on a later frame at the earliest, as a real request's does: callers
					// set their handlers (end_api_...) after Request returns.
					yield return null;
					if (generation_ != in_generation) yield break;
					while (!www.isDone) {
						if (elapsed * 1000f >= job.timeout) {
							is_timeout = true;
							break;
						}
						yield return null;
						if (generation_ != in_generation) yield break;
						elapsed += Time.unscaledDeltaTime;
					}

					if (is_timeout || !string.IsNullOrEmpty(www.error)) {
						if (is_timeout) {
							Debug.LogWarning("HttpRequestManager: time-out " + job.url);
						} else {
							Debug.LogWarning("HttpRequestManager: " + www.error + " " + job.url);
						}
						if (job.retry_count < job.retry) {
							job.retry_count++;
							www.Dispose();
							current_www_ = null;
							float wait = 0f;
							while (wait < RETRY_INTERVAL) {
								yield return null;
								if (generation_ != in_generation) yield break;
								wait += Time.unscaledDeltaTime;
							}
							continue;
						}
						current_www_ = null;
						if (is_timeout) {
							Notify(() => job.receiver.TimeOut());
						} else {
							Notify(() => job.receiver.Failure(www));
						}
						www.Dispose();
						is_finished = true;
						break;
					}

					// Answer received: decode it, then hand it over.
					bool decode_started = Notify(() => job.receiver.decode(www.text));
					if (!decode_started) {
						Notify(() => job.receiver.Failure(www));
					} else {
						while (job.receiver.isDecoding()) {
							yield return null;
							if (generation_ != in_generation) yield break;
						}
						if (Notify(() => job.receiver.setJsonData())) {
							Notify(() => job.receiver.Success(www));
						} else {
							Notify(() => job.receiver.Failure(www));
						}
					}
					current_www_ = null;
					www.Dispose();
					is_finished = true;
				}

				if (generation_ != in_generation) yield break;
				complete_queue_.Enqueue(job);
				current_job_ = null;
			}

			if (generation_ != in_generation) yield break;
			is_running_ = false;
			if (complete_func_ != null) {
				Queue<HttpJobParam> complete = complete_queue_;
				complete_queue_ = new Queue<HttpJobParam>();
				complete_func_(complete);
			} else {
				complete_queue_.Clear();
			}
		}

		// Runs one receiver step; an exception there is logged and must not stop the queue.
		private static bool Notify(Action in_action)
		{
			try {
				in_action();
				return true;
			} catch (Exception e) {
				Debug.LogException(e);
				return false;
			}
		}
	}
}
