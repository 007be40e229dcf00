/*
 * Plays a short scripted adventure over an album still through a chain of nested states: Init,
 * Load, Start, Play, Wait and End. Each state's OnEnter records its name through PushState and
 * starts a coroutine on this controller. That coroutine does the state's work and then calls
 * SetState for the next state. Load waits on the shared is_play_ flag, which StartAdventure sets
 * when the spawned start button fires. Each state reads AdventureDataSystem.adventure_lua on its
 * own to choose between the Lua and the plain script controller.
 */
using UnityEngine;
using System.Collections;

public class AlbumAdventureStateCtrl : StateContextBase<AlbumAdventureStateCtrl, AlbumAdventureStateCtrl.AlbumAdventureInitState>
{
	#region encapsulation----------------------------------------------
	public AlbumAdventureMain adventure_main { get { return adventure_main_; } }
	#endregion----------------------------------------------

	#region public valiable-----------------------------------
	/// <summary>
	/// Set by StartAdventure and polled by the Load state, which clears it again after moving on,
	/// so each press releases one run only.
	/// </summary>
	public bool is_play_ = false;
	/// <summary>
	/// Holds the type name written by PushState; it stays empty until the first state enters.
	/// </summary>
	public string currentState_ = string.Empty;
	#endregion-----------------------------------------

	#region privateinspector
	/// <summary>
	/// Exposed read-only through adventure_main; every state reaches both script controllers
	/// through it.
	/// </summary>
	[SerializeField] private AlbumAdventureMain adventure_main_;
	/// <summary>
	/// Prefab spawned from the Menu pool by AwakeStartButton, at most once per controller.
	/// </summary>
	[SerializeField] private Transform adv_start_button_prefab_;
	#endregion

	/// <summary>
	/// Null until AwakeStartButton first spawns the button; later calls reuse the same instance.
	/// </summary>
	private AdvStartButton adv_start_button_;

	//==================================================================
	// MonoBheviour methods.
	//==================================================================
	void OnEnable()
	{
		// Runs on every activation, so switching the object on again, as the speed-run still view
		// does, turns input off and restarts the chain at Init.
		var button_system = GameSystem.instance.button_system;
		button_system.state = ButtonState.Off;

		//----state set
		this.SetState<AlbumAdventureInitState>();
	}

	public void AwakeStartButton()
	{
		// The button is spawned and parented here only the first time; later calls just re-enable
		// its collider.
		if (adv_start_button_ == null)
		{
			//----make start button
			var obj = GameSystem.instance.pool_system.Spawn("Menu", adv_start_button_prefab_, Vector3.zero, Quaternion.identity, transform);
			obj.localPosition = Vector3.zero;
			obj.localScale = Vector3.one;
			adv_start_button_ = obj.GetComponent<AdvStartButton>();
		}
		else
		{
			adv_start_button_.EnableCollider(true);
		}
	}
	/// <summary>
	/// AwakeStartButton must have run first, because adv_start_button_ is null until it does.
	/// </summary>
	public void SetStartButtonCallBuck()
	{
		adv_start_button_.SetCallBuck(StartAdventure);
	}

	public void PushState(StateBase<AlbumAdventureStateCtrl> type)
	{
		// Stores the entered state's type name minus any "AdventureStateCtrl." substring; every
		// state's OnEnter calls this before starting its coroutine.
		currentState_ = type.GetType().ToString().Replace("AdventureStateCtrl.", string.Empty);
	}

	public void StartAdventure()
	{
		// Read by the Load state's wait loop through AlbumMain.adventure_state_.
		is_play_ = true;
	}


	//==================================================================
	// state classes. encapsulated into parent class for managing namespace.
	//==================================================================
	//==================================================================
	// End state.
	//==================================================================

	public class AlbumAdventureEndState : StateBase<AlbumAdventureStateCtrl>
	{
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		/// <summary>
		/// Tears the adventure down in order: it closes the message balloon and waits until its
		/// text object reports is_end, then ends the adventure controller and waits for that
		/// controller's own is_end, and only then hands control back to the still.
		/// </summary>
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
           
