using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace WebClient
{
	/// <summary>
	/// One HTTP job: the URL, the POST parameters, their encrypted form, the receiver of the answer,
	/// and the retry count and time-out that HttpRequestManager applies.
	/// On the wire the parameters travel as one form field, POST_KEY, holding the JSON object of
	/// all parameters encrypted by Encryption.Encode (AES-128-CBC with the public key).
	/// </summary>
	public class HttpJobParam
	{
		/// <summary>Name of the form field that carries the encrypted parameters.</summary>
		public const string POST_KEY = "param";

		private string url_;
		private HttpReceiveInterface receiver_;
		private int retry_;
		private int timeout_;
		private int retry_count_ = 0;

		// Keeps the order in which the parameters were added, so the JSON text is the same each run.
		private List<string> post_keys_ = new List<string>();
		private Dictionary<string, object> post_params_ = new Dictionary<string, object>();

		private Encryption encryption_ = null;
		private string post_json_ = string.Empty;
		private string encrypted_param_ = null;
		private WWWForm form_ = null;

		/// <param name="in_url">Full URL: WebConfig.SERVER_PATH and the API path.</param>
		/// <param name="in_receiver">Gets the answer (the request object).</param>
		/// <param name="in_retry">How many times a failed or timed-out exchange is sent again.</param>
		/// <param name="in_timeout">Time-out of one exchange in milliseconds.</param>
		public HttpJobParam(string in_url, HttpReceiveInterface in_receiver, int in_retry, int in_timeout)
		{
			url_ = in_url;
			receiver_ = in_receiver;
			retry_ = in_retry;
			timeout_ = in_timeout;
		}

		public string url { get { return url_; } }

		public HttpReceiveInterface receiver { get { return receiver_; } }

		/// <summary>Retries allowed after the first attempt.</summary>
		public int retry { get { return retry_; } }

		/// <summary>Time-out of one attempt in milliseconds.</summary>
		public int timeout { get { return timeout_; } }

		/// <summary>Retries used so far in the current run of this job.</summary>
		public int retry_count
		{
			get { return retry_count_; }
			set { retry_count_ = value; }
		}

		/// <summary>The JSON text of the parameters, as it was encrypted.</summary>
		public string post_json { get { return post_json_; } }

		/// <summary>The form sent, once SetEncryptRequestParam has run.</summary>
		public WWWForm form { get { return form_; } }

		/// <summary>True while the parameters are being encrypted.</summary>
		public bool IsEncoding
		{
			get { return encryption_ != null && encryption_.is_encoding; }
		}

		/// <summary>True once the parameters were encrypted and put into the form.</summary>
		public bool IsReady
		{
			get { return form_ != null; }
		}

		/// <summary>True once setPostParameter has started the encryption.</summary>
		public bool IsEncodeStarted
		{
			get { return encryption_ != null; }
		}

		/// <summary>Adds or replaces a POST parameter. Values are written to JSON by LitJson.</summary>
		public void addPostParam(string in_key, object in_value)
		{
			if (!post_params_.ContainsKey(in_key)) {
				post_keys_.Add(in_key);
			}
			post_params_[in_key] = in_value;
			// A changed parameter needs a new encryption.
			encryption_ = null;
			encrypted_param_ = null;
			form_ = null;
		}

		public object getPostParam(string in_key)
		{
			object value;
			return post_params_.TryGetValue(in_key, out value) ? value : null;
		}

		/// <summary>
		/// Writes the parameters as one JSON object and starts encrypting it; IsEncoding stays true
		/// until the encrypted text is ready.
		/// </summary>
		public void setPostParameter()
		{
			LitJson.JsonData json = new LitJson.JsonData();
			json.SetJsonType(LitJson.JsonType.Object);
			foreach (string key in post_keys_) {
				json[key] = ToJsonData(post_params_[key]);
			}
			post_json_ = json.ToJson();

			encrypted_param_ = null;
			form_ = null;
			encryption_ = new Encryption();
			encryption_.Encode(post_json_);
		}

		/// <summary>
		/// Puts the encrypted parameters into the form that is posted. Call after IsEncoding went false.
		/// </summary>
		public void SetEncryptRequestParam()
		{
			if (encryption_ == null) {
				setPostParameter();
			}
			if (encrypted_param_ == null) {
				encrypted_param_ = encryption_.result_text;
			}
			form_ = new WWWForm();
			form_.AddField(POST_KEY, encrypted_param_);
		}

		private static LitJson.JsonData ToJsonData(object in_value)
		{
			if (in_value == null) {
				return null;
			}
			if (in_value is LitJson.JsonData) {
				return (LitJson.JsonData)in_value;
			}
			if (in_value is string) return new LitJson.JsonData((string)in_value);
			if (in_value is bool) return new LitJson.JsonData((bool)in_value);
			if (in_value is int) return new LitJson.JsonData((int)in_value);
			if (in_value is long) return new LitJson.JsonData((long)in_value);
			if (in_value is float) return new LitJson.JsonData((double)(float)in_value);
			if (in_value is double) return new LitJson.JsonData((double)in_value);
			if (in_value is System.Enum) return new LitJson.JsonData(System.Convert.ToInt32(in_value));
			// Goes through the mapper so that lists, arrays and plain objects become JSON too.
			return JsonMapper.ToObject(JsonMapper.ToJson(in_value));
		}
	}
}
