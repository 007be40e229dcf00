/*
 * Drives the home screen through a chain of nested states on StateContextBase, starting in
 * HomeInitState. Each state records its name through PushState on entry and runs a coroutine on
 * the controller. Init, Load, Start and Play each switch straight to the next state, so entry
 * walks Init, Load, Start and Play and stops in Wait, whose coroutine only yields once.
 * HomeEndState is not reached by this chain; when it is set, it fades to black and waits for the
 * fade to finish.
 */
using System;
using UnityEngine;
using System.Collections;

public class HomeStateCtrl : StateContextBase<HomeStateCtrl, HomeStateCtrl.HomeInitState>
{
	/// <summary>
	/// Written by each state's OnEnter through PushState.
	/// </summary>
	public string					currentState_ = "";

	[SerializeField] private HomeMain	home_main_ = null;
	public          HomeMain			home_main { get { return home_main_; } }

	public void PushState( StateBase<HomeStateCtrl> type )
	{
		this.currentState_ = type.GetType().ToString().Replace( "HomeStateCtrl.", string.Empty );
	}

	#region STATE CLASS

	public class HomeEndState : StateBase<HomeStateCtrl>
	{
		public HomeEndState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		/// <summary>
		/// The per-frame hooks are empty in every state here; all the work happens in the
		/// coroutines.
		/// </summary>
		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			// After starting the fade to black, the loop waits for Fade.instance.is_end before the
			// coroutine ends.
			Fade.instance.fade_out( Color.black, 0 );
			while ( true )
			{
				if ( Fade.instance.is_end == true ) break;
				yield return null;
			}
			yield return null;
		}
	}

	public class HomeInitState : StateBase<HomeStateCtrl>
	{
		public HomeInitState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			// StartCoroutine runs the body up to its first yield at once, so this SetState happens
			// inside OnEnter, before the yield.
			state_ctrl.SetState<HomeLoadState>();
			yield return null;
		}
	}
	

	public class HomeLoadState : StateBase<HomeStateCtrl>
	{
		public HomeLoadState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			state_ctrl.SetState<HomeStartState>();
			yield return null;
		}
	}
	

	public class HomePlayState : StateBase<HomeStateCtrl>
	{
		public HomePlayState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			state_ctrl.SetState<HomeWaitState>();
			yield return null;
		}
	}
	

	public class HomeStartState : StateBase<HomeStateCtrl>
	{
		public HomeStartState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			state_ctrl.SetState<HomePlayState>();
			yield return null;
		}
	}

	public class HomeWaitState : StateBase<HomeStateCtrl>
	{
		public HomeWaitState() : base()
		{
		}
		

		public override void OnEnter( HomeStateCtrl state_ctrl )
		{
			state_ctrl.PushState( this );
			state_ctrl.StartCoroutine( stateCoroutine( state_ctrl ) );
		}
		

		public override void OnUpdate( HomeStateCtrl state_ctrl )
		{
		}
		

		private IEnumerator stateCoroutine( HomeStateCtrl state_ctrl )
		{
			// Wait makes no transition; the screen stays here until another SetState call.
			yield return null;
		}
	}
	#endregion
}
