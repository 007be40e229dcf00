/*
 * Generic driver for a server call whose reply parses into RES. Request takes the job from an
 * ApiRequestBase, fills in its post data and starts a coroutine on GameSystem. That coroutine
 * waits for encoding to finish, then send encrypts the parameters, queues the job on the API
 * manager and starts it. Replies reach Success, which dispatches on the error's command code to
 * the success handler or to one of the abstract command hooks. Transport failures and timeouts
 * become a synthetic error that is sent to failure_handler.
 */
using System.Collections;
using UnityEngine.Assertions;
using WebClient.API;
using WebClient.Struct;

namespace WebClient
{
	//! 汎用テンプレート変数の名前は RESにする
	//! サーバAPIからデータ取得するための汎用API
	public abstract class APIRequest<RES> where RES : ApiStructBase
	{
		public enum ClientErrorCode
		{
			TimeOut = -1000000,
			Connecting = -2000000,
			Http = -3000000,
		}

		public enum ClientCommand
		{	
			none = 0,
			Retray = 1,			// リトライ
			Cancel = 2,			// キャンセル
			Title = 3,			// タイトルに戻す		強制リスタートも兼ねる
			Maintenance = 4,	// メンテナンス			アプリ強制終了
			Update = 5,			// アップデート			ストアへ飛ばす
			Resource = 6,		// リソース取得
		}

		/// <summary>
		/// Write-only from outside: the private getters let only this class invoke the handlers.
		/// </summary>
		public SuccessHandle success_handler { private get; set; }
		public FailureHandle failure_handler { private get; set; }
		public ErrorHandle error_handler { private get; set; }
		protected HttpJobParam job_param;

		private  string default_error_message_ = "サーバとの通信に失敗しました.";

		public delegate void SuccessHandle (RES in_response) ;
		public delegate void FailureHandle (API.ErrorClass in_error) ;
		public delegate void ErrorHandle (API.ErrorClass in_error) ;

		protected abstract void CommandRestart(API.ErrorClass in_error);
		protected abstract void CommandMaintenance(API.ErrorClass in_error);
		protected abstract void CommandUpdate(API.ErrorClass in_error);
		protected abstract void CommandRetry(API.ErrorClass in_error);
		protected abstract void CommandResource(API.ErrorClass in_error);
		protected abstract void CommandOther(API.ErrorClass in_error);
		///
		///
		protected void Request<T>(T in_request_data) where T: ApiRequestBase
					{
			job_param = in_request_data.GetJobParam;
			job_param.setPostParameter();
			// The send is deferred so that it never runs while job_param still reports IsEncoding.
			GameSystem.instance.StartCoroutine(StartRequestParamEncode());
        }

		protected void send()
		{
			job_param.SetEncryptRequestParam();
			GameSystem.instance.api_manager.AddOrder(job_param);
			GameSystem.instance.api_manager.begin(); 
        }

		//!
		//! API応答成功コールバック
		//!
		protected void Success(RES in_response,  API.ErrorClass in_error)
		{
			// Command 0 means success. For example, 2 (Cancel) goes to failure_handler without a
			// retry, and any value outside 0 to 6 reaches CommandOther.
			int command = in_error.command;
			switch (command)
			{
			case (int)ClientCommand.none:
				_CommandSuccess(in_response);
				break;				
			case (int)ClientCommand.Retray:
				CommandRetry(in_error);
				break;
			case (int)ClientCommand.Cancel:
				//API固有エラー
				//リトライせずに失敗を返す
				_CommandFailure(in_error);
				break;		
			case (int)ClientCommand.Title:
				CommandRestart(in_error);
				break;		
			case (int)ClientCommand.Maintenance:
				//メンテナンス(必ずアプリ再起動）
				CommandMaintenance(in_error);
				break;				
			case (int)ClientCommand.Update:
				//アプリケーションアップデート（ストアへ飛ばす）
				CommandUpdate(in_error);
				break;				
			case (int)ClientCommand.Resource:
				//リソース取得
				CommandResource(in_error);
				break;				
			default:
				CommandOther(in_error);
				break;
			}
		}

		///
		///	通信終了・失敗系コールバック
		///
		protected  void Failure(HttpJobParam in_job_param)
		{
			UnityEngine.Debug.LogWarning("APIRequest.Failure().");
			API.ErrorClass error = new API.ErrorClass();
			// Convert.ToString on an enum gives its name, so code becomes "Http" rather than the
			// number -3000000.
			error.code = System.Convert.ToString(ClientErrorCode.Http);
			// Every transport failure is labelled with the Title command and the default message.
			error.command = (int)ClientCommand.Title;
			error.message = default_error_message_;
			failure_handler(error);
		}

		///
		///	通信終了・失敗系コールバック
		///
		protected  void TimeOut(HttpJobParam in_job_param)
		{
			UnityEngine.Debug.LogWarning("APIRequest.TimeOut().");
			// Timeouts take exactly the Failure path, so the handlers cannot tell the two apart.
			Failure(in_job_param);
		}

		private  void _CommandSuccess(RES in_response)
		{
			if (success_handler != null) {
				success_handler (in_response);
			} else {
				UnityEngine.Debug.LogWarning("success_handler_ == null.");
			}
		}

		private void _CommandFailure(API.ErrorClass in_error)
		{
			if (failure_handler != null) {
				failure_handler (in_error);
			} else {
				UnityEngine.Debug.LogWarning("failure_handler_ == null.");
			}
		}

		private void _CommandError(API.ErrorClass in_error)
		{
			if (error_handler != null) {
				error_handler (in_error);
			} else {
				UnityEngine.Debug.LogWarning("error_handler_ == null.");
			}
		}

		//! エンコード待ち
		private IEnumerator StartRequestParamEncode ()
		{
			//! 処理待ち
			while (job_param.IsEncoding) {
				// Polled once per frame; if IsEncoding never clears, send never runs.
				yield return null;
			}

			send ();
		}
	}

}//namespace End;
