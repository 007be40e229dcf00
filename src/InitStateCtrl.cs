/*
 * Runs app start-up as a chain of nested states that begins at InitStartState. The start state
 * asks for platform and storage permissions when they are missing. It then initializes and signs
 * in to Google services, waits until sign-in has ended and the user is authenticated, and starts
 * the now-loading display. InitGetGameVerState sends the app version to the game-version API and
 * waits for the call to end. InitLoadState passes straight through after one frame, and
 * InitEndState loads the "Opening" scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class InitStateCtrl : StateContextBase<InitStateCtrl, InitStateCtrl.InitStartState>
{
	/// <summary>
	/// Name of the state entered last, set by PushState.
	/// </summary>
	public string				currentState_ = "";

	[SerializeField] private InitMain	init_main_ = null;
	public          InitMain			init_main { get { return init_main_; } }

	public void PushState( StateBase<InitStateCtrl> type )
	{
		this.currentState_ = type.GetType().ToString().Replace( "InitStateCtrl.", string.Empty );
	}

	#region STATE CLASS


	public class InitEndState : StateBase<InitStateCtrl>
	{
		private GameSystem	game_system_ = null;


		public InitEndState() : base()
		{
		}
		

		public override void OnEnter( InitStateCtrl state_ctrl )
		{
			// GameSystem.instance is cached on entry because the coroutine uses it after its first
			// yield.
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( InitStateCtrl state_ctrl )
		{
		}
		
		// シーン遷移
		private IEnumerator stateCoroutine( InitStateCtrl state_ctrl )
		{
			yield return null;

			// ##### OPライン ##### 

			// シーン遷移
			this.game_system_.scene_ctrl.setScene( "Opening", null, false );
			yield return null;

		}
	}


	public class InitGetGameVerState : StateBase<InitStateCtrl>
	{
		private		GameSystem			game_system_ = null;
		private		bool				is_get_game_ver_ = false;
		public		bool				is_get_game_ver { get { return this.is_get_game_ver_; } }

		/// <summary>
		/// One API instance exists per state object.
		/// </summary>
		private		getGameVersionAPI	get_game_verAPI_ = new getGameVersionAPI();
		

		public InitGetGameVerState() : base()
		{
		}
		

		public override void OnEnter( InitStateCtrl state_ctrl )
		{
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( InitStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine(InitStateCtrl state_ctrl)
		{
			// The request runs in a second coroutine. This one checks is_get_game_ver_ each frame,
			// and the second coroutine sets it once the API reports is_end.
			state_ctrl.StartCoroutine( getGameVerCoroutine() );
			while( true )
			{
				if ( this.is_get_game_ver_ == true ) break;
				yield return null;
			}

			yield return null;

			state_ctrl.SetState<InitLoadState>();
		}



		private IEnumerator getGameVerCoroutine()
		{
			// Cleared first so that a true value left from an earlier run does not end the wait
			// early.
			this.is_get_game_ver_ = false;
			this.get_game_verAPI_.app_version = this.game_system_.app_version;
			this.get_game_verAPI_.Request();
			while( true )
			{
				// No error flag is read here, so the chain goes on to InitLoadState after any
				// finished request.
				if ( this.get_game_verAPI_.is_end == true ) break;
				yield return null;
			}

			// 完了
			this.is_get_game_ver_ = true;

			yield return null;
		}
	}


	public class InitLoadState : StateBase<InitStateCtrl>
	{
		public InitLoadState() : base()
		{
		}
		

		public override void OnEnter( InitStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( InitStateCtrl state_ctrl )
		{
		}
		
		// ステート(初期化処理)
		private IEnumerator stateCoroutine( InitStateCtrl state_ctrl )
		{
			yield return null;
			// InitLoadState waits one frame and does nothing else before moving to InitEndState.
			state_ctrl.SetState<InitEndState>();
		}
	}
	

	public class InitStartState : StateBase<InitStateCtrl>
	{
		public InitStartState() : base()
		{
		}
		

		public override void OnEnter( InitStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( InitStateCtrl state_ctrl )
		{
		}
		

		// ステート(サーバ通信)
		private IEnumerator stateCoroutine( InitStateCtrl state_ctrl )
		{
			GameSystem game_system = GameSystem.instance;
			// Google関連初期化
			GooglePlaySystem google_play_system = game_system.google_play_system;
			// 権限確認
			if ( google_play_system.IsPermitted() == false )
			{
				// 権限取得リクエスト
				google_play_system.Parmit();
				// リクエスト完了待ち
				while( true )
				{
					// Checks the permission request's end flag each frame; both permission steps
					// are skipped when already granted.
					if ( google_play_system.is_parmit_end == true ) { break; }
					yield return null;
				}
			}

			// 外部ストレージ権限確認
			if ( google_play_system.IsStoragePermitted() == false )
			{
				// 権限取得リクエス
				google_play_system.StorageParmit();
				// リクエスト完了待ち
				while( true )
				{
					if ( google_play_system.is_storage_parmit_end == true ) { break; }
					yield return null;
				}
			}

			// Googleサービス初期化
			google_play_system.GoogleInit();


			//　ゲームデータ登録
			google_play_system.GoogleSignIn();
			while( true )
			{
				// Both flags must be true, so a sign-in that ends without authentication keeps
				// this loop waiting.
				if ( ( google_play_system.is_sign_in_end == true ) && ( google_play_system.is_authenticated == true ) ) break;
				yield return null;
			}

			GameSystem.instance.now_loading.play();

			yield return null;

			// 遷移
			state_ctrl.SetState<InitGetGameVerState>();
		}
	}


	#endregion
}
