/*
 * Runs the arena loading sequence as a chain of nested states on this component, starting from
 * ArenaLoadInitState, the context's second type argument. The states run Init, Load, Start, Play,
 * Wait, End in that order. Each OnEnter records the state's name through PushState and starts a
 * coroutine on the controller, so all the work spreads over frames while OnUpdate does nothing.
 * Most states only wait one frame and then pass on. The Load state shows the loading tips and
 * loads one battle dialog text set for each party member. The End state switches to the "Quest"
 * scene.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ArenaLoadStateCtrl : StateContextBase<ArenaLoadStateCtrl, ArenaLoadStateCtrl.ArenaLoadInitState>
{
	/// <summary>
	/// Name of the state most recently entered, as written by PushState.
	/// </summary>
	public string currentState_;

	[SerializeField]
	private ArenaLoadMain arena_load_main_;

	public ArenaLoadMain arena_load_main
	{
		get { return arena_load_main_; }
	} 

	public void PushState(StateBase<ArenaLoadStateCtrl> type)
	{
		// Stores the state's runtime type name with any occurrence of "ArenaLoadStateCtrl."
		// removed.
		currentState_ = type.GetType().ToString().Replace("ArenaLoadStateCtrl.", string.Empty);
	}

	#region States
	/// <summary>
	/// Last state in the chain: it sets no further state and instead leaves the scene.
	/// </summary>
	public class ArenaLoadEndState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			// The coroutine runs on the controller MonoBehaviour, because the state object is not
			// a component and cannot start coroutines itself.
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			// Waits one frame so that OnEnter returns before the scene change is requested.
			yield return null;

			var game_system = GameSystem.instance;
            game_system.scene_ctrl.setScene("Quest", null);
		}
	}

	/// <summary>
	/// Entry state; after one frame it hands control to ArenaLoadLoadState.
	/// </summary>
	public class ArenaLoadInitState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaLoadLoadState>();
		}
	}

	public class ArenaLoadLoadState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Collects the party's model tags, shows the loading tips, then loads the dialog texts one
		/// after another before moving on to ArenaLoadStartState.
		/// </summary>
		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			var game_system = GameSystem.instance;
			var data_system = game_system.data_system;

			var tag_name_list = new List<string>();
			tag_name_list.Clear();

			// Each party member gives one tag, so a model that appears twice is loaded twice.
			foreach (var param in data_system.battle_data_system.battle_party.param_list)
			{
				// "D3" pads the ID to three digits, for example 7 becomes "007" and 123 stays
				// "123".
				tag_name_list.Add(param.CharacterModelID.ToString("D3"));
			}

			var loading_tips_ctrl = game_system.loading_tips_ctrl;

			loading_tips_ctrl.play(Color.white, 11000, false);
			while (true)
			{
				// Text loading starts only after the tips report that they are playing.
				if (loading_tips_ctrl.is_play) break;
				yield return null;
			}

			string path = string.Empty;
			string name = string.Empty;
			TextManager text_manager = null;

			text_manager = game_system.text_manager;

			path = "AssetBundle/Language/BattleDialog/";

			foreach (var tag_name in tag_name_list)
			{
				// For tag "007" the name is "battle_dialog_textdata_007_" followed by the text
				// manager's locale_id.
				name = "battle_dialog_textdata_" + tag_name + "_" + text_manager.locale_id;
				string[] tag_list = { name };
				text_manager.load(path, name, tag_list);
				// Loads run one at a time, because a single is_load flag on the text manager
				// reports completion. The next load must not start until this one ends.
				while (!text_manager.is_load) { yield return null; }
				// ロード待ち
				yield return null;
			}

			// ロード待ち
			yield return null;

			// Goes to Start rather than Play; the chain then continues Start, Play, Wait, End.
			state_ctrl.SetState<ArenaLoadStartState>();
		}
	}

	/// <summary>
	/// Pass-through state: after one frame it moves to ArenaLoadWaitState.
	/// </summary>
	public class ArenaLoadPlayState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaLoadWaitState>();
		}
	}

	/// <summary>
	/// Pass-through state: after one frame it moves to ArenaLoadPlayState.
	/// </summary>
	public class ArenaLoadStartState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaLoadPlayState>();
		}
	}

	/// <summary>
	/// Pass-through state: after one frame it moves to ArenaLoadEndState.
	/// </summary>
	public class ArenaLoadWaitState : StateBase<ArenaLoadStateCtrl>
	{
		public override void OnEnter(ArenaLoadStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(ArenaLoadStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(ArenaLoadStateCtrl state_ctrl)
		{
			yield return null;

			state_ctrl.SetState<ArenaLoadEndState>();
		}
	}
	#endregion
}
