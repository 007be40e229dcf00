using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chapter and mission select, the menu state after a story (or an event or advent) is chosen:
/// the chapters of main_.select_story_id as ChapterPlates and the missions of the chosen chapter
/// (main_.select_chapter_id; 0 picks the last open one) as MissionPlates. A mission tap keeps the
/// mission id and its stamina for the quest start and moves on to the party ("SelectParty");
/// a locked chapter or mission says so in a popup.
/// </summary>
public class MissionSelectChapter : MenuPrefabBase
{
	[SerializeField]
	private Transform chapter_parent_;
	[SerializeField]
	private GameObject chapter_plate_object_;
	[SerializeField]
	private UIGrid chapter_grid_;
	[SerializeField]
	private Transform mission_parent_;
	[SerializeField]
	private GameObject mission_plate_object_;
	[SerializeField]
	private UIGrid mission_grid_;
	[SerializeField]
	private UILabel story_title_label_;

	private MissionMain main_;
	private readonly List<ChapterPlate> chapter_plates_ = new List<ChapterPlate>();
	private readonly List<MissionPlate> mission_plates_ = new List<MissionPlate>();
	private readonly List<DictionaryChapterData> chapters_ = new List<DictionaryChapterData>();

	void Awake()
	{
		main_ = GameObject.Find("/MissionMain").GetComponent<MissionMain>();
	}

	void OnSpawned()
	{
		if (main_ == null) main_ = GameObject.Find("/MissionMain").GetComponent<MissionMain>();
		main_.ChangeBackGround("bg_2d_060001");
		SetChapters();
		SetMissions();
		// Reached straight from the quest's return (the opened list's "SelectChapter"), this is
		// the first screen: it ends the fade and gives the buttons back.
		game_system.coroutine_manager.Run(main_.FadeIn());
	}

	/// <summary>The chapters of the selected story, by the kind chosen (story, event or advent).</summary>
	private void SetChapters()
	{
		chapters_.Clear();
		int story_id = main_.select_story_id;
		MissionSystem mission_system = main_.mission_system;
		DictionaryStoryData story = null;
		if (main_.CheckKindIsMission(main_.select_mission_kind))
		{
			DictionaryDataSystem dictionary = game_system.data_system.dictionary_data_system;
			story = dictionary.GetStoryDataDictionary(story_id);
			if (story != null)
			{
				foreach (string chapter in story.chapter_id)
				{
					AddChapter(dictionary.GetChapterDataDictionary(story_id, int.Parse(chapter)));
				}
			}
		}
		else if (main_.mission_type == MissionType.AdventMission)
		{
			story = mission_system.GetAdventStoryDataDictionary(story_id);
			if (story != null)
			{
				foreach (string chapter in story.chapter_id)
				{
					AddChapter(mission_system.GetAdventChapterDataDictionary(story_id, int.Parse(chapter)));
				}
			}
		}
		else
		{
			story = mission_system.GetEventStoryDataDictionary(story_id);
			if (story != null)
			{
				foreach (string chapter in story.chapter_id)
				{
					AddChapter(mission_system.GetEventChapterDataDictionary(story_id, int.Parse(chapter)));
				}
			}
		}
		if (story_title_label_ != null) story_title_label_.text = story != null ? story.title : string.Empty;

		// No chapter chosen yet (or one of another story): the last open one, else the first.
		if (chapters_.Find(c => int.Parse(c.chapter_id) == main_.select_chapter_id) == null)
		{
			main_.select_chapter_id = chapters_.Count > 0 ? int.Parse(chapters_[0].chapter_id) : 0;
			foreach (DictionaryChapterData chapter in chapters_)
			{
				if (IsOpen(chapter)) main_.select_chapter_id = int.Parse(chapter.chapter_id);
			}
		}

		for (int i = 0; i < chapters_.Count; i++)
		{
			ChapterPlate plate = PlateAt(chapter_plates_, chapter_plate_object_, chapter_parent_, i);
			DictionaryChapterData chapter = chapters_[i];
			plate.name = "Chapter" + chapter.chapter_id;
			plate.mission_type = main_.select_mission_kind;
			plate.mission_story = story_id;
			plate.chapter_id = int.Parse(chapter.chapter_id);
			plate.callBack_tap = PushChapter;
			plate.SetData(main_.mission_system.mission_status, chapter, main_.ReturnChapterResourceNumber(FirstMissionId(chapter)), main_);
		}
		for (int i = chapters_.Count; i < chapter_plates_.Count; i++) chapter_plates_[i].gameObject.SetActive(false);
		if (chapter_grid_ != null) chapter_grid_.Reposition();
	}

