/*
 * Drives the title screen as a chain of nested states, each of which, when entered, records its
 * name on the controller and runs one coroutine on it. That coroutine waits frame by frame for a
 * load, a request, an animation or a popup, then calls SetState to hand over to the next state.
 * The path runs from startup loads and the title animation to a touch on the title. From there an
 * existing account logs in, while a new one goes through the inherit choice, the agreement and
 * name entry. Data, text, icon and dictionary loads follow, and the last state switches to the
 * Home scene. Flags on the state objects and on shared GameSystem subsystems act as completion
 * signals that the coroutines poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nested states call StartCoroutine and SetState through this controller, so their coroutines
/// run on this component and every transition goes through it.
/// </summary>
public class TitleStateCtrl : StateContextBase<TitleStateCtrl, TitleStateCtrl.TitleInitState>
{
	/// <summary>
	/// Holds the type name of the most recently entered state; it is written by PushState, which
	/// each OnEnter in this file calls first.
	/// </summary>
	public string currentState_;

	[SerializeField]
	private TitleMain title_main_;

	public TitleMain title_main
	{
		get
		{
			return this.title_main_;
		}
	}

	/// <summary>
	/// Stores the state's type name as text with any "TitleStateCtrl." substring removed; it only
	/// records the name and does not change which state is active.
	/// </summary>
	public void PushState(StateBase<TitleStateCtrl> type)
	{
		this.currentState_ = type.GetType().ToString().Replace("TitleStateCtrl.", string.Empty);
	}

	/// <summary>
	/// Fetches the dictionary through an API request after the icon loads, then moves to preload on
	/// success or back to the title touch state on error.
	/// </summary>
	public class TitleDictionaryState : StateBase<TitleStateCtrl>
	{
		public TitleDictionaryState()
		{
		}

		public bool is_dictionary
		{
			get
			{
				return this.is_dictionary_;
			}
		}

		/// <summary>
		/// The game system is cached before the coroutine starts, because setDictionaryResources
		/// and the other helpers read game_system_.
		/// </summary>
		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Clears is_dictionary_, sends the request and sets the flag again once the API reports
		/// is_end, whether or not it failed; stateCoroutine checks for errors separately.
		/// </summary>
		private IEnumerator GetDictionaryCoroutine()
		{
			this.is_dictionary_ = false;
			this.dictionaryAPI_.Request();
			while (!this.dictionaryAPI_.is_end)
			{
				yield return null;
			}
			this.is_dictionary_ = true;
			yield return null;
		}

		private void GetDictionary(TitleStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(this.GetDictionaryCoroutine());
		}

		/// <summary>
		/// Load callback for the resource route: it stores the loaded text in the dictionary data
		/// system, saves it, and marks the dictionary as ready.
		/// </summary>
		public void setDictionaryResources(AssetsDataLoad.AssetsData in_data)
		{
			DictionaryDataSystem dictionary_data_system = this.game_system_.data_system.dictionary_data_system;
			dictionary_data_system.SetDictionary(in_data.text);
			dictionary_data_system.SaveDictionary();
			this.is_dictionary_ = true;
		}

		/// <summary>
		/// Loads Dictionary.json from the data folder through the asset loader, with
		/// setDictionaryResources as the callback, and polls the request's is_end until the loader
		/// finishes.
		/// </summary>
		private IEnumerator GetDictionaryResourcesCoroutine(TitleStateCtrl state_ctrl)
		{
			this.is_dictionary_ = false;
			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
			{
				path = "data/",
				name = "Dictionary.json",
				is_platform = false,
				callback = new Action<AssetsDataLoad.AssetsData>(this.setDictionaryResources),
				is_end = false
			};
			state_ctrl.StartCoroutine(this.game_system_.assets_data_load.loadText(data));
			while (!data.is_end)
			{
				yield return null;
			}
			yield return null;
		}

		private void GetDictionaryResources(TitleStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(GetDictionaryResourcesCoroutine(state_ctrl));
		}

		/// <summary>
		/// Waits on is_dictionary_, which turns true only after the API request ends, so the
		/// is_error read that follows sees the finished request.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			bool is_next = true;
			bool is_load = true;
			if (is_load)
			{
				this.GetDictionary(state_ctrl);
				while (!this.is_dictionary_)
				{
					yield return null;
				}
				if (this.dictionaryAPI_.is_error)
				{
					is_next = false;
				}
			}
			// An extra frame passes before the transition, as in most states here.
			yield return null;
			if (is_next)
			{
				state_ctrl.SetState<TitleStateCtrl.TitlePreloadState>();
			}
			else
			{
				state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			}
			yield break;
		}

		private GameSystem game_system_;

		private bool is_dictionary_;

		private getDictionaryAPI dictionaryAPI_ = new getDictionaryAPI();
	}

	/// <summary>
	/// Final state: it releases title-only sounds and the background texture, then leaves for the
	/// Home scene.
	/// </summary>
	public class TitleEndState : StateBase<TitleStateCtrl>
	{
		public TitleEndState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// The voice name is read from the title controller before clearing, so the same voice data
		/// that TitleLoadState loaded under that name is the data that gets cleared here.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			string voice_name = state_ctrl.title_main.title_scene_ctrl.title_ctrl.voice_name;
			this.game_system_.sound_ctrl.SoundDataClear(voice_name);
			this.game_system_.sound_ctrl.SoundDataClear("sound_menu");
			state_ctrl.title_main_.title_scene_ctrl.title_ctrl.RemoveTitleFullTexture();
			this.game_system_.scene_ctrl.setScene("Home", null, false);
			yield return null;
			yield break;
		}

		private GameSystem game_system_;
	}

	/// <summary>
	/// Shows the name entry popup and waits for it to close; TitleUserState later reads the typed
	/// name from the same popup's entered_name.
	/// </summary>
	public class TitleEnterNameState : StateBase<TitleStateCtrl>
	{
		public TitleEnterNameState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.EnterNameCoroutine(state_ctrl));
		}

		/// <summary>
		/// The popup object is activated before Open and deactivated only after is_open turns
		/// false, so the polling loop must not end early or the popup would be hidden while still
		/// in use.
		/// </summary>
		private IEnumerator EnterNameCoroutine(TitleStateCtrl state_ctrl)
		{
			TitleSceneCtrl title_ctrl = state_ctrl.title_main_.title_scene_ctrl;
			TitleNamePopup name_popup = title_ctrl.name_popup;
			name_popup.gameObject.SetActive(true);
			name_popup.Open();
			while (name_popup.is_open)
			{
				yield return null;
			}
			name_popup.gameObject.SetActive(false);
			state_ctrl.SetState<TitleStateCtrl.TitleUserState>();
			yield break;
		}
	}

	/// <summary>
	/// Requests the game version for the current app version and then moves to TitleLoadState,
	/// whatever the request returned.
	/// </summary>
	public class TitleGetGameVerState : StateBase<TitleStateCtrl>
	{
		public TitleGetGameVerState()
		{
		}

		public bool is_get_game_ver
		{
			get
			{
				return this.is_get_game_ver_;
			}
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// Copies app_version into the API object before Request, since the request is made from
		/// the fields set on that object.
		/// </summary>
		private IEnumerator getGameVerCoroutine()
		{
			this.is_get_game_ver_ = false;
			this.get_game_verAPI_.app_version = this.game_system_.app_version;
			this.get_game_verAPI_.Request();
			while (!this.get_game_verAPI_.is_end)
			{
				yield return null;
			}
			this.is_get_game_ver_ = true;
			yield return null;
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(this.getGameVerCoroutine());
			while (!this.is_get_game_ver_)
			{
				yield return null;
			}
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleLoadState>();
			yield break;
		}

		private GameSystem game_system_;

		private bool is_get_game_ver_;

		private getGameVersionAPI get_game_verAPI_ = new getGameVersionAPI();
	}

	/// <summary>
	/// Downloads, opens and deploys icon, costume, banner and member asset bundles one after
	/// another, adding to the tutorial loader's progress counters as it goes.
	/// </summary>
	public class TitleIconLoadState : StateBase<TitleStateCtrl>
	{
		public TitleIconLoadState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			Tutorial.TutorialDataCtrl tutorial_data_ctrl = GameSystem.instance.tutorial_data_ctrl;
			// Each icon counts as coefficient units of expected work. With 8 icon names and 20
			// costume names at 4 each, 32 + 80 = 112 units are added here, matching the 4 units
			// added per finished icon in stateCoroutine.
			tutorial_data_ctrl.additional_waitings_to_be_loaded_ += this.icon_name_list.Length * this.coefficient;
			tutorial_data_ctrl.additional_waitings_to_be_loaded_ += this.costume_icon_name_list.Length * this.coefficient;
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		/// <summary>
		/// Icons are processed strictly one at a time: each sub-coroutine is awaited before the
		/// next starts. After any bundle is deployed, unused assets are unloaded and a garbage
		/// collection runs before moving on.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			Tutorial.TutorialDataCtrl tuto_data_ctrl = GameSystem.instance.tutorial_data_ctrl;
			foreach (string icon_name in this.icon_name_list)
			{
				bool gc_enable = false;
				// The delegate sets the local gc_enable flag, which the sub-coroutine calls once
				// it deploys a bundle. A name that never loads therefore skips the unload and
				// collection step.
				Coroutine co = state_ctrl.StartCoroutine(this.stateCoroutineIcon(state_ctrl, icon_name, delegate()
				{
					gc_enable = true;
				}));
				yield return co;
				if (gc_enable)
				{
					yield return Resources.UnloadUnusedAssets();
					GC.Collect();
				}
				// Progress goes up by coefficient even when the bundle for this name failed to
				// load, so the counter reaches the total added in OnEnter regardless of failures.
				tuto_data_ctrl.additional_loaded_count_ += this.coefficient;
			}
			foreach (string icon_name2 in this.costume_icon_name_list)
			{
				bool gc_enable = false;
				Coroutine co = state_ctrl.StartCoroutine(this.stateCoroutineIcon(state_ctrl, icon_name2, delegate()
				{
					gc_enable = true;
				}));
				yield return co;
				if (gc_enable)
				{
					yield return Resources.UnloadUnusedAssets();
					GC.Collect();
				}
				tuto_data_ctrl.additional_loaded_count_ += this.coefficient;
			}
			{
				// The banner and member groups do not touch the progress counters, because OnEnter
				// only counted the icon and costume lists.
				bool gc_enable = false;
				Coroutine co = state_ctrl.StartCoroutine(this.stateBannerCoroutine(state_ctrl, delegate()
				{
					gc_enable = true;
				}));
				yield return co;
				if (gc_enable)
				{
					yield return Resources.UnloadUnusedAssets();
					GC.Collect();
				}
			}
			{
				bool gc_enable = false;
				Coroutine co = state_ctrl.StartCoroutine(this.stateMemberCoroutine(state_ctrl, delegate()
				{
					gc_enable = true;
				}));
				yield return co;
				if (gc_enable)
				{
					yield return Resources.UnloadUnusedAssets();
					GC.Collect();
				}
			}
			yield break;
		}

		/// <summary>
		/// Runs three phases over data_list: download every entry and wait for all is_end, then
		/// open the bundles that reported is_load and wait for is_assets, then deploy their
		/// textures and wait for the deploy callback. Entries whose load failed are skipped in the
		/// last two phases.
		/// </summary>
		private IEnumerator stateCoroutineIcon(TitleStateCtrl state_ctrl, string icon_name, Action gc_enable)
		{
			AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
			List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();
			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
			{
				path = "AssetBundle/Icon/",
				name = icon_name,
				is_platform = true
			};
			data_list.Add(data);
			foreach (AssetsDataLoad.AssetsData data2 in data_list)
			{
				state_ctrl.StartCoroutine(assets_data_load.downloadAsset(data2));
			}
			yield return null;
			// The wait ends only when every entry's is_end is true. A download that never ends
			// keeps this coroutine, and the whole state, waiting.
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data3 in data_list)
				{
					if (!data3.is_end)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data4 in data_list)
			{
				if (data4.is_load)
				{
					state_ctrl.StartCoroutine(assets_data_load.AssetBundleLoadFromFile(data4));
				}
			}
			yield return null;
			// An entry that did not load is ignored here. Without the is_load check, a failed
			// download could never set is_assets and the loop would not end.
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data5 in data_list)
				{
					if (data5.is_load && !data5.is_assets)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data6 in data_list)
			{
				if (!data6.is_load)
				{
				}
				else
				{
					bool deployed = false;
					TextureDeployer deployer = new TextureDeployer();
					// The textures go to a folder named after the bundle under the deployed assets
					// path. For example, "charactericon" goes to that path followed by
					// "charactericon/". The callback's texture list is not used; only the
					// completion flag matters.
					deployer.Deploy(data6.assets_list, UtilityIO.getDeployedAssetsPath() + data6.name + "/", delegate(List<Texture2D> dummy_arg)
					{
						deployed = true;
					}, null);
					// This tells the caller that memory was used, so the caller unloads unused
					// assets once this coroutine returns.
					gc_enable();
					while (!deployed)
					{
						yield return null;
					}
				}
			}
			yield return null;
			yield break;
		}

		/// <summary>
		/// Same three phases as stateCoroutineIcon, applied to a fixed pair of banner bundles that
		/// download in parallel, then are opened and deployed one after another.
		/// </summary>
		private IEnumerator stateBannerCoroutine(TitleStateCtrl state_ctrl, Action gc_enable)
		{
			AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
			string[] icon_name_list = new string[]
			{
				"missiontop",
				"mainmission"
			};
			List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();
			foreach (string icon_name in icon_name_list)
			{
				AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
				{
					path = "AssetBundle/Banner/",
					name = icon_name,
					is_platform = true
				};
				data_list.Add(data);
			}
			foreach (AssetsDataLoad.AssetsData data2 in data_list)
			{
				state_ctrl.StartCoroutine(assets_data_load.downloadAsset(data2));
			}
			yield return null;
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data3 in data_list)
				{
					if (!data3.is_end)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data4 in data_list)
			{
				if (data4.is_load)
				{
					state_ctrl.StartCoroutine(assets_data_load.AssetBundleLoadFromFile(data4));
				}
			}
			yield return null;
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data5 in data_list)
				{
					if (data5.is_load && !data5.is_assets)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data6 in data_list)
			{
				if (!data6.is_load)
				{
				}
				else
				{
					bool deployed = false;
					gc_enable();
					TextureDeployer deployer = new TextureDeployer();
					deployer.Deploy(data6.assets_list, UtilityIO.getDeployedAssetsPath() + data6.name + "/", delegate(List<Texture2D> dummy_arg)
					{
						deployed = true;
					}, null);
					while (!deployed)
					{
						yield return null;
					}
				}
			}
			yield return null;
			yield break;
		}

		/// <summary>
		/// Same phases for the single member bundle. Its end also ends the state: nextState is
		/// called here, so the caller's last unload and collection runs after SetState has already
		/// been issued.
		/// </summary>
		private IEnumerator stateMemberCoroutine(TitleStateCtrl state_ctrl, Action gc_enable)
		{
			AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
			string[] icon_name_list = new string[]
			{
				"member"
			};
			List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();
			foreach (string icon_name in icon_name_list)
			{
				AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData
				{
					path = "AssetBundle/Member/",
					name = icon_name,
					is_platform = true
				};
				data_list.Add(data);
			}
			foreach (AssetsDataLoad.AssetsData data2 in data_list)
			{
				state_ctrl.StartCoroutine(assets_data_load.downloadAsset(data2));
			}
			yield return null;
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data3 in data_list)
				{
					if (!data3.is_end)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data4 in data_list)
			{
				if (data4.is_load)
				{
					state_ctrl.StartCoroutine(assets_data_load.AssetBundleLoadFromFile(data4));
				}
			}
			yield return null;
			for (;;)
			{
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data5 in data_list)
				{
					if (data5.is_load && !data5.is_assets)
					{
						is_end = false;
					}
				}
				if (is_end)
				{
					break;
				}
				yield return null;
			}
			yield return null;
			foreach (AssetsDataLoad.AssetsData data6 in data_list)
			{
				if (!data6.is_load)
				{
				}
				else
				{
					bool deployed = false;
					gc_enable();
					TextureDeployer deployer = new TextureDeployer();
					deployer.Deploy(data6.assets_list, UtilityIO.getDeployedAssetsPath() + data6.name + "/", delegate(List<Texture2D> dummy_arg)
					{
						deployed = true;
					}, null);
					while (!deployed)
					{
						yield return null;
					}
				}
			}
			yield return null;
			nextState(state_ctrl);
			yield break;
		}

		private void nextState(TitleStateCtrl state_ctrl)
		{
			state_ctrl.SetState<TitleStateCtrl.TitleDictionaryState>();
		}

		/// <summary>
		/// Progress units per icon bundle, used both when adding expected work in OnEnter and when
		/// reporting each finished icon.
		/// </summary>
		private int coefficient = 4;

		/// <summary>
		/// Names of icon bundles under AssetBundle/Icon/, loaded in this order; changing the count
		/// changes the progress total added in OnEnter.
		/// </summary>
		private string[] icon_name_list = new string[]
		{
			"charactericon",
			"weaponicon",
			"itemicon",
			"enemyicon",
			"passiveicon",
			"avataricon0001",
			"avataricon0002",
			"avataricon0003"
		};

		/// <summary>
		/// Costume icon bundles, loaded after icon_name_list from the same folder and counted the
		/// same way.
		/// </summary>
		private string[] costume_icon_name_list = new string[]
		{
			"costumeicon0001",
			"costumeicon0002",
			"costumeicon0003",
			"costumeicon0004",
			"costumeicon0005",
			"costumeicon0006",
			"costumeicon0007",
			"costumeicon0008",
			"costumeicon0009",
			"costumeicon0010",
			"costumeicon0011",
			"costumeicon0012",
			"costumeicon0013",
			"costumeicon0014",
			"costumeicon0015",
			"costumeicon0016",
			"costumeicon0017",
			"costumeicon0018",
			"costumeicon0019",
			"costumeicon0020"
		};
	}

	/// <summary>
	/// Runs the inherit process and waits for it, then goes to TitleNewPlayState without checking
	/// whether it succeeded.
	/// </summary>
	public class TitleInheritState : StateBase<TitleStateCtrl>
	{
		public TitleInheritState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			InheritSystem inherit_system = game_system.inherit_system;
			inherit_system.inherit();
			while (!inherit_system.is_end)
			{
				yield return null;
			}
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleNewPlayState>();
			yield break;
		}
	}

	/// <summary>
	/// Entry state: after one frame it moves to TitleLoadState.
	/// </summary>
	public class TitleInitState : StateBase<TitleStateCtrl>
	{
		public TitleInitState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleLoadState>();
			yield break;
		}
	}

	/// <summary>
	/// Loads what the title screen needs: sound data, the title voice, the full background texture,
	/// the dictionary, parameters, backup parameters and text.
	/// </summary>
	public class TitleLoadState : StateBase<TitleStateCtrl>
	{
		public TitleLoadState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// All loads are started before any wait, so they run at the same time; the waits that
		/// follow only block until each one has finished, in order.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			DataSystem data_system = game_system.data_system;
			SoundCtrl sound_ctrl = game_system.sound_ctrl;
			sound_ctrl.gameObject.SetActive(true);
			sound_ctrl.SoundVoiceParamLoad("voice_param", null);
			sound_ctrl.SoundDataLoadList("se/", "sound_system", null);
			sound_ctrl.SoundDataLoadList("se/", "sound_menu", null);
			sound_ctrl.SoundDataLoadList("voice/system/", "vo_system_0005", null);
			// The title controller is initialized before its voice_name is read and used to load
			// the title voice sound list.
			state_ctrl.title_main.title_scene_ctrl.title_ctrl.init();
			string voice_name = state_ctrl.title_main.title_scene_ctrl.title_ctrl.voice_name;
			sound_ctrl.SoundDataLoadList("voice/title/", voice_name, null);
			yield return null;
			// The background loads asynchronously, and SetTitleFullTexture receives the result.
			// The later wait on LoadBGTexture is what holds the state until that texture is
			// available.
			AssetsDataLoad.AssetsData asset_Data = new AssetsDataLoad.AssetsData
			{
				path = "AssetBundle/BackGround/Title/",
				name = "title_full",
				is_platform = true,
				callback = new Action<AssetsDataLoad.AssetsData>(state_ctrl.title_main_.title_scene_ctrl.title_ctrl.SetTitleFullTexture)
			};
			state_ctrl.StartCoroutine(game_system.assets_data_load.loadAsset(asset_Data));
			DictionaryDataSystem dictionary_data_system = data_system.dictionary_data_system;
			dictionary_data_system.LoadDictionary();
			data_system.LoadParam();
			game_system.backup_system.battle_backup_system_.LoadParam();
			TextManager text_manager = game_system.text_manager;
			text_manager.load();
			// Waiting for the dictionary, the data parameters, the background and the text in turn
			// means that all four are done before TitleStartState shows the title.
			while (!dictionary_data_system.is_end)
			{
				yield return null;
			}
			yield return null;
			while (!data_system.is_end)
			{
				yield return null;
			}
			yield return null;
			while (!state_ctrl.title_main_.title_scene_ctrl.title_ctrl.LoadBGTexture)
			{
				yield return null;
			}
			while (!text_manager.is_load)
			{
				yield return null;
			}
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleStartState>();
			yield break;
		}
	}

	/// <summary>
	/// Plays the movie from the resource path full screen with input able to cancel it, then
	/// returns to the title touch state after one frame.
	/// </summary>
	public class TitleMovieState : StateBase<TitleStateCtrl>
	{
		public TitleMovieState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
			string movie_url = assets_data_load.getResourcePath(false) + "movie/" + "seven_PV.mp4";
			Handheld.PlayFullScreenMovie(movie_url, Color.black, FullScreenMovieControlMode.CancelOnInput);
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			yield break;
		}
	}

	/// <summary>
	/// Asks a new player whether to start fresh or inherit existing data. Inheriting leads to
	/// login, or back to the title if inheriting fails; a fresh start leads to the agreement flow.
	/// </summary>
	public class TitleNewPlayState : StateBase<TitleStateCtrl>
	{
		public TitleNewPlayState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// The loop waits for is_pop_up_, which is cleared by the popup's end animation callback.
		/// By then the button handler has already set is_inherit_, so the branch below reads the
		/// player's choice.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			this.popup_system_ = this.game_system_.popup_system;
			this.OpenPopup();
			while (this.is_pop_up_)
			{
				yield return null;
			}
			if (this.is_inherit_)
			{
				InheritSystem inherit_system = this.game_system_.inherit_system;
				inherit_system.inherit();
				while (!inherit_system.is_end)
				{
					yield return null;
				}
				// After a successful inherit, parameters are reloaded so that TitleUserState reads
				// the newly inherited account data, such as its auth_id.
				if (inherit_system.is_inherit)
				{
					this.game_system_.data_system.LoadParam();
					state_ctrl.SetState<TitleStateCtrl.TitleUserState>();
				}
				else
				{
					state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
				}
			}
			else
			{
				state_ctrl.SetState<TitleStateCtrl.TitlePreCreateUserState>();
			}
			yield return null;
			yield break;
		}

		/// <summary>
		/// The yes button is labeled with the new play key and the no button with the inherit key.
		/// Because of that, the ok callback is bound to NoPopup and the no callback to OKPopup, so
		/// each button sets is_inherit_ to match its label.
		/// </summary>
		public void OpenPopup()
		{
			this.is_pop_up_ = true;
			PopupParam popupParam = new PopupParam();
			popupParam.popup_mode_ = PopupMode.Select;
			popupParam.header_text_key_ = "common_inherit_confirm";
			popupParam.popup_text_key_ = "common_inherit_message";
			popupParam.yes_button_text_key_ = "common_inherit_new_play";
			popupParam.no_button_text_key_ = "common_inherit_ok";
			popupParam.ok_call_back_ = new WindowCallBack(this.NoPopup);
			popupParam.no_call_back_ = new WindowCallBack(this.OKPopup);
			popupParam.end_animation_call_back_ = new WindowCallBack(this.ClosePopup);
			this.popup_system_.param_ = popupParam;
			this.popup_system_.OpenWindow();
		}

		/// <summary>
		/// Inherit chosen: the popup is closed and the flag is set in the same call, before the
		/// close animation can end and clear is_pop_up_.
		/// </summary>
		public void OKPopup()
		{
			this.popup_system_.Close();
			this.is_inherit_ = true;
		}

		public void NoPopup()
		{
			this.popup_system_.Close();
			this.is_inherit_ = false;
		}

		/// <summary>
		/// Called when the popup's closing animation finishes; this releases the wait in
		/// stateCoroutine.
		/// </summary>
		public void ClosePopup()
		{
			this.is_pop_up_ = false;
		}

		/// <summary>
		/// True from OpenPopup until the popup's end animation callback runs.
		/// </summary>
		private bool is_pop_up_;

		private bool is_inherit_;

		private GameSystem game_system_;

		private PopupSystem popup_system_;
	}

	/// <summary>
	/// Waits for a touch on the title. Players who already have an auth id see the leave animation
	/// and go to login, while others go to TitleNewPlayState.
	/// </summary>
	public class TitlePlayState : StateBase<TitleStateCtrl>
	{
		public TitlePlayState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			TitleSceneCtrl title_scene_ctrl = state_ctrl.title_main.title_scene_ctrl;
			// The flag is reset before waiting, so a touch made before entering this state does
			// not count; it is reset again afterwards for the next time this state is entered.
			title_scene_ctrl.title_ctrl.is_touch = false;
			while (!title_scene_ctrl.title_ctrl.is_touch)
			{
				yield return null;
			}
			title_scene_ctrl.title_ctrl.is_touch = false;
			string auth_id = GameSystem.instance.data_system.user_param.auth_id;
			Debug.Log("TitlePlayState auth_id set;" + (auth_id != string.Empty));
			// An empty auth id means there is no account on this device yet, so the new player
			// flow is used instead of login.
			if (auth_id != string.Empty)
			{
				title_scene_ctrl.title_ctrl.playLeave();
				while (!title_scene_ctrl.title_ctrl.is_left)
				{
					yield return null;
				}
				title_scene_ctrl.title_ctrl.gameObject.SetActive(false);
				state_ctrl.SetState<TitleStateCtrl.TitleUserState>();
			}
			else
			{
				state_ctrl.SetState<TitleStateCtrl.TitleNewPlayState>();
			}
			yield break;
		}
	}

	/// <summary>
	/// Shows the terms agreement. Agreeing leads to name entry; disagreeing shows a notice and then
	/// returns to the title touch state.
	/// </summary>
	public class TitlePreCreateUserState : StateBase<TitleStateCtrl>
	{
		public TitlePreCreateUserState()
		{
		}

		/// <summary>
		/// dont_fade is cleared on entry and set to true only on the disagreement path, just before
		/// returning to TitlePlayState.
		/// </summary>
		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.title_main.title_scene_ctrl.title_ctrl.dont_fade = false;
			this.ShowAgreementPopup(state_ctrl);
		}

		private void ShowAgreementPopup(TitleStateCtrl state_ctrl)
		{
			AgreementPopup agreement_popup = state_ctrl.title_main.title_scene_ctrl.agreement_popup;
			agreement_popup.gameObject.SetActive(true);
			agreement_popup.Open();
			state_ctrl.StartCoroutine(this.WaitAgreement(state_ctrl));
		}

		/// <summary>
		/// Polls is_open and reads agreed only once the popup has closed, so the decision is final
		/// when it is checked.
		/// </summary>
		private IEnumerator WaitAgreement(TitleStateCtrl state_ctrl)
		{
			AgreementPopup agreement_popup = state_ctrl.title_main.title_scene_ctrl.agreement_popup;
			while (agreement_popup.is_open)
			{
				yield return null;
			}
			if (agreement_popup.agreed)
			{
				state_ctrl.SetState<TitleStateCtrl.TitleEnterNameState>();
			}
			else
			{
				this.ShowPopupOnDisagreed(state_ctrl);
			}
			yield break;
		}

		private void ShowPopupOnDisagreed(TitleStateCtrl state_ctrl)
		{
			PopupSystem popup_system = GameSystem.instance.popup_system;
			PopupParam popupParam = new PopupParam();
			popupParam.header_text_key_ = "agreement_title";
			popupParam.popup_text_key_ = "agreement_when_disagreed";
			// The state change waits for the close callback, so the next state starts only after
			// the notice popup has finished closing.
			popupParam.ok_call_back_ = delegate()
			{
				popup_system.Close(delegate()
				{
					state_ctrl.title_main.title_scene_ctrl.title_ctrl.dont_fade = true;
					state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
				});
			};
			popupParam.popup_mode_ = PopupMode.Normal;
			popup_system.param_ = popupParam;
			popup_system.OpenWindow();
		}
	}

	/// <summary>
	/// Loads tutorial assets when the tutorial system requires a preload, then moves to
	/// TitleEndState.
	/// </summary>
	public class TitlePreloadState : StateBase<TitleStateCtrl>
	{
		public TitlePreloadState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			GameSystem game_system = GameSystem.instance;
			bool is_next = true;
			// The flag is read once on entry. When it is false, no tutorial loading happens and
			// the state passes straight through.
			bool is_tutorial_load = GameSystem.instance.tutorial_system.tutorial_preload_required;
			if (is_tutorial_load)
			{
				Tutorial.TutorialDataCtrl tutorial_data_ctrl = game_system.tutorial_data_ctrl;
				tutorial_data_ctrl.loadAssets();
				while (!tutorial_data_ctrl.is_load_assets)
				{
					yield return null;
				}
				yield return null;
			}
			yield return null;
			if (is_next)
			{
				state_ctrl.SetState<TitleStateCtrl.TitleEndState>();
			}
			else
			{
				state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			}
			yield break;
		}
	}

	/// <summary>
	/// Shows the publisher screen until it reports is_end, hides it, and moves to the title touch
	/// state.
	/// </summary>
	public class TitlePublisherState : StateBase<TitleStateCtrl>
	{
		public TitlePublisherState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			TitleSceneCtrl title_scene_ctrl = state_ctrl.title_main.title_scene_ctrl;
			title_scene_ctrl.publisher_ctrl.gameObject.SetActive(true);
			title_scene_ctrl.publisher_ctrl.play();
			while (!title_scene_ctrl.publisher_ctrl.is_end)
			{
				yield return null;
			}
			title_scene_ctrl.publisher_ctrl.gameObject.SetActive(false);
			state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			yield break;
		}
	}

	/// <summary>
	/// Loads resource data, then quest events, then six quest categories, and moves to text
	/// loading.
	/// </summary>
	public class TitleResourcesDataState : StateBase<TitleStateCtrl>
	{
		public TitleResourcesDataState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		/// <summary>
		/// quest_event_data exposes a single is_load flag for events and categories alike, so each
		/// load is awaited before the next one is started.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			yield return null;
			ResourcesDataSystem resources_data_system = this.game_system_.data_system.resources_data_system;
			resources_data_system.load();
			while (!resources_data_system.is_load)
			{
				yield return null;
			}
			QuestEventData quest_event_data = this.game_system_.data_system.quest_data_system.quest_event_data;
			quest_event_data.loadEvent("data/quest/logic/", "questevent");
			while (!quest_event_data.is_load)
			{
				yield return null;
			}
			List<string> category_list = new List<string>
			{
				"category_0001",
				"category_0002",
				"category_0003",
				"category_0004",
				"category_0005",
				"category_0006"
			};
			foreach (string category_name in category_list)
			{
				quest_event_data.loadCategory("data/quest/logic/", category_name);
				while (!quest_event_data.is_load)
				{
					yield return null;
				}
			}
			state_ctrl.SetState<TitleStateCtrl.TitleTextLoadState>();
			yield break;
		}

		private GameSystem game_system_;
	}

	/// <summary>
	/// Stops the loading indicator, plays the title animation and waits for it to finish before
	/// accepting touches in TitlePlayState.
	/// </summary>
	public class TitleStartState : StateBase<TitleStateCtrl>
	{
		public TitleStartState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			TitleSceneCtrl title_scene_ctrl = state_ctrl.title_main.title_scene_ctrl;
			GameSystem.instance.now_loading.stop();
			title_scene_ctrl.title_ctrl.gameObject.SetActive(true);
			title_scene_ctrl.title_ctrl.play();
			while (!title_scene_ctrl.title_ctrl.is_end)
			{
				yield return null;
			}
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			yield break;
		}
	}

	/// <summary>
	/// Reloads text through the text manager and waits for it, then starts icon loading.
	/// </summary>
	public class TitleTextLoadState : StateBase<TitleStateCtrl>
	{
		public TitleTextLoadState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			TextManager text_manager = GameSystem.instance.text_manager;
			text_manager.load();
			while (!text_manager.is_load)
			{
				yield return null;
			}
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleIconLoadState>();
			yield break;
		}
	}

	/// <summary>
	/// Creates an account when no auth id exists, otherwise logs in. On success it plays the
	/// loading screen and continues to data loading; on failure it goes back to name entry or to
	/// the title.
	/// </summary>
	public class TitleUserState : StateBase<TitleStateCtrl>
	{
		public TitleUserState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			this.game_system_ = GameSystem.instance;
			// The current real time is stored on the game system as the moment this state was
			// entered.
			this.game_system_.time_start_ = Time.realtimeSinceStartup;
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		private IEnumerator userCoroutine(string user_name)
		{
			this.is_createUser_ = false;
			// Buttons are switched off while the create request runs and the previous button state
			// is restored afterwards, so input stays blocked until the request finishes.
			ButtonState original_button_state = this.game_system_.button_system.state;
			this.game_system_.button_system.state = ButtonState.Off;
			this.userAPI_.uuid = this.game_system_.data_system.user_param.uuid;
			this.userAPI_.Request(user_name);
			while (!this.userAPI_.is_end)
			{
				yield return null;
			}
			this.game_system_.button_system.state = original_button_state;
			this.is_createUser_ = true;
			yield return null;
		}

		/// <summary>
		/// Sends the stored auth id and the app version, then sets is_login_ once the request has
		/// ended, whether or not it failed.
		/// </summary>
		private IEnumerator loginCoroutine()
		{
			DataSystem data_system = this.game_system_.data_system;
			this.is_login_ = false;
			this.loginAPI_.auth_id = data_system.user_param.auth_id;
			this.loginAPI_.app_version = this.game_system_.app_version;
			this.loginAPI_.Request();
			while (!this.loginAPI_.is_end)
			{
				yield return null;
			}
			this.is_login_ = true;
			yield return null;
		}

		public void createUser(TitleStateCtrl state_ctrl)
		{
			string entered_name = state_ctrl.title_main.title_scene_ctrl.name_popup.entered_name;
			state_ctrl.StartCoroutine(this.userCoroutine(entered_name));
		}

		public void login(TitleStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(this.loginCoroutine());
		}

		/// <summary>
		/// is_next becomes false on any request error. Together with is_createUser_, it selects one
		/// of three endings: success continues to resources, a failed create returns to name entry,
		/// and a failed login returns to the title.
		/// </summary>
		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			bool is_next = true;
			if (this.game_system_.data_system.user_param.auth_id == string.Empty)
			{
				this.createUser(state_ctrl);
				while (!this.is_createUser_)
				{
					yield return null;
				}
				// is_createUser_ is still true here, so a create error reaches
				// onUserCreationFailed and the player is sent back to name entry.
				if (this.userAPI_.is_error)
				{
					is_next = false;
				}
				else
				{
					// After creation, a separate login request object is used, filled with the
					// auth id now held in user_param.
					loginAPI login_api = new loginAPI();
					login_api.auth_id = this.game_system_.data_system.user_param.auth_id;
					login_api.app_version = this.game_system_.app_version;
					login_api.Request();
					while (!login_api.is_end)
					{
						yield return null;
					}
					// Clearing is_createUser_ turns a login failure after creation into a return
					// to the title instead of to name entry.
					if (login_api.is_error)
					{
						is_next = false;
						this.is_createUser_ = false;
					}
				}
			}
			else
			{
				this.login(state_ctrl);
				while (!this.is_login_)
				{
					yield return null;
				}
				if (this.loginAPI_.is_error)
				{
					is_next = false;
				}
			}
			// The user info is sent with the friend id on every path, including the failure paths,
			// before the outcome is handled.
			DataSystem data_system = this.game_system_.data_system;
			AlmevanPlugin.Instance.sendUserInfo(data_system.user_param.friend_id);
			yield return null;
			if (is_next)
			{
				SmartBeat.SmartBeat.leaveBreadcrumb(GameSystem.instance.data_system.user_param.friend_id);
				// Only a newly created account plays the leave animation here; existing accounts
				// already played it in TitlePlayState before entering this state.
				if (this.is_createUser_)
				{
					TitleSceneCtrl title_scene_ctrl = state_ctrl.title_main.title_scene_ctrl;
					title_scene_ctrl.title_ctrl.playLeave();
					while (!title_scene_ctrl.title_ctrl.is_left)
					{
						yield return null;
					}
				}
				// The tutorial preload flag selects the loading screen. When a preload is
				// required, the member loading screen is shown and the preload list is read before
				// data loading starts.
				bool is_tutorial_load = GameSystem.instance.tutorial_system.tutorial_preload_required;
				if (!is_tutorial_load)
				{
					LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;
					loading_tips_ctrl.play(Color.black, 1000, true);
					while (!loading_tips_ctrl.is_play)
					{
						yield return null;
					}
				}
				else
				{
					LoadingMemberCtrl loading_member_ctrl = GameSystem.instance.loading_member_ctrl;
					loading_member_ctrl.play();
					while (!loading_member_ctrl.is_play)
					{
						yield return null;
					}
					// Waits for the tutorial preload list to load, so the tutorial loader has its
					// list before later states add icon progress.
					Coroutine calc_preload_count = this.Owner.StartCoroutine(this.CalculateTotalAssetsCount());
					yield return calc_preload_count;
					yield return null;
				}
				state_ctrl.SetState<TitleStateCtrl.TitleResourcesDataState>();
			}
			else if (this.is_createUser_)
			{
				this.onUserCreationFailed(state_ctrl, this.userAPI_.error_info);
			}
			else
			{
				state_ctrl.SetState<TitleStateCtrl.TitlePlayState>();
			}
			yield break;
		}

		/// <summary>
		/// The error info is not read; any creation failure leads back to name entry so that
		/// another name can be tried.
		/// </summary>
		private void onUserCreationFailed(TitleStateCtrl state_ctrl, WebClient.API.ErrorClass in_error)
		{
			state_ctrl.SetState<TitleStateCtrl.TitleEnterNameState>();
		}

		/// <summary>
		/// Loads the tutorial preload list file and waits until the tutorial data controller
		/// reports is_load.
		/// </summary>
		private IEnumerator CalculateTotalAssetsCount()
		{
			Tutorial.TutorialDataCtrl tutorial_data_ctrl = this.game_system_.tutorial_data_ctrl;
			tutorial_data_ctrl.load("tutorial_preload.txt");
			while (!tutorial_data_ctrl.is_load)
			{
				yield return null;
			}
			yield return null;
			yield break;
		}

		private GameSystem game_system_;

		/// <summary>
		/// Set when the create request has ended. It is cleared again only if the login after
		/// creation fails, and this decides which failure route stateCoroutine takes.
		/// </summary>
		private bool is_createUser_;

		private bool is_login_;

		private createUserAPI userAPI_ = new createUserAPI();

		private loginAPI loginAPI_ = new loginAPI();
	}

	/// <summary>
	/// Waits one frame and then moves to TitleEndState.
	/// </summary>
	public class TitleWaitState : StateBase<TitleStateCtrl>
	{
		public TitleWaitState()
		{
		}

		public override void OnEnter(TitleStateCtrl state_ctrl)
		{
			state_ctrl.PushState(this);
			state_ctrl.StartCoroutine(this.stateCoroutine(state_ctrl));
		}

		public override void OnUpdate(TitleStateCtrl state_ctrl)
		{
		}

		private IEnumerator stateCoroutine(TitleStateCtrl state_ctrl)
		{
			yield return null;
			state_ctrl.SetState<TitleStateCtrl.TitleEndState>();
			yield break;
		}
	}
}
