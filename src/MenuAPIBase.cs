/*
 * Shared base for menu API calls: it owns one typed request object, routes its success and failure
 * callbacks into response, error_info and events, and handles network errors with popups. A call
 * runs Initialize, which clears the previous outcome and builds a new request wired to Success,
 * NotifyCommunicationEnded, RecieveError and GoTitle; the subclass then sends it. On success the
 * response is stored, then on_end and on_succeeded fire; a RELOAD error opens a retry popup, while
 * any other error shows its message and calls Failure after the popup closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using WebClient;
using WebClient.API;
using WebClient.Struct;
using img = ImageCaching;

using tm.Extensions;

public abstract class MenuAPIBase<TRes,T_API> : I_APICommon,I_APIResponse<TRes>
where TRes : WebClient.Struct.ApiStructBase
where T_API : WebClient.AppAPIRequest<TRes>,new(){


//===============================[Enumurations]===============================


//===============================[Constructor]===============================
	public MenuAPIBase()
	{
		// The constructor wires only success and failure; Initialize rebuilds the request and adds
		// the communication-ended and go-title hooks, so subclasses call it before sending.
		API_ = new T_API();

		API_.success_handler = Success;
		API_.failure_handler = RecieveError;
	}


//===============================[Public Propaties]===============================
	public delegate void NoArgVoidDelegate ();

	public event NoArgVoidDelegate on_end;

	public event WebClient.APIRequest<TRes>.SuccessHandle on_succeeded;

	public event WebClient.APIRequest<TRes>.FailureHandle on_failed;

	public event NoArgVoidDelegate on_retry_canceled;

	protected T_API API_;

	public TRes 		response 	{get;private set;}

	public ApiStructBase uncasted_response{get{return response;}}

	public ErrorClass	error_info	{get;private set;}

	/// <summary>
	/// True once either a response or an error is stored; Initialize resets both to null, so it
	/// turns false again at the start of each call.
	/// </summary>
	public bool			is_end		{get{return (response!=null)||(error_info!=null);}}

	public bool			is_error	{get{return error_info!=null;}}

	public float		recieved_time {get;private set;}


//===============================[Public Methods]===============================
	
	public CustomYieldInstruction WaitForEnd (){
		// Meant to be yielded in a coroutine: it checks every frame until is_end is true. During a
		// RELOAD retry neither value is set, so the wait continues across retries.
		return new WaitUntil (() => is_end);
	}


//===============================[Protected Methdos]===============================


	protected virtual void Initialize(){
		response = null;
		error_info = null;
		recieved_time = 0f;

		API_ = new T_API();
		API_.success_handler = Success;
		// Added with += so the tutorial system is told the call ended after Success has run.
		API_.success_handler += NotifyCommunicationEnded;
		API_.failure_handler = RecieveError;
		API_.go_title_delegate = GoTitle;
	}


	protected void NotifyCommunicationEnded (TRes response)
	{
		// Passes the runtime subclass name, e.g. "PowerupAPI", so the tutorial side can tell which
		// call finished.
		GameSystem.instance.tutorial_system.Call_OnCommunicationEnded(GetType().Name);
	}


	protected virtual void Success(TRes response){

		// The response is stored before on_end fires, so handlers already see is_end true and can
		// read response.
		this.response = response;
		recieved_time = Time.unscaledTime;

		if(on_end != null) on_end();

		if(on_succeeded != null) on_succeeded (response);
	}


	private void RecieveError(ErrorClass in_error){
		
		LogOnError(in_error);

		// RELOAD errors go to the retry popup without calling Failure, so error_info stays null;
		// every other error reaches the caller only after its popup has closed.
		if (in_error.command == (int)ErrorClass.Command.RELOAD) 
			{
			CommunicationFailedReaction();
			}
		else
			{
			OpenErrorReasonPopup(in_error);
			}
	}

	private void OpenErrorReasonPopup(ErrorClass in_error){

		PopupParam param = new PopupParam();

		param.popup_mode_ = PopupMode.Normal;

		param.header_fixed_text_ = " ";

		param.popup_fixed_text_ = in_error.message;

		param.ok_call_back_ = popup_system.Close;

		param.end_animation_call_back_ = ()=>{

			// Failure runs from the end-of-close animation callback, so on_end and on_failed fire
			// only after the user dismisses the message.
			Failure(in_error);
			
		};

		popup_system.param_ = param;

		popup_system.OpenWindow();
	}


	protected virtual void Failure(ErrorClass in_error){

		error_info = in_error;
		recieved_time = Time.unscaledTime;

		if(on_end != null) on_end();

		if(on_failed != null) on_failed (in_error);
	}


	protected virtual void CommunicationFailedReaction(){
		
		PopupParam param = new PopupParam();

		param.popup_mode_ = PopupMode.Error;

		WindowCallBack on_completely_closed = null;

		// The lambda captures the on_completely_closed variable itself, so the value assigned
		// below is the one passed to Close.
		param.ok_call_back_ = ()=>{ popup_system.Close(on_completely_closed);};

		NetworkReachability current_network_status = Application.internetReachability;
		// Only the body text key depends on reachability: no_network when NotReachable, timeout
		// otherwise; both paths retry once the popup has fully closed.
		if(current_network_status == NetworkReachability.NotReachable)
			{
				param.header_text_key_ = "common_API_failed";
				param.popup_text_key_  = "common_API_no_network";

				on_completely_closed = RetryAPI;
			}
		else
			{
				param.header_text_key_ = "common_API_failed";
				param.popup_text_key_ = "common_API_timeout";

				on_completely_closed = RetryAPI;
			}

		popup_system.param_ = param;

		popup_system.OpenWindow();
	}

	protected virtual void GoTitle ()
	{
		GameSystem.instance.coroutine_manager.Run (GoTitleTransition ());
	}

	protected virtual System.Collections.IEnumerator GoTitleTransition ()
	{
		GameSystem game_system = GameSystem.instance;

		var loading_tips = game_system.loading_tips_ctrl;

		// Waits frame by frame until the loading tips report they have stopped before stopping the
		// other loading indicators.
		if (loading_tips.is_play) 
		{
			loading_tips.stop ();
			while (loading_tips.is_play) 
				yield return null;
		}

		game_system.now_loading.stop ();
		game_system.loading.end ();
		game_system.connecting_ctrl.stop ();
		
		MenuStateController controller;
		// On the Home scene the controller comes from the HomeScene component's home instance;
		// elsewhere it is searched for among the scene's root objects.
		if (game_system.scene_ctrl.current_scene.name_ == "Home") 
		{
			HomeScene home_root = Utility.GetComponentInGroup<HomeScene> (Utility.RootObjectsOfScene);
			controller = home_root.home_instance.menu_state_controller;
		} 
		else 
		{
			controller = Utility.GetComponentInGroup<MenuStateController> (Utility.RootObjectsOfScene);
		}

		// With a controller, the change to "Opening" goes through its NextScene; without one, the
		// scene is faded directly and pooled objects other than popups are despawned.
		if (controller != null) {
			controller.NextScene ("Opening");
		} else {
			game_system.scene_ctrl.setSceneFade ("Opening", null, true);
			game_system.pool_system.DespawnAllWithoutPopup ();
		}
	}

	protected void RetryAPI(){
		// Resends through the current API_, which Initialize replaces on each new call.
		API_.RetryCommunication();
	}


	// ログ出力
	protected void LogOnRequest(params object[] args){
	}


	protected virtual void LogOnEnd(bool is_succeeded){
		string message = "API : " + ToString() + " is ";
		Debug.Log((is_succeeded ? (message + "succeeded.").Blue() : (message + "failed.").Red()).Large());
	}

	protected virtual void LogResponse(TRes response){
	}

	protected virtual void LogOnError(ErrorClass in_error){
		
		Debug.Log (GetType().Name + " Failed.");

		Debug.Log ("API Error code = " + in_error.code + " / msg = " + in_error.message);
	}

	/// <summary>
	/// Read from the current user param on every access, so each request sends the id held at that
	/// moment.
	/// </summary>
	protected string session_id{
		get{
			return GameSystem.instance.data_system.user_param.session_id;
		}
	}

	PopupSystem		popup_system		{get{return GameSystem.instance.popup_system;}}
}

public class paymentAppStoreAPI : MenuAPIBase <WebClient.API.shop.paymentAppStoreResponse,WebClient.API.shop.paymentAppStoreAPI>
{
	public bool is_restored_ = false;

	public paymentAppStoreAPI() {}

	public void Request(
			string in_session_id,
			string in_product_id,
			string in_receipt,
			string in_transaction_id)
	{
		Initialize();
		// The receipt is UTF-8 encoded and Base64 converted, then three symbols are swapped; for
		// example "a+b/c=" becomes "a_b-c.".
		byte[] bytes = System.Text.Encoding.GetEncoding("utf-8").GetBytes(in_receipt);
		string base64 = System.Convert.ToBase64String(bytes);
		base64 = base64.Replace ("+", "_");
		base64 = base64.Replace ("/", "-");
		base64 = base64.Replace ("=", ".");

		API_.Request (in_session_id, in_product_id, base64, in_transaction_id, 1);
	}

	protected override void Success( WebClient.API.shop.paymentAppStoreResponse res ){
		base.Success( res );
	}

	protected override void Failure(ErrorClass error){
		base.Failure(error);
		Debug.Log("ErrorCode : " + error.code);
		// base.Failure has already raised on_end and on_failed, so their handlers see is_restored_
		// as it was before this update; it becomes true only for code "10030".
		if(error.code == "10030"){
			is_restored_ = true;
		}
		else{
			is_restored_ = false;
		}
	}
}

public class paymentGooglePlayAPI : MenuAPIBase <WebClient.API.shop.paymentGooglePlayResponse,WebClient.API.shop.paymentGooglePlayAPI>
{
	public bool is_restored_ = false;

	public paymentGooglePlayAPI() {}

	public void Request(
			string in_session_id,
			string in_developer_payload,
			string in_receipt)
	{
		Initialize();
			byte[] bytes = System.Text.Encoding.GetEncoding("utf-8").GetBytes(in_receipt);
			string base64 = System.Convert.ToBase64String(bytes);
			base64 = base64.Replace ("+", "_");
			base64 = base64.Replace ("/", "-");
			base64 = base64.Replace ("=", ".");

			API_.Request (in_session_id, in_developer_payload, base64);
	}

	public class ReceiptData{
		public PayloadData Payload = new PayloadData();
		public string Store = string.Empty;
		public string TransactionID = string.Empty;
	}

	public class jsonData{
		public string orderId = string.Empty;
		public string packageName = string.Empty;
		public string productId = string.Empty;
		public string purchaseToken = string.Empty;
		public long purchaseTime = 0;
		public int purchaseState = 0;
	}

	public class PayloadData{
		public jsonData json = new jsonData();
		public string signature = string.Empty;
	}

	protected override void Success( WebClient.API.shop.paymentGooglePlayResponse res ){
		base.Success( res );
		is_restored_ = false;
	}

	protected override void Failure(ErrorClass error){
		base.Failure(error);
		if(error.code == "10030"){
			is_restored_ = true;
		}
		else{
			is_restored_ = false;
		}
	}
}

public class paymentLogSetAPI : MenuAPIBase <WebClient.API.shop.paymentLogSetResponse,WebClient.API.shop.paymentLogSetAPI>
{
	public paymentLogSetAPI() {}

	public void Request(
			string in_session_id,
			string in_product_id)
	{
		Initialize();
		API_.Request (in_session_id, in_product_id);
	}

	protected override void Success( WebClient.API.shop.paymentLogSetResponse res ){
		base.Success( res );
	}

	protected override void Failure(ErrorClass in_error){
		base.Failure(in_error);
		Debug.Log( "PaymentLogSetAPI Failure" );
	}
}
