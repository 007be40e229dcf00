using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The episode (story) list screen. It knows where it was opened from (current_state, from
/// menu_system.EpisodeBackSceneName), reads the episodes of the chosen character from the
/// server and shows one EpisodeController plate each; the category button switches between the
/// character's episodes and the event episodes. A chosen episode goes to the story scene through
/// NextScene.
/// </summary>
public class EpisodeMain : MenuPrefabBase
{
	/// <summary>
	/// The branch EpisodeController takes for the plates: Menu_Mission a character's episodes (opened from its
	/// profile: stories in data/story/sub/, the intimacy hint), Menu_Speedrun the speedrun's, Event the event episodes.
	/// </summary>
	public enum EpisodeState
	{
		Event = 0,
		Menu_Mission = 1,
		Menu_Speedrun = 2,
	}

	public enum EpisodeCategory
	{
		Character = 0,
		Event = 1,
	}

	private static EpisodeMain instance_;

	public static EpisodeMain Instance { get { return instance_; } }

	[SerializeField]
	private Transform plate_prefab_;

	[SerializeField]
	private Transform plate_root_;

	//共通ボイス
	[SerializeField]
	private string common_voice_path_ = "voice/common/";
	[SerializeField]
	private string common_voice_name_ = "vo_common";

	private EpisodeState current_state_ = EpisodeState.Menu_Mission;
	private EpisodeCategory category_ = EpisodeCategory.Character;
	private List<EpisodeController> plates_ = new List<EpisodeController>();
	private bool is_scene_end_ = false;

	public EpisodeState current_state { get { return category_ == EpisodeCategory.Event ? EpisodeState.Event : current_state_; } }
	public EpisodeCategory category { get { return category_; } }
	public List<EpisodeController> plates { get { return plates_; } }

	void Awake()
	{
		instance_ = this;
		string back_scene = GameSystem.instance.data_system.menu_system.EpisodeBackSceneName;
		current_state_ = back_scene == "Menu_Speedrun_Top" ? EpisodeState.Menu_Speedrun : EpisodeState.Menu_Mission;
	}

	void Start()
	{
		StartCoroutine(LoadList());
	}

	void OnDestroy()
	{
		if (instance_ == this) instance_ = null;
	}

	/// <summary>
	/// Switches between the character's and the event episodes.
	/// </summary>
	public IEnumerator ChangeCategory()
	{
		category_ = category_ == EpisodeCategory.Character ? EpisodeCategory.Event : EpisodeCategory.Character;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		yield return StartCoroutine(LoadList());
	}

	private IEnumerator LoadList()
	{
		GameSystem game_system = GameSystem.instance;
		game_system.button_system.state = ButtonState.Off;
		game_system.loading.play();
		string session_id = game_system.data_system.user_param.session_id;

		if (category_ == EpisodeCategory.Character)
		{
			// The character whose episodes these are: the one chosen on the member list (the profile), or the
			// one the speedrun top names.
			MenuSystem menu_system = game_system.data_system.menu_system;
			int character_id = menu_system.SelectedMemberData != null ? menu_system.SelectedMemberData.master_id : menu_system.edit_chara;
			var api = new getEpisodeListAPI();
			api.Request(session_id, character_id);
			while (!api.is_end) yield return null;
			ClearPlates();
			if (!api.is_error && api.response != null && api.response.episode_list != null)
			{
				for (int i = 0; i < api.response.episode_list.Count; i++)
				{
					EpisodeController plate = SpawnPlate(i);
					if (plate != null) plate.SetEpisodeData(api.response.episode_list[i], i + 1);
				}
			}
		}
		else
		{
			var api = new getEventEpisodeAPI();
			api.Request(session_id);
			while (!api.is_end) yield return null;
			ClearPlates();
			if (!api.is_error && api.response != null && api.response.event_episode_list != null)
			{
				for (int i = 0; i < api.response.event_episode_list.Count; i++)
				{
					EpisodeController plate = SpawnPlate(i);
					if (plate != null) plate.SetEventEpisodeData(api.response.event_episode_list[i], i + 1);
				}
			}
		}

		game_system.loading.end();
		game_system.button_system.state = ButtonState.Normal;
	}

	private EpisodeController SpawnPlate(int index)
	{
		if (plate_prefab_ == null) return null;
		Transform root = plate_root_ != null ? plate_root_ : transform;
		// A new plate for each list: EpisodeController sets a plate up once (its tap handler, its labels).
		Transform t = Instantiate(plate_prefab_, root, false);
		t.localScale = Vector3.one;
		t.localPosition = new Vector3(0.0f, -index * 120.0f, 0.0f);
		EpisodeController plate = t.GetComponent<EpisodeController>();
		if (plate != null) plates_.Add(plate);
		return plate;
	}

	private void ClearPlates()
	{
		foreach (EpisodeController plate in plates_)
		{
			if (plate != null) Destroy(plate.gameObject);
		}
		plates_.Clear();
	}

	/// <summary>
	/// Loads the voices every story uses.
	/// </summary>
	public IEnumerator LoadCommonVoice()
	{
		bool loaded = false;
		GameSystem.instance.sound_ctrl.SoundDataLoadList(common_voice_path_, common_voice_name_, () => loaded = true);
		while (!loaded) yield return null;
	}

	/// <summary>
	/// Leaves for scene_name (through the menu state machine when there is one).
	/// </summary>
	public void NextScene(string scene_name)
	{
		if (is_scene_end_) return;
		is_scene_end_ = true;
		if (state_control_ != null)
		{
			state_control_.NextScene(scene_name);
		}
		else
		{
			GameSystem.instance.pool_system.DespawnAll("Menu");
			GameSystem.instance.scene_ctrl.setScene(scene_name);
		}
	}
}
