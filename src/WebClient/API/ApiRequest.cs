using System;
using System.Reflection;
using UnityEngine;
using WebClient.Struct;

namespace WebClient.API
{
	/// <summary>Answer of a request: the parsed response and the error part of the envelope.</summary>
	public delegate void DelegateSuccess<TRes>(TRes in_response, ErrorClass in_error);

	/// <summary>
	/// One server call: posts the public fields of a TReq (in declaration order, after the common
	/// parameters of ApiRequestBase) to the API's Path, then parses the decoded "response" text of
	/// the envelope into a TRes. An answer that cannot be parsed counts as a failure.
	/// </summary>
	public abstract class ApiRequest<TReq, TRes> : ApiRequestBase where TRes : ApiStructBase, new()
	{
		private TReq request_;
		private TRes response_;

		public DelegateSuccess<TRes> m_success;

		protected ApiRequest(TReq in_request, DelegateSuccess<TRes> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_failure, in_time_out)
		{
			request_ = in_request;
			m_success = in_success;
			if (in_request != null) {
				foreach (FieldInfo field in typeof(TReq).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					param.addPostParam(field.Name, field.GetValue(in_request));
				}
			}
		}

		/// <summary>The POST parameters of this call.</summary>
		public TReq request { get { return request_; } }

		/// <summary>The parsed response, once answered.</summary>
		public TRes response { get { return response_; } }

		public override ApiStructBase GetResponse()
		{
			return response_;
		}

		public override void Success(WWW www_)
		{
			try {
				base.Success(www_);
				if (error == null) {
					// An envelope without an error part is a plain success.
					error = new ErrorClass();
					error.code = "0";
					error.command = (int)ErrorClass.Command.NONE;
					error.message = string.Empty;
				}
				response_ = string.IsNullOrEmpty(json) ? new TRes() : ParseResponse<TRes>(json);
			} catch (Exception e) {
				Debug.LogWarning(GetType().Name + ": the answer could not be read: " + e.Message);
				Failure(www_);
				return;
			}
			if (m_success != null) {
				m_success(response_, error);
			}
		}
	}
}
