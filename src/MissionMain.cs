/*
 * Drives the mission selection screen. On Awake it rebuilds the selected kind, story, chapter and
 * section from the mission id stored in the quest data, then resets the battle type and mission
 * stamina before calling the base menu's Awake. Start fades in the mission BGM and creates a
 * "Mission" pool tag, which EndCallBack later despawns together with "Menu". FadeIn is run as a
 * coroutine to finish the screen transition once. The Return helpers split mission ids into digit
 * fields, and the Check helpers compare the current selection with the previous one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionMain : MenuMainBase
{
	[SerializeField] MenuBackGround back_ground_;

	/// <summary>
	/// Set from the shared data system in Awake; MissionPlate reads mission_status through the
	/// property below.
	/// </summary>
	MissionSystem mission_system_ = null;
	public MissionSystem mission_system { get { return mission_system_; } }

	public bool next_ = false;
	/// <summary>
	/// Set once FadeIn has finished, after which further FadeIn calls do nothing.
	/// </summary>
	public bool fade_end_ = false;

	/// <summary>
	/// 調整用数値.
	/// </summary>
	public int adjust_number_ = 1;

	/// <summary>
	/// 難易度いくつまでなのか格納します.
	/// </summary>
	public int event_count_ = 3;

	/// <summary>
	/// MissionPlate compares this to decide whether plates open only when released and whether
	/// boosts and reward icons are shown.
	/// </summary>
	public MissionType mission_type = MissionType.None;

	/// <summary>
	/// Kind and story start at -1, chapter at 0 and section at 1 until Awake or the menu assigns
	/// them.
	/// </summary>
	int select_mission_kind_ = -1;
	public int select_mission_kind { get { return select_mission_kind_; } set { select_mission_kind_ = value; } }
	int now_select_status_ = 0;
	public int now_select_status { get { return now_select_status_; } set { now_select_status_ = value; } }
	int select_story_id_ = -1;
	public int select_story_id { get { return select_story_id_; } set { select_story_id_ = value; } }
	int select_chapter_id_ = 0;
	public int select_chapter_id { get { return select_chapter_id_; } set { select_chapter_id_ = value; } }
	int select_mission_id_ = 1;
	public int select_mission_id { get { return select_mission_id_; } set { select_mission_id_ = value; } }

	/// <summary>
	/// The last_ values start at -1. Kind -1 is in neither the mission group nor the event group,
	/// so CheckSameMission returns false until a previous selection is stored.
	/// </summary>
	int last_select_kind_ = -1;
	public int last_select_kind { get { return last_select_kind_; } set { last_select_kind_ = value; } }
	int last_select_story_ = -1;
	public int last_select_story { get { return last_select_story_; } set { last_select_story_ = value; } }
	int last_select_chapter_ = -1;
	public int last_select_chapter { get { return last_select_chapter_; } set { last_select_chapter_ = value; } }

	/// <summary>
	/// プレートのイベント状態が獲得マックスになるまでの処理に使います.
	/// </summary>
	List<int> mission_type_status_ =  new List<int>();
	public List<int> mission_type_status { get { return mission_type_status_; } set { mission_type_status_ = value; } }

	protected override void Awake()
	{
		mission_system_ = GameSystem.instance.data_system.mission_system;
		// クエストをクリアしたらその場でミッション画面に飛ぶことがあるので、記録か何かでここで飛ばす。
		QuestDataSystem quest_data_system = GameSystem.instance.data_system.quest_data_system;
		// A non-zero id means a quest has just been played, so the selection is restored to point
		// at it; zero keeps the defaults.
		int mission_id = quest_data_system.mission_id;
		next_ = false;
		if (mission_id != 0)
		{
			// Kinds 1, 5 and 6 are looked up in the dictionary data, kind 2 in the event data and
			// kind 4 in the advent data. Kind 3, and any other kind, leaves the selection
			// unchanged. For events and advents the story id comes from the mission system rather
			// than from the id's digits.
			int kinds = ReturnTypeNumber(mission_id);
			// メインストーリー( kindsが1か5か6か)
			if (kinds == 1 || kinds == 5 || kinds == 6)
			{
				DictionarySectionData dictionary_section = new DictionarySectionData();
				dictionary_section = GameSystem.instance.data_system.dictionary_data_system.
				GetSectionDataDictionary(mission_id);
				// クエストタイプ
				select_mission_kind = ReturnTypeNumber(dictionary_section.mission_id);
				// ストーリー
				select_story_id = ReturnStoryNumber(dictionary_section.mission_id);
				// 章
				select_chapter_id = ReturnChapterNumber(dictionary_section.mission_id);
				// 話数
				select_mission_id = ReturnSectionNumber(dictionary_section.mission_id);
			}

			if (kinds == 3)
			{ }
			else if (kinds == 2)
			{
				DictionarySectionData dictionary_section = new DictionarySectionData();
				dictionary_section = mission_system.GetEventSectionDataDictionary(mission_id);
				// クエストタイプ
				select_mission_kind        = ReturnTypeNumber(dictionary_section.mission_id);
				// ストーリー
				select_story_id            = mission_system.GetEventStoryId(dictionary_section.mission_id);
				// 章
				select_chapter_id          = ReturnChapterNumber(dictionary_section.mission_id);
				// 話数
				select_mission_id          = ReturnSectionNumber(dictionary_section.mission_id);
			}
			else if (kinds == 4)
			{
				DictionarySectionData dictionary_section = new DictionarySectionData();
				dictionary_section = mission_system.GetAdventSectionDataDictionary(mission_id);
				// クエストタイプ
				select_mission_kind = ReturnTypeNumber(dictionary_section.mission_id);
				// ストーリー
				select_story_id = mission_system.GetAdventStoryId(dictionary_section.mission_id);
				// 章
				select_chapter_id = ReturnChapterNumber(dictionary_section.mission_id);
				// 話数
				select_mission_id = ReturnSectionNumber(dictionary_section.mission_id);
			}
		}
		// 読み込んでいるフラグを立てる.
		back_ground_.sprite_.SetDrawIndicator(false);
		back_ground_.sprite_.SetLoadingTexture(null);

		// Reset before base.Awake, so the screen starts with a normal battle type and no mission
		// stamina carried over.
		GameSystem.instance.data_system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.NORMAL;
		GameSystem.instance.data_system.mission_system.mission_stamina = 0;
		base.Awake();
	}

	protected override void EndCallBack()
	{
		base.EndCallBack();
		// 次の画面で使われるアセットをデスポーンする.
		GameSystem.instance.pool_system.DespawnAll("Menu");
		GameSystem.instance.pool_system.DespawnAll("Mission");
	}

	protected override void Start ()
	{

		GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_mission_0001", true, 15.0f);

		GameSystem.instance.pool_system.CreateTag("Mission");
		base.Start();
	}

	/// <summary>
	/// フェードインを実行します.
	/// </summary>
	public IEnumerator FadeIn()
	{
		// The guard makes the transition run only once. Buttons stay off until both the fade and
		// the loading tips have ended.
		if (fade_end_ == false)
		{
			GameSystem.instance.button_system.state = ButtonState.Off;
			// If a fade is already running, no new fade is started and this step does not wait.
			if (Fade.instance.is_fade == false)
			{
				Fade.instance.fade_in(0);
				while (true)
				{
					if (Fade.instance.is_end == true)
					{
						break;
					}

					yield return null;
				}
			}
			if (GameSystem.instance.loading_tips_ctrl.is_play == true)
			{
				GameSystem.instance.loading_tips_ctrl.stop();
				while (true)
				{
					if (GameSystem.instance.loading_tips_ctrl.is_play == false)
					{
						break;
					}
					yield return null;
				}
			}

			GameSystem.instance.button_system.state = ButtonState.Normal;

			// The tutorial system is notified with this class name once input is back on.
			GameSystem.instance.tutorial_system.Call_OnCommunicationEnded(typeof(MissionMain).Name);
			fade_end_ = true;
		}
	}

	public int ReturnTypeNumber(int mission_id)
	{
		return Utility.Mission.ReturnTypeNumber(mission_id);
	}

	/// <summary>
	/// Each helper takes fixed positions from the id's decimal string, so ids need at least nine
	/// digits or Substring throws. Example: 100010203 gives story 1, chapter 2 and section 3, story
	/// resource 10001, chapter resource 1000102, and event number 102 (from the digits 0102).
	/// </summary>
	public int ReturnStoryNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(3, 2);
		return int.Parse(get_string);
	}
	public int ReturnChapterNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(5, 2);
		return int.Parse(get_string);
	}
	public int ReturnSectionNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(7, 2);
		return int.Parse(get_string);
	}

	public int ReturnStoryResourceNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(0, 5);
		return int.Parse(get_string);
	}
	public int ReturnChapterResourceNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(0, 7);
		return int.Parse(get_string);
	}

	public int ReturnEventNumber(int mission_id)
	{
		string get_string = mission_id.ToString();
		get_string = get_string.Substring(3, 4);
		return int.Parse(get_string);
	}

	/// <summary>
	/// ミッションの場合弾けるかを見ます
	/// </summary>
	public bool CheckKindIsMission(int kind)
	{
		if (kind == 1 || kind == 5 || kind == 6 )
		{
			return true;
		}
		return false;
	}

	public bool CheckKindIsEvent(int kind)
	{
		// Kind 0 is grouped with event kind 2.
		if (kind == 2 || kind == 0)
		{
			return true;
		}
		return false;
	}

	public bool CheckKindIsAdvent(int kind)
	{
		if (kind == 4 ) { return true; }
		return false;
	}

	/// <summary>
	/// 今押した所と最後に押した所が同じかどうかを見る
	/// 話数チェックはやってないので別途
	/// </summary>
	public bool CheckSameMission()
	{
		// 選択した所の種類がイベントとクエストどっちかに飛んでる場合
		if (CheckOtherMissionType())
		{
			return false;
		}
		// ストーリーと章が同じかどうかを見る
		if (select_story_id_ != last_select_story_) { return false; }
		if (select_chapter_id_ != last_select_chapter_) { return false; }
		return true;

	}

	/// <summary>
	/// Returns false when the current and last kinds are both in the mission group (1, 5, 6) or
	/// both in the event group (0, 2). It returns true otherwise, including for two advent kinds,
	/// and CheckSameMission treats true as a change of type.
	/// </summary>
	private bool CheckOtherMissionType()
	{
		bool same_type = true;
		if (CheckKindIsMission(select_mission_kind_) && CheckKindIsMission(last_select_kind_))
		{
			same_type = false;
		}
		if (CheckKindIsEvent(select_mission_kind_) && CheckKindIsEvent(last_select_kind_))
		{
			same_type = false;
		}

		return same_type;
	}

	/// <summary>
	/// 値をつめて返します.
	/// </summary>
	public int ChangeDifficultyId(int difficulty)
	{
		// Maps kinds 1, 5 and 6 to 0, 1 and 2; every other value, including 2 and 4, gives 0.
		int return_value = difficulty;
		switch (return_value)
		{
			case 1:
				return 0;

			case 5:
				return 1;

			case 6:
				return 2;

			case 2:
				break;
			case 4:
				break;
			default:
				break;
		}
		return 0;
	}


	/// <summary>
	/// 背景を切り替える
	/// </summary>
	public void ChangeBackGround(string asset_name, Action call_back = null)
	{
		// If the name matches, loading is skipped and the callback runs at once. Otherwise buttons
		// are turned off and the callback is passed to LoadTexture.
		if (asset_name != back_ground_.asset_data_name_)
		{
			GameSystem.instance.button_system.state = ButtonState.Off;

			back_ground_.asset_data_name_ = asset_name;
			back_ground_.sprite_.LoadTexture("AssetBundle/BackGround/Menu/", asset_name, asset_name, true, call_back);
		}
		else if (call_back != null)
		{
			call_back();
		}
	}
}
