/*
 * Base class for every server API request. It builds the HttpJobParam job with the common post
 * fields, holds the key and IV used for the reply cipher, and turns the decrypted reply into a
 * response string and an error. A reply flows through decode, which picks the keys from its prefix
 * and starts Encryption.Decode, then through setJsonData once isDecoding is false, then through
 * Success, which parses the envelope. Failure and TimeOut forward the job to the delegates given
 * at construction.
 */
using UnityEngine;
using System;
using System.IO;
using WebClient.API;
using WebClient.Struct;
using LitJson;
using WebClient;

namespace WebClient.API
{
	public partial class ErrorClass{
		public string code;
		public int command;
		public string message;
	}

	public class GameVersion{
		public string app_version;
		public string u_app_version;
		public string game_version;
	}

	/// <summary>
	/// Envelope of every reply: response stays a raw JSON string for GetResponse to parse, and
	/// error carries the server's command.
	/// </summary>
	public class ApiResponseStruct
	{
		public string response;
		public ErrorClass error;
		public GameVersion game_config;
	}

	public abstract class ApiRequestBase : HttpReceiveInterface

	{
        protected string api_path;
		protected HttpJobParam param; 
        protected ErrorClass error;

		protected int retry = 5;
		protected int timeout = 10000;

		protected Encryption encryption;
        protected string json = string.Empty;

		protected string api_key;
		protected string api_vi;
		protected bool is_encryption = true;
		private string e_json = string.Empty;

		public DelegateFailure m_failure;
        public DelegateTimeOut m_timeout;

		public abstract ApiStructBase GetResponse();

        public ApiRequestBase(DelegateFailure failure, DelegateTimeOut time_out)
        {
			// GetJobParam reads the virtual Path and the retry and timeout fields inside this base
			// constructor. A subclass must supply these through overrides or field initializers,
			// because values set in its own constructor body arrive too late.
			param = GetJobParam;
			// A millisecond timestamp of 17 digits in yyyyMMddHHmmssfff form, so two requests
			// differ if they are made at least a millisecond apart.
			param.addPostParam("one_time_code", DateTime.Now.ToString("yyyyMMddHHmmssfff") );
			int platform_code = 1;
			param.addPostParam("p_platform", platform_code);
			param.addPostParam("p_app_version", GameSystem.instance.app_version);
			EncryptionKey = Encryption.ENCRYPT_KEY;
			EncryptionVI = Encryption.ENCRYPT_VI;
			m_failure = failure;
			m_timeout = time_out;
            encryption = new Encryption ();
        }

		public bool isDecoding()
		{
			return encryption.is_decoding ;
		}

		public void decode(string w_text)
		{
			// Expects at least seven characters. "PUBLIC=" selects the built-in key and "PRIVATE"
			// selects the per-user key from user_param. Without either prefix, the whole text is
			// decoded with the key already set, which is the built-in one unless an earlier decode
			// changed it.
			string prefix = w_text.Substring(0,7) ;
			string textData = w_text.Substring (7) ;
			if (prefix == "PUBLIC=") {
				EncryptionKey = Encryption.ENCRYPT_KEY;
				EncryptionVI  = Encryption.ENCRYPT_VI;
			} else  if (prefix == "PRIVATE") {
				EncryptionKey = GameSystem.instance.data_system.user_param.api_key ;
				EncryptionVI  = GameSystem.instance.data_system.user_param.api_vi ;
			} else {
				textData = w_text ;
			}
			Debug.Log(prefix);
			encryption.Decode ( textData, EncryptionKey, EncryptionVI, IsEncryption  ); 
		}

        public void setJsonData()
        {
			// Only meaningful once isDecoding returns false; before that, result_text is still
			// empty.
			e_json = encryption.result_text;
        }

        public virtual String Path
        {
            get { return api_path; }
        }

		public virtual string EncryptionKey {
			get {
				return api_key;
			}
			set
			{
				api_key = value; 
			}
		}

		public virtual string  EncryptionVI {
			get {
				return api_vi;
			}
			set
			{
				api_vi = value;
			}
		}

		public virtual bool IsEncryption {
			get {
				return is_encryption;
			}
			set
			{
				is_encryption = value;
			}
		}
			
        public HttpJobParam  GetJobParam
        {
            get
            {
				if (param == null) {
					param = new HttpJobParam( WebConfig.SERVER_PATH + Path , this, retry, timeout);
				}
                return param;
            }
        }


        public ErrorClass getErrorInfo()
        {
            return error;
        }
			
		public virtual void Success(WWW www_)
        {
			// Parses e_json, so setJsonData must run before this; error is kept for getErrorInfo.
			ApiResponseStruct data = ParseResponse<ApiResponseStruct>(e_json);
			json = data.response;
			error = data.error;
							
        }

		public virtual void Failure(WWW www_){
			Debug.LogError( "Failure" );
			m_failure (param); 
		}

		public virtual void TimeOut(){
			Debug.LogError( "Timeout" );
			m_timeout (param);
		}

		public T ParseResponse<T>(String json)
		{
			return JsonMapper.ToObject<T>(json);
		}

    }
}