	private void AddChapter(DictionaryChapterData chapter)
	{
		if (chapter != null && FirstMissionId(chapter) != 0) chapters_.Add(chapter);
	}

	/// <summary>The missions of the selected chapter at the difficulty of the kind chosen.</summary>
	private void SetMissions()
	{
		DictionaryChapterData chapter = chapters_.Find(c => int.Parse(c.chapter_id) == main_.select_chapter_id);
		List<DictionarySectionData> sections = chapter != null ? Sections(chapter) : new List<DictionarySectionData>();
		for (int i = 0; i < sections.Count; i++)
		{
			MissionPlate plate = PlateAt(mission_plates_, mission_plate_object_, mission_parent_, i);
			DictionarySectionData section = sections[i];
			plate.name = "Mission" + main_.ReturnSectionNumber(section.mission_id).ToString("D2");
			plate.mission_id_ = section.mission_id;
			plate.callBack_tap = PushMission;
			plate.SetPlateData(section, main_);
			plate.CreateEnemyIcon();
		}
		for (int i = sections.Count; i < mission_plates_.Count; i++) mission_plates_[i].gameObject.SetActive(false);
		if (mission_grid_ != null) mission_grid_.Reposition();
	}

	private List<DictionarySectionData> Sections(DictionaryChapterData chapter)
	{
		int difficulty = main_.ChangeDifficultyId(main_.select_mission_kind);
		if (difficulty >= chapter.difficulty.Count) difficulty = 0;
		return chapter.difficulty.Count > 0 ? chapter.difficulty[difficulty].secsion_list : new List<DictionarySectionData>();
	}

	private int FirstMissionId(DictionaryChapterData chapter)
	{
		List<DictionarySectionData> sections = Sections(chapter);
		return sections.Count > 0 ? sections[0].mission_id : 0;
	}

	/// <summary>A chapter is open when one of its missions is released (events and advents are open as listed).</summary>
	private bool IsOpen(DictionaryChapterData chapter)
	{
		if (!main_.CheckKindIsMission(main_.select_mission_kind)) return true;
		foreach (DictionarySectionData section in Sections(chapter))
		{
			if (main_.mission_system.mission_status.Exists(s => s.released_id == section.mission_id)) return true;
		}
		return false;
	}

	/// <summary>The index-th plate, made from the template under parent when there are not so many yet.</summary>
	private T PlateAt<T>(List<T> plates, GameObject template, Transform parent, int index) where T : Component
	{
		while (plates.Count <= index)
		{
			GameObject go = Instantiate(template);
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			plates.Add(go.GetComponent<T>());
		}
		T plate = plates[index];
		plate.gameObject.SetActive(true);
		return plate;
	}

	/// <summary>A chapter plate was tapped (-1s: locked).</summary>
	public void PushChapter(int type, int story, int chapter)
	{
		if (chapter < 0)
		{
			NotOpen("no_open_mission_condition_text");
			return;
		}
		main_.select_chapter_id = chapter;
		SetMissions();
	}

	/// <summary>A mission plate was tapped (-1: locked): on to the party with the mission chosen.</summary>
	public void PushMission(int mission_id, int stamina)
	{
		if (mission_id < 0)
		{
			NotOpen("no_open_mission_condition_text");
			return;
		}
		if (!game_system.button_system.isButtonState(ButtonState.Normal)) return;
		game_system.button_system.state = ButtonState.Off;

		DataSystem data_system = game_system.data_system;
		data_system.quest_data_system.mission_id = mission_id;
		data_system.mission_system.mission_stamina = stamina;
		data_system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.NORMAL;
		main_.select_mission_id = main_.ReturnSectionNumber(mission_id);
		main_.last_select_kind = main_.select_mission_kind;
		main_.last_select_story = main_.select_story_id;
		main_.last_select_chapter = main_.select_chapter_id;
		NextState("SelectParty");
	}

	private void NotOpen(string text_key)
	{
		PopupSystem popup_system = game_system.popup_system;
		game_system.button_system.state = ButtonState.Off;
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Normal;
		param.header_text_key_ = "not_open_window_title";
		param.popup_text_key_ = text_key;
		param.ok_call_back_ = () => popup_system.Close(() => game_system.button_system.state = ButtonState.Normal);
		popup_system.param_ = param;
		popup_system.OpenWindow();
	}

	public void PushBackKey()
	{
		NextState("BackButton");
	}
}
