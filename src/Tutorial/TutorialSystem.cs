using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
	/// <summary>
	/// チュートリアル管理. Owns the scene control (GameSystem.scene_ctrl reads it here, so every scene
	/// change goes through the tutorial's owner) and runs the beginners' tutorial: the step is the
	/// server's tutorial flag (newbie_tutorial_flag, from the login); the screens read the flags
	/// below to restrict themselves during a step; Call_OnCommunicationEnded hears what the game did
	/// (API answers by class name, scene and state names, button states) and a step that hears its
	/// finishing event asks the server for the next flag (TutorialMoveNextAPI). Steps whose own API
	/// moves the flag (the tutorial lottery, the tutorial powerup) finish there.
	/// </summary>
	public class TutorialSystem : MonoBehaviour
	{
		/// <summary>One step of the tutorial.</summary>
		public class Step
		{
			/// <summary>The flag the step runs at.</summary>
			public GameDefine.TUTORIAL_FLAG flag;
			/// <summary>Event that finishes the step; empty when the step's own API moves the flag.</summary>
			public string finish_event = string.Empty;
			/// <summary>The step is the tutorial mission (fixed battle order, no interrupt skills, no outside input).</summary>
			public bool is_mission = false;
			/// <summary>Party lists are sorted for the tutorial.</summary>
			public bool is_party_sort = false;
		}

		/// <summary>The tutorial's steps in order; after the last the tutorial ends.</summary>
		static readonly Step[] STEPS = {
			// The first quest: the tutorial mission, over when its result comes back.
			new Step { flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START, finish_event = "questResultAPI", is_mission = true },
			// The tutorial lottery (tutorialGatshaLotteryDecisionAPI moves the flag).
			new Step { flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 1 },
			// Setting the party with the new member.
			new Step { flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 2, finish_event = "setPartyAPI", is_party_sort = true },
			// A memoria powerup (TutorialPowerupAPI moves the flag).
			new Step { flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 3 },
			// Back home: the tutorial is over.
			new Step { flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START + 4, finish_event = "HomeScene" },
		};

		/// <summary>
		/// Wait times of the tutorial mission's turn order, by battle number and then by the order of
		/// each side: the players always move before the enemies.
		/// </summary>
		public readonly List<List<int>> TUTORIAL_PLAYER_WTS = MakeWaitTable(10);
		public readonly List<List<int>> TUTORIAL_ENEMY_WTS = MakeWaitTable(15);

		const int WAIT_TABLE_BATTLES = 8;
		const int WAIT_TABLE_MEMBERS = 10;

		static List<List<int>> MakeWaitTable(int in_first)
		{
			List<List<int>> table = new List<List<int>>();
			for (int battle = 0; battle < WAIT_TABLE_BATTLES; battle++)
			{
				List<int> waits = new List<int>();
				for (int member = 0; member < WAIT_TABLE_MEMBERS; member++)
				{
					waits.Add(in_first + member * 10);
				}
				table.Add(waits);
			}
			return table;
		}

		[SerializeField]
		SceneCtrl scene_ctrl_ = new SceneCtrl();
		bool is_scene_ctrl_init_ = false;

		GameDefine.TUTORIAL_FLAG newbie_tutorial_flag_ = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
		bool is_requesting_ = false;

		/// <summary>Skill buttons (by button index) the current step disables.</summary>
		public List<int> disabled_skill_slots = new List<int>();
		/// <summary>Character order of the tutorial party lists (short character ids); null keeps the list's order.</summary>
		public List<int> force_party_sort_character = null;
		/// <summary>Rank of each weapon kind in the tutorial party lists; null keeps the list's order.</summary>
		public Dictionary<Weapon, int> force_party_sort_weapon = null;

		/// <summary>
		/// Outcome forced on the friend (interrupt) skill roll during the tutorial mission: 0 never,
		/// 1 always, any other value leaves the roll alone.
		/// </summary>
		public int friend_skill_lot = -1;

		/// <summary>Everything the tutorial hears (for guidance displays).</summary>
		public event Action<string> on_communication_ended;
		/// <summary>Called with the new flag whenever it changes.</summary>
		public event Action<GameDefine.TUTORIAL_FLAG> on_flag_changed;

		/// <summary>The game's scene control.</summary>
		public SceneCtrl scene_ctrl
		{
			get
			{
				InitSceneCtrl();
				return scene_ctrl_;
			}
		}

		/// <summary>The tutorial step: the server's tutorial flag (TUTORIAL_FLAG_END when none runs).</summary>
		public GameDefine.TUTORIAL_FLAG newbie_tutorial_flag
		{
			get { return newbie_tutorial_flag_; }
			set
			{
				if (newbie_tutorial_flag_ == value)
				{
					return;
				}
				newbie_tutorial_flag_ = value;
				ClearRestrictions();
				if (on_flag_changed != null)
				{
					on_flag_changed(value);
				}
			}
		}

		/// <summary>True while the beginners' tutorial runs.</summary>
		public bool is_newbie_tutorial
		{
			get
			{
				return newbie_tutorial_flag_ >= GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_START
					&& newbie_tutorial_flag_ < GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
			}
		}

		/// <summary>True during the tutorial mission.</summary>
		public bool is_returning_from_tutorial_mission
		{
			get
			{
				Step step = current_step;
				return step != null && step.is_mission;
			}
		}

		/// <summary>True when the tutorial's assets must be loaded before the game starts (the tutorial runs).</summary>
		public bool tutorial_preload_required
		{
			get { return is_newbie_tutorial; }
		}

		/// <summary>True while interrupt (friendship) skills are off: the tutorial mission.</summary>
		public bool prevent_friendship_skill
		{
			get { return is_returning_from_tutorial_mission; }
		}

		/// <summary>True while one player turn fills the chain gauge: the tutorial mission, so its kizuna drive comes at once.</summary>
		public bool force_charge_chain
		{
			get { return is_returning_from_tutorial_mission; }
		}

		/// <summary>True while party lists are sorted for the tutorial.</summary>
		public bool force_party_sort
		{
			get
			{
				Step step = current_step;
				return step != null && step.is_party_sort;
			}
		}

		/// <summary>The step running, or null.</summary>
		public Step current_step
		{
			get
			{
				if (!is_newbie_tutorial)
				{
					return null;
				}
				return Array.Find(STEPS, s => s.flag == newbie_tutorial_flag_);
			}
		}

		void Awake()
		{
			InitSceneCtrl();
		}

		void InitSceneCtrl()
		{
			if (is_scene_ctrl_init_)
			{
				return;
			}
			is_scene_ctrl_init_ = true;
			if (scene_ctrl_ == null)
			{
				scene_ctrl_ = new SceneCtrl();
			}
			scene_ctrl_.initialize(Fade.instance);
		}

		/// <summary>Forgets the tutorial state (reboot): no step runs until the next login says so.</summary>
		public void Reset()
		{
			is_requesting_ = false;
			newbie_tutorial_flag_ = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
			ClearRestrictions();
		}

		/// <summary>
		/// Tells the tutorial that something happened (an API answer by class name, a scene or state
		/// by name, "ButtonState_" + a button state...). A step finished by it moves on.
		/// </summary>
		public void Call_OnCommunicationEnded(string in_event)
		{
			if (on_communication_ended != null)
			{
				on_communication_ended(in_event);
			}
			Step step = current_step;
			if (step == null || is_requesting_ || string.IsNullOrEmpty(step.finish_event) || step.finish_event != in_event)
			{
				return;
			}
			MoveNext();
		}

		/// <summary>Asks the server for the step after the current one (the end after the last).</summary>
		public void MoveNext()
		{
			if (!is_newbie_tutorial || is_requesting_)
			{
				return;
			}
			int index = Array.FindIndex(STEPS, s => s.flag == newbie_tutorial_flag_);
			GameDefine.TUTORIAL_FLAG next = (index >= 0 && index + 1 < STEPS.Length)
				? STEPS[index + 1].flag
				: GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
			is_requesting_ = true;
			TutorialMoveNextAPI api = new TutorialMoveNextAPI();
			api.on_end += () => is_requesting_ = false;
			api.Request((int)next);
		}

		/// <summary>Logs a warning about what the tutorial forces.</summary>
		public void LOG_WARN(string in_message)
		{
			Debug.LogWarning("Tutorial: " + in_message);
		}

		/// <summary>True when the guidance of that id has been shown to the player.</summary>
		public bool IsGuidanceEnd(int in_id)
		{
			GuidanceData data = FindGuidance(in_id);
			return data != null && data.is_end;
		}

		/// <summary>Records that the guidance of that id has been shown, in the saved user data.</summary>
		public void SetGuidanceEnd(int in_id)
		{
			GuidanceData data = FindGuidance(in_id);
			if (data == null)
			{
				data = new GuidanceData { id = in_id };
				GameSystem.instance.data_system.user_param.guidance_data_list.Add(data);
			}
			data.is_end = true;
			GameSystem.instance.data_system.SaveParam();
		}

		GuidanceData FindGuidance(int in_id)
		{
			List<GuidanceData> list = GameSystem.instance.data_system.user_param.guidance_data_list;
			return list == null ? null : list.Find(g => g.id == in_id);
		}

		/// <summary>Drops the sort orders and disabled slots a screen set for the step before.</summary>
		void ClearRestrictions()
		{
			disabled_skill_slots.Clear();
			friend_skill_lot = -1;
			force_party_sort_character = null;
			force_party_sort_weapon = null;
		}
	}
}
