/*
 * State machine for the follow screen. Each state carries a FollowCommonData argument, and the
 * machine starts in the initialize state. The shared base gives states short paths to game
 * systems, the settings and the owner's coroutines.
 */
using UnityEngine;
using System.Collections;

namespace Follow
{
	using ResultData = FollowAPI.FollowCommonData;
	public class FollowStateCtrl : ArgumentalStateContextBase
		< FollowStateCtrl, ResultData>
	{
		[SerializeField]
		FollowMain follow_main_;
		public FollowMain follow_main {
			get { return follow_main_; }
		}

		protected override StateBase CreateFirstState()
		{
			return new FollowInitializeState();
		}
	}

	public class FollowStateBase : ArgumentalStateContextBase
		< FollowStateCtrl, FollowAPI.FollowCommonData>.StateBase
	{
		protected ButtonSystem button_system {
			get { return game_system.button_system; }
		}
		protected PopupSystem popup_system {
			get { return game_system.popup_system; }
		}
		protected Loading loading { 
			get { return game_system.loading; }
		}
		protected FollowSettings follow_settings {
			get { return owner.follow_main.follow_settings; }
		}
		/// <summary>
		/// Runs the coroutine on the owning controller, so it lives as long as that component.
		/// </summary>
		protected Coroutine StartCoroutine( IEnumerator coroutine)
		{
			return owner.StartCoroutine( coroutine);
		}
	}

}
