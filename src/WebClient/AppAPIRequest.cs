using System;
using UnityEngine;
using WebClient.API;
using WebClient.Struct;

namespace WebClient
{
	/// <summary>
	/// Base of every API request the game makes (WebClient.API.&lt;group&gt;.&lt;name&gt;API). It answers
	/// the server's error commands: a retry goes to the failure handler as RELOAD (the menu offers to
	/// send again, see RetryCommunication); title, maintenance and resource show the server's
	/// message and then return to the title; update shows it and then sends the user to the
	/// store; any other command fails the call.
	/// </summary>
	public abstract class AppAPIRequest<RES> : APIRequest<RES> where RES : ApiStructBase
	{
		/// <summary>The store's page of an app, followed by the app's identifier.</summary>
		private const string STORE_URL = "https://play.google.com/store/apps/details?id=";

		private SuccessHandle success_handler_;
		private FailureHandle failure_handler_;

		/// <summary>Readable as well as settable, so that handlers can be added with +=.</summary>
		public new SuccessHandle success_handler
		{
			get { return success_handler_; }
			set { success_handler_ = value; base.success_handler = value; }
		}

		/// <summary>Readable as well as settable, so that handlers can be added with +=.</summary>
		public new FailureHandle failure_handler
		{
			get { return failure_handler_; }
			set { failure_handler_ = value; base.failure_handler = value; }
		}

		/// <summary>How to return to the title; when unset the Opening scene is loaded directly.</summary>
		public Action go_title_delegate { get; set; }

		/// <summary>True once a request was made, so RetryCommunication has something to send.</summary>
		public bool is_requested { get { return job_param != null; } }

		/// <summary>
		/// Sends the last request again (the same parameters and one-time code, so the server can
		/// tell a repeat).
		/// </summary>
		public void RetryCommunication()
		{
			if (job_param == null) {
				Debug.LogWarning(GetType().Name + ".RetryCommunication: nothing was requested.");
				return;
			}
			job_param.retry_count = 0;
			send();
		}

		/// <summary>Encrypts the parameters of a call and sends it.</summary>
		protected void Send<T>(T in_request) where T : ApiRequestBase
		{
			Request(in_request);
		}

		protected override void CommandRetry(ErrorClass in_error)
		{
			in_error.command = (int)ErrorClass.Command.RELOAD;
			if (failure_handler_ != null) {
				failure_handler_(in_error);
			} else {
				RetryCommunication();
			}
		}

		protected override void CommandRestart(ErrorClass in_error)
		{
			ShowMessageThenTitle(in_error);
		}

		/// <summary>Maintenance: the app cannot go on, so after the message it restarts from the title.</summary>
		protected override void CommandMaintenance(ErrorClass in_error)
		{
			ShowMessageThenTitle(in_error);
		}

		/// <summary>A newer app is needed: after the message the store's page of the app opens, and
		/// the game goes no further.</summary>
		protected override void CommandUpdate(ErrorClass in_error)
		{
			ShowMessage(in_error, () => Application.OpenURL(STORE_URL + Application.identifier));
		}

		/// <summary>Resources must be fetched again: the title does the download.</summary>
		protected override void CommandResource(ErrorClass in_error)
		{
			ShowMessageThenTitle(in_error);
		}

		protected override void CommandOther(ErrorClass in_error)
		{
			if (failure_handler_ != null) {
				failure_handler_(in_error);
			} else {
				Debug.LogWarning(GetType().Name + ": error " + in_error.code + " " + in_error.message);
			}
		}

		private void ShowMessageThenTitle(ErrorClass in_error)
		{
			ShowMessage(in_error, GoTitle);
		}

		private void ShowMessage(ErrorClass in_error, WindowCallBack in_then)
		{
			Debug.LogWarning(GetType().Name + ": error " + in_error.code + " command " + in_error.command + " " + in_error.message);
			PopupSystem popup_system = GameSystem.instance.popup_system;
			PopupParam param = new PopupParam();
			param.popup_mode_ = PopupMode.Normal;
			param.header_fixed_text_ = " ";
			param.popup_fixed_text_ = in_error.message;
			param.ok_call_back_ = popup_system.Close;
			param.end_animation_call_back_ = in_then;
			popup_system.param_ = param;
			popup_system.OpenWindow();
		}

		private void GoTitle()
		{
			if (go_title_delegate != null) {
				go_title_delegate();
				return;
			}
			GameSystem game_system = GameSystem.instance;
			game_system.connecting_ctrl.stop();
			game_system.scene_ctrl.setSceneFade("Opening", null, true);
		}
	}
}