            //ブログ(文章)を流してから吹き出し消す
            state_ctrl.adventure_main.adventure_ctrl.message_ctrl.close(0);
            while (!state_ctrl.adventure_main.adventure_ctrl.message_ctrl.message_obj.is_end)
            {
                yield return null;
            }
            state_ctrl.adventure_main.adventure_ctrl.end(0);

            while (true)
			{
				if (state_ctrl.adventure_main.adventure_ctrl.is_end == true)
				{
                    break;
				}
				yield return null;
			}

            // Needs a scene object named StillManager carrying AlbumStillController; its collider
            // is switched back on because the still view turned it off while the adventure ran.
            AlbumStillController controller = GameObject.Find("StillManager").GetComponent<AlbumStillController>();
            controller.SetColliderEnabled(true);
            //----back key push
            GameSystem.instance.button_system.back_key.Push(() =>
            {
              // The pushed back-key handler closes the still by pressing its screen collider, then
              // disables and pops itself so that it fires only once.
              controller.GetComponentInChildren<StillController>().PushScreenCollider();
              GameSystem.instance.button_system.back_key.enabled = false;
              GameSystem.instance.button_system.back_key.Pop();
          });
            GameSystem.instance.button_system.back_key.enabled = true;

            // After deactivation, the next activation runs OnEnable again and starts over at Init.
            state_ctrl.gameObject.SetActive(false);

