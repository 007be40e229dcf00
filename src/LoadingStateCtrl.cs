/*
 * Sequences the loading screen through nested states starting at LoadingInitState. After one frame
 * the init state moves to LoadingLoadState, which calls loadData on the shared LoadingMemberCtrl
 * and waits for is_load. LoadingMainState then calls loading and waits for is_end, and
 * LoadingEndState loads the "Opening" scene. Each state records its name with PushState on entry
 * and does its work in a coroutine started on the controller.
 */
using System;
using UnityEngine;
using System.Collections;

public class LoadingStateCtrl : StateContextBase<LoadingStateCtrl, LoadingStateCtrl.LoadingInitState>
{
	public string				currentState_ = "";

	[SerializeField] private LoadingMain	loading_main_ = null;
	public          LoadingMain			loading_main { get { return loading_main_; } }

	public void PushState( StateBase<LoadingStateCtrl> type )
	{
		this.currentState_ = type.GetType().ToString().Replace( "LoadingStateCtrl.", string.Empty );
	}

	#region STATE CLASS

	public class LoadingEndState : StateBase<LoadingStateCtrl>
	{
		private GameSystem	game_system_ = null;


		public LoadingEndState() : base()
		{
		}
		

		public override void OnEnter( LoadingStateCtrl state_ctrl )
		{
			// Cached on entry for use after the coroutine's first yield.
			game_system_ = GameSystem.instance;
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( LoadingStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( LoadingStateCtrl state_ctrl )
		{
			yield return null;

			// シーン遷移
			game_system_.scene_ctrl.setScene( "Opening", null, false );
			yield return null;

		}
	}


	public class LoadingInitState : StateBase<LoadingStateCtrl>
	{
		public LoadingInitState() : base()
		{
		}
		

		public override void OnEnter( LoadingStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}


		public override void OnUpdate( LoadingStateCtrl state_ctrl )
		{
		}


		private IEnumerator stateCoroutine( LoadingStateCtrl state_ctrl )
		{
			// Because the yield comes first, the move to LoadingLoadState happens a frame after
			// OnEnter returns, not inside it.
			yield return null;
			// 遷移
			state_ctrl.SetState<LoadingLoadState>();
		}
	}
	#endregion


	#region STATE CLASS

	public class LoadingLoadState : StateBase<LoadingStateCtrl>
	{
		public LoadingLoadState() : base()
		{
		}
		

		public override void OnEnter( LoadingStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( LoadingStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( LoadingStateCtrl state_ctrl )
		{
			// Both data states read LoadingMemberCtrl from GameSystem.instance instead of a field,
			// so they use whatever instance it holds at that moment.
			LoadingMemberCtrl loading_member_ctrl = GameSystem.instance.loading_member_ctrl;

			loading_member_ctrl.loadData();
			while( true )
			{
				if ( loading_member_ctrl.is_load == true ) break;
				yield return null;
			}

			// One extra frame passes after is_load before the switch to LoadingMainState.
			yield return null;

			// 遷移
			state_ctrl.SetState<LoadingMainState>();
		}
	}

	public class LoadingMainState : StateBase<LoadingStateCtrl>
	{
		public LoadingMainState() : base()
		{
		}


		public override void OnEnter( LoadingStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}


		public override void OnUpdate( LoadingStateCtrl state_ctrl )
		{
		}


		private IEnumerator stateCoroutine( LoadingStateCtrl state_ctrl )
		{
			LoadingMemberCtrl loading_member_ctrl = GameSystem.instance.loading_member_ctrl;

			// ローディング処理
			loading_member_ctrl.loading();
			while( true )
			{
				// No frame is skipped after is_end here; SetState follows in the same frame the
				// flag is seen.
				if ( loading_member_ctrl.is_end == true ) break;
				yield return null;
			}

			// 遷移
			state_ctrl.SetState<LoadingEndState>();
		}
	}
	#endregion
}
