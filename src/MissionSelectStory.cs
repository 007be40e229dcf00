/*
 * Builds and fills the scrollable list of mission plates for the current mission type held by
 * MissionMain: regular stories, event missions or advent missions. On each spawn, SetData recounts
 * the entries of the current type and CreatePlate grows the two plate pools to fit. Then either
 * SetPlate rebinds and shows the plates, or CheckAllEndLoadBanner only reloads banners that are
 * missing. Regular stories use their own pool, while event and advent missions share one special
 * pool sized for the larger of the two counts. A tap on a plate calls PushPlate, PushEvent or
 * PushAdvent, which write the selection into MissionMain and then switch state or open a popup.
 * WaitPlateAniamtion keeps buttons off until the menu animation ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionSelectStory : MenuPrefabBase
{

	[SerializeField]
	private Transform story_plate_parent_;
	[SerializeField]
	private GameObject story_plate_object_;
	[SerializeField]
	private GameObject special_plate_object_;
	[SerializeField]
	private UIScrollView scroll_view_;
	[SerializeField]
	private UIGrid grid_;

	[SerializeField]
	private GameObject not_open_object_;
	[SerializeField]
	private Transform out_prefab_trans_;

	private MenuScaleAnimation animation_;

	/// <summary>
	/// Plates are pooled: these lists only grow, in CreatePlate, and the transform at index n
	/// always belongs with the plate component at index n of the matching plate list.
	/// </summary>
	private List<Transform> story_trans_list_ = new List<Transform>();
	private List<Transform> special_trans_list_ = new List<Transform>();
	private List<MissionSelectPlate> story_plate_list_ = new List<MissionSelectPlate>();
	private List<MissionSelectPlate> special_plate_list_ = new List<MissionSelectPlate>();

	/// <summary>
	/// Counts of visible entries per type; each is recomputed only when SetData runs for its own
	/// type, so the other two keep their last values.
	/// </summary>
	private int open_count;
	private int event_count;
	private int advent_count;
	/// <summary>
	/// Larger of event_count and advent_count, because event and advent plates share
	/// special_trans_list_.
	/// </summary>
	private int max_plate_count_;

	/// <summary>
	/// Resource numbers per plate in display order, parallel to the *_story_index lists below,
	/// which hold the data index each plate was built from.
	/// </summary>
	private List<int> event_number = new List<int>();
	private List<int> story_number = new List<int>();
	private List<int> advent_number = new List<int>();
	private List<int> event_story_index = new List<int>();
	private List<int> advent_story_index = new List<int>();

	private MissionMain main_;
	/// <summary>
	/// Mission type the plates were last filled for; None forces a full refill on the next spawn.
	/// </summary>
	private MissionType last_type_ = MissionType.None;

	private CoroutineManager coroutine_manager_;
	private List<ManagedCoroutine> coroutine_list_ = new List<ManagedCoroutine>();
	/// <summary>
	/// Set by CreatePlate; SetPlate waits for it before touching the pools.
	/// </summary>
	private bool end_init_;

	/// <summary>
	/// Set when a locked plate is tapped, so WaitPlateAniamtion leaves the scroll position alone
	/// once and then clears it.
	/// </summary>
	private bool tap_close_mission_;
	private PopupSystem popup_system_;
	/// <summary>
	/// Handle of the running WaitPlateAniamtion, which clears it itself when done; OnSpawned and
	/// the tap handlers start a new run only while it is null.
	/// </summary>
	private ManagedCoroutine wait_animation_coroutine_;

	void Awake()
	{
		// Looks up MissionMain by absolute scene path, so that object must exist when this
		// component wakes.
		main_ = GameObject.Find("/MissionMain").GetComponent<MissionMain>();
		coroutine_manager_ = GameSystem.instance.coroutine_manager;
		popup_system_ = GameSystem.instance.popup_system;
		wait_animation_coroutine_ = coroutine_manager_.Run(WaitPlateAniamtion());
	}

	void OnSpawned()
	{
		// Buttons stay off until WaitPlateAniamtion turns them back on.
		GameSystem.instance.button_system.state = ButtonState.Off;
		ManagedCoroutine coroutine = null;
		main_.ChangeBackGround("bg_2d_060001");

		// Counts from the previous spawn, kept to detect that the data changed since then.
		int last_open_count = open_count;
		int last_event_count = event_count;
		int last_advent_count = advent_count;
		SetData();
		// Example: if event_count went from 2 to 3, last_type_ becomes None, so the type check
		// below takes the full refill path even though the type is unchanged.
		if(open_count != last_open_count || event_count != last_event_count || advent_count != last_advent_count) last_type_ = MissionType.None;
		max_plate_count_ = Math.Max(advent_count,event_count);
		CreatePlate();

		// A changed mission type or count means the plates show other data, so they are reset and
		// refilled; otherwise only banners whose texture is still missing are reloaded.
		if(main_.mission_type != last_type_)
		{
			RemovePlate();
			coroutine = coroutine_manager_.Run(SetPlate());
			coroutine_list_.Add(coroutine);
		}
		else
		{
			coroutine = coroutine_manager_.Run(CheckAllEndLoadBanner());
			coroutine_list_.Add(coroutine);
		}

		// Null here once the run started in Awake or by a tap has finished; WaitPlateAniamtion is
		// not kept in coroutine_list_, so OnDespawned does not stop it.
		if(wait_animation_coroutine_ == null) wait_animation_coroutine_ = coroutine_manager_.Run(WaitPlateAniamtion());
	}

	void OnDespawned()
	{
		AllStopCoroutine();
		// Remembered so the next spawn of the same type, with unchanged counts, only reloads
		// missing banners.
		last_type_ = main_.mission_type;
	}

	public void AllStopCoroutine()
	{
		// Walks backwards so RemoveAt never shifts an entry that has not been stopped yet.
		for(int i = coroutine_list_.Count - 1; i >= 0; i--)
		{
			coroutine_manager_.Stop(coroutine_list_[i]);
			coroutine_list_.RemoveAt(i);
		}
	}

	private void SetData()
	{
		// Only the branch for the current mission type runs; each branch walks its data from the
		// highest index down to 0, so higher indexes come first in the lists it fills.
		DictionaryDataSystem data = GameSystem.instance.data_system.dictionary_data_system;
		DictionaryChapterData chapter_dictionary = null;
		DictionaryStoryData story_dictionary = null;
		List<int> event_end_number = new List<int>();
		int type_number = 0;
		int story_id = 0;
		int chapter_number = 0;

		if(main_.mission_type == MissionType.MissionSelect) //通常クエスト
		{
			open_count = 0;
			story_number.Clear();
			for(int i = data.GetStoryCount() - 1; i >= 0; i--)
			{
				// Each story is judged by the first mission of the first section of its first
				// difficulty in chapter 1.
				chapter_dictionary = data.GetChapterDataDictionary(i, 1);
				type_number = main_.ReturnTypeNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				story_id = main_.ReturnStoryNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				if(CheckOpenStory(type_number,story_id) == true)
				{
					open_count++;
					story_number.Add(main_.ReturnStoryResourceNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id));
				}
			}
		}

		if(main_.mission_type == MissionType.SpecialMission) //イベントクエスト
		{
			event_count = 0;
			event_number.Clear();
			event_story_index.Clear();
			event_end_number.Clear();
			for(int i = main_.mission_system.GetEventStoryCount() - 1; i >= 0; i--)
			{
				story_dictionary = main_.mission_system.GetEventStoryDataDictionary(i);
				// Story and chapter ids are held as strings and parsed here; the chapter looked up
				// is the first one listed for the story.
				chapter_dictionary = main_.mission_system.GetEventChapterDataDictionary(int.Parse(story_dictionary.story_id),int.Parse(story_dictionary.chapter_id[0]));
				type_number = main_.ReturnTypeNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				story_id = main_.ReturnStoryNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				chapter_number = main_.ReturnEventNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				// Keeps only the first entry met for each event number. Example: if indexes 4 and
				// 2 share an event number, one plate is made and index 4 is recorded in
				// event_story_index.
				if(CheckNotSameEvent(chapter_number,event_end_number) == true)
				{
					event_count++;
					event_story_index.Add(i);
					event_number.Add(main_.ReturnChapterResourceNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id));
					event_end_number.Add(chapter_number);
				}
			}
		}

		if(main_.mission_type == MissionType.AdventMission)
		{
			advent_count = 0;
			advent_number.Clear();
			advent_story_index.Clear();
			event_end_number.Clear();
			for(int i = main_.mission_system.GetAdventStoryCount() - 1 ; i >= 0; i--)
			{
				story_dictionary = main_.mission_system.GetAdventStoryDataDictionary(i);
				chapter_dictionary = main_.mission_system.GetAdventChapterDataDictionary(int.Parse(story_dictionary.story_id),int.Parse(story_dictionary.chapter_id[0]));
				type_number = main_.ReturnTypeNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				story_id = main_.ReturnStoryNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				chapter_number = main_.ReturnEventNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id);
				if(CheckNotSameEvent(chapter_number,event_end_number) == true)
				{
					advent_count++;
					advent_story_index.Add(i);
					advent_number.Add(main_.ReturnChapterResourceNumber(chapter_dictionary.difficulty[0].secsion_list[0].mission_id));
					event_end_number.Add(chapter_number);
				}
			}
		}
	}

	/// <summary>
	/// Linear scan: returns false as soon as now_number is found in the list, and true when it is
	/// absent or the list is empty.
	/// </summary>
	private bool CheckNotSameEvent(int now_number,List<int> end_check_list)
	{
		foreach(int number in end_check_list)
		{
			if(now_number == number)
			{
				return false;
			}
		}
		return true;
	}

	private void CreatePlate()
	{
		Transform plate_parent = null;
		MissionSelectPlate plate = null;

		int plate_count = 0;
		// Only the plates missing from the existing count are created; extra plates stay in the
		// list unused.
		plate_count = open_count - story_trans_list_.Count;

		if(plate_count != 0)
		{
			for(int i = story_trans_list_.Count; i < open_count; i++)
			{
				// Plates are created inactive and stacked downward by one grid cell each; for
				// example, with three plates pooled and open_count 5, plates 3 and 4 are placed at
				// y = -3 and -4 times cellHeight.
				plate_parent = UnityEngine.Object.Instantiate(story_plate_object_.transform);
				plate_parent.parent = story_plate_parent_;
				plate_parent.localPosition = new Vector3(0.0f, -(i*grid_.cellHeight), 0.0f);
				plate_parent.localScale = Vector3.one;
				plate = plate_parent.GetComponent<MissionSelectPlate>();
				plate_parent.gameObject.SetActive(false);
				story_trans_list_.Add(plate_parent);
				story_plate_list_.Add(plate);
			}
		}

		// The special pool is sized by max_plate_count_, so it serves the event and advent lists
		// alike.
		plate_count = max_plate_count_ - special_trans_list_.Count;

		if(plate_count != 0)
		{
			for(int i = special_trans_list_.Count; i < max_plate_count_; i++)
			{
				plate_parent = UnityEngine.Object.Instantiate(special_plate_object_.transform);
				plate_parent.parent = story_plate_parent_;
				plate_parent.localPosition = new Vector3(0.0f, -(i*grid_.cellHeight), 0.0f);
				plate_parent.localScale = Vector3.one;
				plate = plate_parent.GetComponent<MissionSelectPlate>();
				plate_parent.gameObject.SetActive(false);
				special_trans_list_.Add(plate_parent);
				special_plate_list_.Add(plate);
			}
		}

		end_init_ = true;
	}

	IEnumerator SetPlate()
	{
		// Hidden first; it is shown again only when the current type has no entries.
		not_open_object_.SetActive(false);

		MissionSystem mission_system = GameSystem.instance.data_system.mission_system;

		while(end_init_ == false)
		{
			yield return null;
		}

		if(main_.mission_type == MissionType.MissionSelect)
		{
			if(open_count != 0)
			{
				int count = 0;
				DictionaryDataSystem data_system = GameSystem.instance.data_system.dictionary_data_system;
				DictionaryStoryData story_data = null;

				// Plate count takes story data index open_count-1-count, so plate 0 gets the
				// highest of the first open_count indexes, matching the top-down order in which
				// story_number was filled.
				for(int i = open_count; i > 0; i--)
				{
					story_data = data_system.GetStoryDataDictionary((i-1));
					story_trans_list_[count].gameObject.SetActive(true);
					story_trans_list_[count].parent = story_plate_parent_;
					story_trans_list_[count].localScale = Vector3.one;
					// Substring(3,2) needs a resource number of at least five digits; the result
					// is only used as the GameObject name.
					story_trans_list_[count].name = string.Format("Story{0:D2}",story_number[count].ToString().Substring(3,2));
					// Taps on story plates route back to PushPlate.
					story_plate_list_[count].callBack_tap = PushPlate;
					story_plate_list_[count].SetData(main_.mission_system.mission_status,story_number[count],story_data);
					count++;
				}
				ManagedCoroutine coroutine = null;
				// Keeps the scroll view and grid laid out while the opening scale animation runs.
				coroutine = coroutine_manager_.Run(ResetPositionAnimation());
				coroutine_list_.Add(coroutine);

				// last_type_ is only updated at the end of this coroutine, so here it still holds
				// the previous type and banners are requested during this full refill.
				if(main_.mission_type != last_type_)
				{
					int story_count = 0;
					for(int i = open_count - 1; i >= 0; i--)
					{
						if(story_plate_list_[story_count] != null)
						{
							story_data = data_system.GetStoryDataDictionary(i);
							story_plate_list_[story_count].SetMainMissionAssetBundle(story_data);
						}
						story_count++;
					}
				}
			}
			else
			{
				not_open_object_.SetActive(true);
			}
		}
		else if(main_.mission_type == MissionType.SpecialMission)
		{
			if(event_count != 0)
			{
				DictionaryStoryData story_data = null;
				// count walks the plates from 0, while i only counts down the remaining entries;
				// event_story_index[count] gives the data index that SetData recorded for that
				// plate.
				for(int i = event_count, count = 0; i > 0; i--, count++)
				{
					story_data = main_.mission_system.GetEventStoryDataDictionary(event_story_index[count]);
					special_trans_list_[count].gameObject.SetActive(true);
					special_trans_list_[count].parent = story_plate_parent_;
					special_trans_list_[count].localScale = Vector3.one;
					// Substring(3,4) needs a resource number of at least seven digits.
					special_trans_list_[count].name = string.Format("Event{0:D4}",event_number[count].ToString().Substring(3,4));
					// Taps on event plates route to PushEvent; the advent branch below uses the
					// same special pool but routes taps to PushAdvent.
					special_plate_list_[count].callBack_tap = PushEvent;
					special_plate_list_[count].SetData(main_.mission_system.mission_status,event_number[count],story_data,mission_system.get_event_data_time_,main_.mission_system);
					special_plate_list_[count].SetExplain(event_number[count]);
					special_plate_list_[count].SetGradation(story_data.gradation);
				}
				ManagedCoroutine coroutine = null;
				coroutine = coroutine_manager_.Run(ResetPositionAnimation());
				coroutine_list_.Add(coroutine);

				if(main_.mission_type != last_type_)
				{
					int story_count = 0;
					for(int i = event_count - 1; i >= 0; i--)
					{
						if(special_plate_list_[story_count] != null)
						{
							story_data = main_.mission_system.GetEventStoryDataDictionary(event_story_index[story_count]);
							special_plate_list_[story_count].SetEventMissionAssetBundle(story_data);
						}
						story_count++;
					}
				}
			}
			else
			{
				not_open_object_.SetActive(true);
			}
		}
		else if(main_.mission_type == MissionType.AdventMission)
		{
			if(advent_count != 0)
			{
				DictionaryStoryData story_data = null;
				for(int i = advent_count, count = 0; i > 0; i--, count++)
				{
					story_data = main_.mission_system.GetAdventStoryDataDictionary(advent_story_index[count]);
					special_trans_list_[count].gameObject.SetActive(true);
					special_trans_list_[count].parent = story_plate_parent_;
					special_trans_list_[count].localScale = Vector3.one;
					special_trans_list_[count].name = string.Format("Advent{0:D4}",advent_number[count].ToString().Substring(3,4));
					special_plate_list_[count].callBack_tap = PushAdvent;
					special_plate_list_[count].SetData(main_.mission_system.mission_status,advent_number[count],story_data,mission_system.get_advent_data_time_,main_.mission_system);
					special_plate_list_[count].SetExplain(advent_number[count]);
					special_plate_list_[count].SetGradation(story_data.gradation);
				}
				ManagedCoroutine coroutine = null;
				coroutine = coroutine_manager_.Run(ResetPositionAnimation());
				coroutine_list_.Add(coroutine);

				if(main_.mission_type != last_type_)
				{
					int story_count = 0;
					for(int i = advent_count - 1; i >= 0; i--)
					{
						if(special_plate_list_[story_count] != null)
						{
							story_data = main_.mission_system.GetAdventStoryDataDictionary(advent_story_index[story_count]);
							special_plate_list_[story_count].SetAdventMissionAssetBundle(story_data);
						}
						story_count++;
					}
				}

			}
			else
			{
				not_open_object_.SetActive(true);
			}
		}

		// Also recorded in OnDespawned; from here on, the banner loads above are skipped for this
		// type.
		last_type_ = main_.mission_type;
	}

	/// <summary>
	/// Runs when the type and counts match the last fill, and requests a banner only for plates
	/// whose texture has no mainTexture yet. It never yields a value, so the whole body runs in one
	/// step.
	/// </summary>
	IEnumerator CheckAllEndLoadBanner()
	{
		if(main_.mission_type == MissionType.MissionSelect)
		{
			if(open_count != 0)
			{
				int story_count = 0;
				DictionaryDataSystem data_system = GameSystem.instance.data_system.dictionary_data_system;
				DictionaryStoryData story_data = null;

				// Plate story_count pairs with data index story_number.Count-1-story_count, the
				// same top-down order SetPlate uses.
				for(int i = story_number.Count - 1; i >= 0; i--)
				{
					if(story_plate_list_[story_count].texture.mainTexture == null)
					{
						story_data = data_system.GetStoryDataDictionary(i);
						story_plate_list_[story_count].SetMainMissionAssetBundle(story_data);
					}
					story_count++;
				}
			}
		}
		else if(main_.mission_type == MissionType.SpecialMission)
		{
			if(event_count != 0)
			{
				DictionaryStoryData story_data = null;
				int story_count = 0;
				// Plate i holds the entry recorded at event_story_index[i].
				for(int i = 0; i < event_number.Count; i++)
				{
					if(special_plate_list_[i].texture.mainTexture == null)
					{
						story_data = main_.mission_system.GetEventStoryDataDictionary(event_story_index[i]);
						special_plate_list_[story_count].SetEventMissionAssetBundle(story_data);
					}
					story_count++;
				}
			}
		}
		else if(main_.mission_type == MissionType.AdventMission)
		{
			if(advent_count != 0)
			{
				DictionaryStoryData story_data = null;
				int story_count = 0;
				for(int i = 0; i < advent_number.Count; i++)
				{
					if(special_plate_list_[i].texture.mainTexture == null)
					{
						story_data = main_.mission_system.GetAdventStoryDataDictionary(advent_story_index[i]);
						special_plate_list_[story_count].SetAdventMissionAssetBundle(story_data);
					}
					story_count++;
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Toggles only the plates in use: the first open_count story plates and the first
	/// max_plate_count_ special plates.
	/// </summary>
	private void NeedPlateChangeActive(bool active)
	{
		for(int i = 0; i < open_count; i++)
		{
			story_trans_list_[i].gameObject.SetActive(active);
		}
		for(int i = 0; i < max_plate_count_;i++)
		{
			special_trans_list_[i].gameObject.SetActive(active);
		}
	}

	private void ResetPlate()
	{
		// Clears data on every pooled plate, whether or not it is in use.
		foreach(MissionSelectPlate plate in story_plate_list_)
		{
			plate.ResetData();
		}

		foreach(MissionSelectPlate plate in special_plate_list_)
		{
			plate.ResetData();
		}
	}

	private void RemovePlate()
	{
		ResetPlate();
		// Parks each plate under out_prefab_trans_ and hides it, taking it out of the grid until
		// SetPlate reparents it to story_plate_parent_.
		foreach(Transform trans in story_trans_list_)
		{
			trans.SetParent(out_prefab_trans_);
			trans.gameObject.SetActive(false);
		}

		foreach(Transform trans in special_trans_list_)
		{
			trans.SetParent(out_prefab_trans_);
			trans.gameObject.SetActive(false);
		}
	}

	private IEnumerator ResetPositionAnimation()
	{
		while(true)
		{

			// Polls each frame until a MenuScaleAnimation is found among the parents; the result
			// stays cached in animation_ for later runs.
			if(animation_ == null)
			{
				animation_ = gameObject.GetComponentInParent<MenuScaleAnimation>();
			}
			else
			{
				break;
			}

			yield return null;
		}


		while(true)
		{
			// Resets the scroll view and grid every frame while the scale animation plays, and
			// once more after isEnd reports true.
			scroll_view_.ResetPosition();
			grid_.Reposition();

			if(animation_.isEnd() == true)
			{
				break;
			}

			yield return null;
		}

		scroll_view_.ResetPosition();
		grid_.Reposition();
	}

	public void PushPlate(int id)
	{
		int type_number = 0;

		// -1 marks a tap on a plate that is not open; it switches to the NotOpenStory state and
		// does not start WaitPlateAniamtion.
		if(id == -1)
		{
			tap_close_mission_ = true;
			NextState("NotOpenStory");

		}
		else
		{
			type_number = main_.ReturnTypeNumber(id);
			main_.select_story_id = main_.ReturnStoryNumber(id);

			// A previously chosen chapter is kept only if it equals the last selected chapter;
			// otherwise it is reset to 0.
			if(main_.last_select_chapter != main_.select_chapter_id)
			{
				main_.select_chapter_id = 0;
			}

			if(main_.CheckSameMission() == false)
			{
				// Kind is taken from the type number when it is 1, 5 or 6.
				if(type_number == 1)
				{
					main_.select_mission_kind = 1;
				}
				else if(type_number == 5)
				{
					main_.select_mission_kind = 5;
				}
				else if(type_number == 6)
				{
					main_.select_mission_kind = 6;
				}
			}

			main_.now_select_status = 1;
			main_.next_ = true;
			NextState("SelectMission");
			if(wait_animation_coroutine_ == null) wait_animation_coroutine_ = coroutine_manager_.Run(WaitPlateAniamtion());
		}
	}

	public void PushEvent(int id)
	{
		int type_number = 0;

		if(id != -1)
		{
			// A valid id is used as the index into the event story data, and the selected story
			// and chapter ids are parsed from that story's first chapter.
			DictionaryStoryData story_data = main_.mission_system.GetEventStoryDataDictionary(id);
			DictionaryChapterData chapter_data = main_.mission_system.GetEventChapterDataDictionary(int.Parse(story_data.story_id),int.Parse(story_data.chapter_id[0]));
			main_.select_story_id = int.Parse(chapter_data.story_id);
			main_.select_chapter_id = int.Parse(chapter_data.chapter_id);
			main_.now_select_status = 1;
			main_.next_ = true;

			type_number = main_.ReturnTypeNumber(chapter_data.difficulty[0].secsion_list[0].mission_id);
		}
		else
		{
			type_number = -1;
		}

		if(id != -1)
		{
			// The kind is the raw type number of the chapter's first mission, with no filtering as
			// in PushPlate.
			main_.select_mission_kind = type_number;
			NextState("Event");
		}
		else
		{
			tap_close_mission_ = true;
			PopupParam param = new PopupParam();
			param.popup_mode_ = PopupMode.Normal;
			param.header_text_key_ = "not_open_window_title";
			// The popup text depends on the MEMORIA_SYMBOL open-status flag: 0 gives the
			// locked-symbol message, any other value the general condition message.
			if( GameSystem.instance.data_system.user_param.content_open_status[(int)(UserParam.OPEN_STATUS_OFFSET.MEMORIA_SYMBOL)] == 0 )
			{
				param.popup_text_key_ = "memoria_symbol_locked_mission";
			}
			else
			{
				param.popup_text_key_ = "no_open_mission_condition_text";
			}
			// OK only closes the popup, and the button state is left to WaitPlateAniamtion.
			param.ok_call_back_ = () =>
			{
				PushOkButton();
			};

			popup_system_.param_ = param;
			popup_system_.OpenWindow();
		}
		if(wait_animation_coroutine_ == null) wait_animation_coroutine_ = coroutine_manager_.Run(WaitPlateAniamtion());
	}

	public void PushAdvent(int id)
	{
		int type_number = 0;

		if(id != -1)
		{
			DictionaryStoryData story_data = main_.mission_system.GetAdventStoryDataDictionary(id);
			DictionaryChapterData chapter_data = main_.mission_system.GetAdventChapterDataDictionary(int.Parse(story_data.story_id),int.Parse(story_data.chapter_id[0]));
			main_.select_story_id = int.Parse(chapter_data.story_id);
			main_.select_chapter_id = int.Parse(chapter_data.chapter_id);
			main_.now_select_status = 1;
			main_.next_ = true;

			type_number = main_.ReturnTypeNumber(chapter_data.difficulty[0].secsion_list[0].mission_id);
		}
		else
		{
			type_number = -1;
		}

		if(id != -1)
		{
			main_.select_mission_kind = type_number;
			NextState("Event");
		}
		else
		{
			tap_close_mission_ = true;
			// Unlike PushEvent, buttons are turned off here and come back on only after the popup
			// closes, through EndNotOpenWindow and ChangeButtonState.
			GameSystem.instance.button_system.state = ButtonState.Off;
			PopupSystem popup = GameSystem.instance.popup_system;
			PopupParam param = new PopupParam();
			param = new PopupParam();
			param.popup_mode_ = PopupMode.Normal;
			param.header_text_key_ = "not_open_window_title";
			param.popup_text_key_ = "not_open_story_text";
			param.ok_call_back_ = () =>
			{
				EndNotOpenWindow();
			};
			popup.param_ = param;
			popup.OpenWindow();
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
		}
		if(wait_animation_coroutine_ == null) wait_animation_coroutine_ = coroutine_manager_.Run(WaitPlateAniamtion());
	}

	void EndNotOpenWindow()
	{
		// Passes ChangeButtonState as the close callback so buttons return to Normal once the
		// popup has closed.
		GameSystem.instance.popup_system.Close(ChangeButtonState);
	}

	void ChangeButtonState()
	{
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	void PushOkButton()
	{
		popup_system_.Close();
	}

	void CheckSelectNumber()
	{
		// If any one of the four selection values is negative, all four are zeroed together.
		if(main_.select_mission_kind < 0 || 
		   main_.select_story_id < 0 ||
		   main_.select_chapter_id < 0 ||
		   main_.select_mission_id <  0)
		{
			main_.select_mission_kind = 0;
			main_.select_story_id = 0;
			main_.select_chapter_id = 0;
			main_.select_mission_id = 0;
		}
	}

	IEnumerator WaitPlateAniamtion()
	{
		QuestDataSystem data = GameSystem.instance.data_system.quest_data_system;
		// Clears any leftover quest mission id, then keeps buttons off for the whole wait.
		if(data.mission_id != 0)data.mission_id = 0;
		GameSystem.instance.button_system.state = ButtonState.Off;
		yield return null;
		while(true)
		{
			// Polls the animation manager each frame with this GameObject's name until it reports
			// the animation ended, then waits one extra frame.
			if(main_.animation_manager_.IsEndAnimation(this.name))
			{
				break;
			}
			yield return null;
		}
		yield return null;

		// After a tap on a locked plate, the reset is skipped once so the list stays where it was.
		if(tap_close_mission_ == false)
		{
			scroll_view_.ResetPosition();
			grid_.Reposition();
		}
		else
		{
			tap_close_mission_ = false;
		}

		// Cleared before the last frame so a new run can be started; buttons come back on one
		// frame later.
		wait_animation_coroutine_ = null;
		yield return null;
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	bool CheckOpenStory(int type,int story_id)
	{
		int type_number = 0;
		int id = 0;
		// True if any release status has the same type number and story number as the story's
		// first mission; an empty status list gives false.
		foreach(WebClient.Struct.ReleaseStatus status in main_.mission_system.mission_status)
		{
			type_number = main_.ReturnTypeNumber(status.released_id);
			id  = main_.ReturnStoryNumber(status.released_id);
			if(type_number == type && id == story_id)
			{
				return true;
			}
		}
		return false;
	}
}