            GameSystem game_system = GameSystem.instance;
            DataSystem data_system = game_system.data_system;
            AdventureDataSystem adventure_data_system = data_system.adventure_data_system;
            // Restores the shared adventure file and path that the speed-run still view overwrote
            // before the adventure started.
            adventure_data_system.adventure_file = "main/story_main_00_01.event";
            adventure_data_system.adventure_path = "data/story/";
			yield return null;
		}
	}

	//==================================================================
	// Init state.
	//==================================================================
    public class AlbumAdventureInitState : StateBase<AlbumAdventureStateCtrl>
	{
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
			// Waits one frame and then moves on to Load.
			yield return null;

			state_ctrl.SetState<AlbumAdventureLoadState>();
		}
	}

	//==================================================================
	// Load state.
	//==================================================================
    public class AlbumAdventureLoadState : StateBase<AlbumAdventureStateCtrl>
	{
        /// <summary>
        /// Found by name when the coroutine starts; its adventure_state_ provides the is_play_ flag
        /// polled below.
        /// </summary>
        private AlbumMain main_ = null;
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
            // Requires a scene object named AlbumMain.
            main_ = GameObject.Find("AlbumMain").GetComponent<AlbumMain>();

            // Creates the script controller on first use; later runs reuse it.
            if (state_ctrl.adventure_main.adventure_ctrl == null)
			{
				state_ctrl.adventure_main.CreateCtrl();
			}

			GameSystem game_system = GameSystem.instance;
			DataSystem data_system = game_system.data_system;
			AdventureDataSystem adventure_data_system = data_system.adventure_data_system;

			if (adventure_data_system.adventure_lua == true)
			{
				string path_name = adventure_data_system.adventure_path;
				// The Lua path loads the same name with .txt appended, e.g. still_speedrun_3.event
				// becomes still_speedrun_3.event.txt.
				string file_name = adventure_data_system.adventure_file + ".txt";

				AdventureLuaCtrl adv_lua_ctrl = null;

				adv_lua_ctrl = state_ctrl.adventure_main.adventure_lua_ctrl as AdventureLuaCtrl;

				adv_lua_ctrl.load(0, path_name, file_name);

				// Polls is_load once per frame until the script has loaded.
				while (true)
				{
					if (adv_lua_ctrl.is_load == true)
					{
						break;
					}
					yield return null;
				}
				// Hides the message window and removes its window button from the button manager;
				// Play makes the window visible again.
				adv_lua_ctrl.message_ctrl.message_obj.gameObject.SetActive(false);
                GameSystem.instance.button_manager.RemoveButton(adv_lua_ctrl.message_ctrl.message_obj.transform.FindChild("body/window").GetComponent<Common.UI.Button>());
            }
			else
			{
				AdventureCtrl adventure_ctrl = null;
				adventure_ctrl = state_ctrl.adventure_main.adventure_ctrl as AdventureCtrl;
				string path_name = adventure_data_system.adventure_path;
				string file_name = adventure_data_system.adventure_file;

				adventure_ctrl.load(0, path_name, file_name);

				while (true)
				{
					if (adventure_ctrl.is_load == true)
					{
						break;
					}
					yield return null;
				}
				adventure_ctrl.message_ctrl.message_obj.gameObject.SetActive(false);
                GameSystem.instance.button_manager.RemoveButton(adventure_ctrl.message_ctrl.message_obj.transform.FindChild("body/window").GetComponent<Common.UI.Button>());
            }

            // LuaReady is called on both paths; after that the coroutine idles until the start
            // button sets is_play_.
            state_ctrl.adventure_main.LuaReady();
            while (!main_.adventure_state_.is_play_)
            {
                yield return null;
            }

            state_ctrl.SetState<AlbumAdventureStartState>();
            // Clearing the flag means a later run waits for a fresh press.
            main_.adventure_state_.is_play_ = false;
			yield return null;
		}
	}

	//==================================================================
	// Play state.
	//==================================================================
    public class AlbumAdventurePlayState : StateBase<AlbumAdventureStateCtrl>
	{
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
			AdventureCtrl adventure_ctrl = null;
			adventure_ctrl = state_ctrl.adventure_main.adventure_ctrl as AdventureCtrl;

			GameSystem game_system = GameSystem.instance;
			DataSystem data_system = game_system.data_system;
			AdventureDataSystem adventure_data_system = data_system.adventure_data_system;

			if (adventure_data_system.adventure_lua == true)
			{
				AdventureLuaCtrl adv_lua_ctrl = null;
				adv_lua_ctrl = state_ctrl.adventure_main.adventure_lua_ctrl;
				adv_lua_ctrl.message_ctrl.message_obj.gameObject.SetActive(true);

				adv_lua_ctrl.play(0);
			}
			else
			{
				adventure_ctrl.message_ctrl.message_obj.gameObject.SetActive(true);
				adventure_ctrl.play(0);
				adventure_ctrl.initUI ();
			}

			// initUI runs on the plain controller on both paths, so adventure_ctrl has to exist
			// even when the Lua controller plays.
			adventure_ctrl.initUI ();

			state_ctrl.SetState<AlbumAdventureWaitState>();
			yield return null;
		}
	}

    //==================================================================
    // Start state.
    //==================================================================
    public class AlbumAdventureStartState : StateBase<AlbumAdventureStateCtrl>
	{
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
            yield return null;
			// Waits one frame after the press, then moves on to Play.
			state_ctrl.SetState<AlbumAdventurePlayState>();
		}
	}

	//==================================================================
	// Wait state.
	//==================================================================
    public class AlbumAdventureWaitState : StateBase<AlbumAdventureStateCtrl>
	{
		public override void OnEnter(AlbumAdventureStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(AlbumAdventureStateCtrl state_ctrl)
		{
		}
		private IEnumerator stateCoroutine(AlbumAdventureStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			DataSystem data_system = game_system.data_system;
			AdventureDataSystem adventure_data_system = data_system.adventure_data_system;
			// Polls is_end on whichever controller is playing, once per frame; End follows as soon
			// as it becomes true.
			if (adventure_data_system.adventure_lua == true)
			{
				AdventureLuaCtrl adv_lua_ctrl = state_ctrl.adventure_main.adventure_lua_ctrl;
				while (true)
				{
					if (adv_lua_ctrl.is_end == true)
					{
						break;
					}
					yield return null;
				}
			}
			else
			{
				AdventureCtrl adventure_ctrl = null;
				adventure_ctrl = state_ctrl.adventure_main.adventure_ctrl;
				while (true)
				{
					if (adventure_ctrl.is_end == true)
					{
						break;
					}
					yield return null;
				}
			}

			state_ctrl.SetState<AlbumAdventureEndState>();
			yield return null;
		}
	}

}
